/*
 * Computes a 16-bit CRC over a byte array bit by bit, with reflected polynomial 0x8408, start
 * value 0xFFFF and no final XOR.
 */
namespace Common
{
    public class Crc16
    {
        public static byte[] Crc16AsArray(byte[] array)
        {
            ushort crc = Crc16AsUInt(array);
            // Low byte first, the order SearchSerialNumberOperation compares against.
            return new byte[] { (byte)crc, (byte)(crc >> 8) };
        }

        public static ushort Crc16AsUInt(byte[] array)
        {
            uint crc = 0xFFFF;
            for (int x = 0; x < array.Length; x++)
            {
                crc ^= array[x];
                for (int y = 8; y > 0; y--)
                    if ((crc & 1) != 0) crc = (crc >> 1) ^ 0x8408;
                    else crc >>= 1;
            }
            return (ushort)crc;
        }
    }
}
