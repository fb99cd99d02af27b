/*
 * Packet with code 0xF5 that appends the 16-bit speed as two bytes in platform byte order.
 */
using System;

namespace ElneRix.Packets
{
	/// <summary>
	/// Set Express Speed
	/// </summary>
	public class ExpressSpeedPacket : PacketWithAdditionalZeroByte
	{
		public ExpressSpeedPacket(ushort speed):base(0xF5)
		{
			byte[] sp = BitConverter.GetBytes(speed);
			data.AddRange(sp);
		}
	}
}
