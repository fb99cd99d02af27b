/*
 * Downloads the recorder's data memory in 32-byte blocks. Command 243 returns a two-byte size and
 * SetMax announces that total. Each block read through GetDataPacket is appended to resultBytes,
 * and AddValue then reports 32 more bytes.
 */
using System;
using System.Collections;
using System.Threading;
using ElneRix.Packets;
using ElneRix.Tools.Language;
using log4net;

namespace ElneRix.Operations
{
	/// <summary>
	/// Operation for read temperatures from EEProm
	/// </summary>
	public class GetEEPromOperation: Operation
	{
		public byte lByte = 0;
		public byte hByte = 0;

		private static readonly ILog _logger = LogManager.GetLogger(typeof(GetEEPromOperation));

		public event SetMaxSamplesHandler SetMax;
		public event AddValueHandler AddValue;

		public override bool DoAction(QCSerial sPort, Executor executor)
		{
			int approxTripSize = 18000;
			Packet packet;
			try
			{
				//get number of samples:
				sPort.WriteCommand(243);
				packet = new Packet();
				sPort.ReadPacket(ref packet);
				lByte = (byte)packet.data[0];
				hByte = (byte)packet.data[1];
				// The first byte is the high byte, so 0x01, 0x00 gives 256. A zero size falls back
				// to 17000, and if the read throws, the starting value of 18000 stays.
				approxTripSize = (byte)packet.data[0] * 256 + (byte)packet.data[1];
				if (approxTripSize == 0)
				{
					approxTripSize = 17000; //uknown trip size
				}
			}
			catch (Exception e)
			{
				if (_logger.IsErrorEnabled)
				{
					_logger.Error("Error DoAction", e);
				}
				
			}
			if (SetMax != null)
			{
				SetMax(approxTripSize);
			}

			
			for (int i = 0; i < approxTripSize; i += 32)
			{
                SetStatus(Language.READING_DATA);
				// Block addresses step by 32, so a size of 100 reads at 0, 32, 64 and 96 and
				// collects 128 bytes. Any response whose operation isn't 8 stops the download with
				// false.
				GetDataPacket getDataPacket = new GetDataPacket((byte)(i%256), (byte)(i/256));
				sPort.WritePacket(getDataPacket);
				Thread.Sleep(50);
				packet = new RGetDataPacket();
				sPort.ReadPacket(ref packet);
				if (packet.operation != 8) return false;
				resultBytes.AddRange((packet as RGetDataPacket).BytesData);

				if (AddValue != null)
				{
					AddValue(32);
				}
			}

			return true;
		}

		public ArrayList resultBytes = new ArrayList();
	}
}
