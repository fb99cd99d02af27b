/*
 * Sends operation 1 with the single data byte 0x69 and returns whether any reply was read; the
 * reply's contents are not checked.
 */
using ElneRix.CustomComponents;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class OpenWedgeOperation : Operation
    {
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            PacketWithAdditionalZeroByte packet = new PacketWithAdditionalZeroByte();
            packet.operation = 1; // 0x01
            packet.AddByte(0x69); // OW
            sPort.WritePacket(packet);

            Packet responsePacket = new Packet();
            return sPort.ReadPacket(ref responsePacket);
        }
    }
}
