using System;
using System.Collections;
namespace ElneRix.Packets
{
	internal class BehaviourPacket : Packet
	{
        /// <summary>
        /// Byte A (data[2]) is checked against its CRC at data[3]; if that fails, byte B (data[4])
        /// is checked against data[5]. The result is false when both fail.
        /// </summary>
        public Boolean IsReusable()
        {
            // Check for the re-programmed bit in both behavior bytes

            Byte behaviorByte1 = (Byte)data[2];
            Byte crc = CalcCrc8.GetCrc(behaviorByte1);
            Byte originalcrc = (Byte)data[3];
            if (crc != originalcrc)
            {

                // If not CRC correct for byte A, check byte B.
                behaviorByte1 = (Byte)data[4];
                crc = CalcCrc8.GetCrc(behaviorByte1);
                originalcrc = (Byte)data[5];

                if (crc != originalcrc)
                {
                    // We have a CRC error and so cannot be sure the unit is reset or valid.
                    return false;
                }

            }
            return GetBit(behaviorByte1, 1);
        }

        private static bool GetBit(byte b, int bitNumber)
        {
            BitArray ba = new BitArray(new Byte[] { b });
            // Returns bit 0 whatever bitNumber is passed.
            return ba.Get(0);
        }
	}
}
