/*
 * Holds a command or reply as an operation code plus a list of data bytes, and frames it for
 * sending.
 */
using System.Collections;
using System.Collections.Generic;
namespace ElneRix.Packets
{
    public class Packet
    {
        /// <summary>
        /// Static and shared by every packet, so changing it alters the checksum of all frames
        /// built afterwards. The battery reader also reads it when deciding whether to clear MAMS.
        /// </summary>
        public static byte chsumXORnumber = 0;

        public int operation;
        public ArrayList data;

        public Packet(int operation)
            : this()
        {
            this.operation = operation;
        }



        public void AddByte(byte byteToAdd)
        {
            data.Add(byteToAdd);            
        }

        public Packet()
        {
            data = new ArrayList();
        }

        public virtual byte[] GetBytesArr()
        {
            return GetBytesExtern(GetBytes());
        }
        /// <summary>
        /// Drops only leading zero bytes: [0, 0, 5, 0] becomes [5, 0].
        /// </summary>
        public static byte[] GetBytesExtern(ArrayList arrListBytes)
        {
            List<byte> bytes1 = new List<byte>();
            foreach(var b in arrListBytes)
            {
                if (bytes1.Count > 0||((byte)b)!=0)
                    bytes1.Add((byte)b);
            }
            return bytes1.ToArray();
            
        }

        public virtual ArrayList GetBytes()
        {
            const byte start = 0xfe;//254
            ArrayList result = new ArrayList();
            byte checkSum = 0;

            result.Add(start);
            result.Add((byte)operation);
            result.Add((byte)0);
            // The length counts four header bytes, the data and the checksum, so three data bytes
            // give 8.
            result.Add((byte)(data.Count + 5));
            for (int i = 0; i < data.Count; i++)
            {
                result.Add((byte)data[i]);
            }

            // The byte sum wraps at 256 and is then XORed. Operation 1 with no data sums
            // FE+01+00+05 = 0x104, giving 0x04 when the XOR value is 0.
            for (int i = 0; i < result.Count; i++)
            {
                checkSum += (byte)result[i];
            }
            checkSum ^= chsumXORnumber;

            result.Add(checkSum);

            return result;
        }

        public RSamplesAfterStopPacket ToRSamplesAfterStopPacket()
        {
            RSamplesAfterStopPacket packet = new RSamplesAfterStopPacket();
            // The new packet shares this packet's data list rather than a copy.
            packet.data = data;
            packet.operation = operation;
            return packet;
        }

        public byte[] GetData()
        {
            return (byte[])data.ToArray(typeof(byte));
        }
    }
}
