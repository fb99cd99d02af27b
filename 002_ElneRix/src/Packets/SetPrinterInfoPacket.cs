/*
 * Operation 129 packet that keeps the caller's ArrayList itself as its data.
 */
using System.Collections;

namespace ElneRix.Packets
{
	public class SetPrinterInfoPacket:PacketWithAdditionalZeroByte
	{
		public SetPrinterInfoPacket(ArrayList data)
		{
			operation = 129;
			this.data = data;
		}

	}
}
