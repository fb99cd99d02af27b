/*
 * Builds a 0x07 read request carrying a two-byte address, high byte first.
 */
using System;

namespace ElneRix.Packets
{
	public class GetDataPacket : PacketWithAdditionalZeroByte
	{
		public GetDataPacket(byte lByte, byte hByte)
		{
			operation = 0x07;
			data.Add(hByte);
			data.Add(lByte);
		}

        /// <summary>
        /// On a little-endian machine, address 0x1234 is sent as 0x12 then 0x34.
        /// </summary>
        public GetDataPacket(short address)
        {
            operation = 0x07;
            data.Add(BitConverter.GetBytes(address)[1]);
            data.Add(BitConverter.GetBytes(address)[0]);
        }
	}
}
