using System;
using ElneRix.Packets;
using ElneRix.Tools;
using log4net;

namespace ElneRix.Operations
{
	/// <summary>
	/// Writes a data-logger string where GetDataLoggerStringOperation reads it: index 0 is slot 2,
	/// any other index slot 1, at maxAddress - 511 - 32 * slot.
	/// </summary>
	public class SetDLNameOperation : Operation
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(SetDLNameOperation));

		private const byte SetDataLoggerString = 0x0D;

		private string _text;
		private int _slot;

		public SetDLNameOperation(string text, int index)
		{
			_text = text ?? "";
			_slot = index == 0 ? 2 : 1;
		}

		/// <summary>
		/// Sends the address, at most 31 ASCII characters and a terminating zero; any valid reply
		/// counts as success.
		/// </summary>
		public override bool DoAction(QCSerial sPort, Executor executor)
		{
			GetEEPromSizeOperation getEepromOperation = new GetEEPromSizeOperation();
			if (!getEepromOperation.DoAction(sPort, executor))
				return false;

			int address = getEepromOperation.maxAddress - 511 - 32 * _slot;
			PacketWithAdditionalZeroByte packet = new PacketWithAdditionalZeroByte(SetDataLoggerString);
			packet.AddByte((byte)(address >> 8));
			packet.AddByte((byte)address);
			string text = _text.Length > 31 ? _text.Substring(0, 31) : _text;
			packet.data.AddRange(NumbersConverter.ConvertToASCII(text));
			packet.AddByte(0);
			try
			{
				sPort.WritePacket(packet);
				Packet response = new Packet();
				return sPort.ReadPacket(ref response);
			}
			catch (Exception ex)
			{
				_logger.Error("Error DoAction", ex);
				return false;
			}
		}
	}
}
