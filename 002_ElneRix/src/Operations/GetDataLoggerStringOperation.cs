/*
 * Reads a zero-terminated text from the recorder's memory. It runs GetEEPromSizeOperation, derives
 * a read address from its maxAddress and the slot number, sends one GetDataPacket and appends the
 * reply's bytes to commentstr.
 */
using System;
using System.Threading;
using ElneRix.Packets;
using log4net;

namespace ElneRix.Operations
{
	public class GetDataLoggerStringOperation: Operation
	{
		private int strnum;

		private static readonly ILog _logger = LogManager.GetLogger(typeof(GetDataLoggerStringOperation));


		public string commentstr;

		public GetDataLoggerStringOperation(int strnum): this (strnum, null)
		{
		}

		public GetDataLoggerStringOperation(int strnum, PrintStatusDelegate printStatus)
			: base(printStatus)
		{
			// Index 0 maps to slot 2 and any other value to slot 1.
			if (strnum == 0)
			{
				this.strnum = 2;
			} else
			{
				this.strnum = 1;
			}
		}

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            return DoAction(sPort, executor, false);
        }

	    public bool DoAction(QCSerial sPort, Executor executor, bool withoutSleepTimouts)
		{
            if (status != null)
            {
                status.Invoke("Reading identifier...");
            }

			GetEEPromSizeOperation getEepromOperation = new GetEEPromSizeOperation();
			if (getEepromOperation.DoAction(sPort, executor))

			{
				// Slots sit in 32-byte steps below the last 512 bytes. With maxAddress 8191 and
				// slot 1 the address is 7648 (0x1DE0), which gives lo 0xE0 and hi 0x1D.
				int address = getEepromOperation.maxAddress - 511 - 32 * strnum;
				byte lo = (byte) address;
				byte hi = (byte)(address >> (byte)8);
				GetDataPacket packet = new GetDataPacket(lo, hi);
				sPort.WritePacket(packet);
			    if (!withoutSleepTimouts)
			    {
                    Thread.Sleep(50);
			    }

				Packet responsePacket = new Packet();
				try
				{
					if (!sPort.ReadPacket(ref responsePacket))
						return false;
				}
				catch (Exception ex)
				{
				    if (_logger.IsErrorEnabled)
				    {
				        _logger.Error("Error DoAction", ex);
				    }
					return false;
				}
				// Data starts at index 2 and stops at the first zero byte. commentstr stays null
				// when nothing is appended, and repeated calls keep appending to it.
				for (int i = 2; i < responsePacket.data.Count && (byte)responsePacket.data[i] != 0; i++)
				{
					byte b = (byte) responsePacket.data[i];
					char c = (char) b;
					commentstr += c;
				}

                return true;
			}
            return false;
		}
	}
}
