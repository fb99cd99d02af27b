/*
 * Writes bytesToWrite without packet framing and keeps all bytes of the single reply packet in
 * readBytes.
 */
using System.Collections;
using ElneRix.CustomComponents;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    /// <summary>
    ///  Impemented to write RAW binary data
    /// </summary>
    public class WriteRawDataOperation : Operation
    {
        public byte[] bytesToWrite;
        public byte[] readBytes;
        public WriteRawDataOperation(byte[] bytesToWrite)
        {
            this.bytesToWrite = bytesToWrite;
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            ArrayList bytes = new ArrayList();
            bytes.AddRange(bytesToWrite);

            // A failed write or a missing reply gives false and leaves readBytes as it was before
            // the call.
            if (sPort.WriteArrayList(bytes))
            {
                Packet responsePacket = new Packet();
                if (sPort.ReadPacket(ref responsePacket))
                {
                    readBytes = responsePacket.GetBytesArr();
                    return true;
                }
            }

            return false;
        }
    }
}
