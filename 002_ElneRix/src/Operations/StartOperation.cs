/*
 * Sends a PacketWithAdditionalZeroByte with operation 1 and no data added. It succeeds only when
 * the reply's operation is 2, and ok keeps that outcome.
 */
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class StartOperation : Operation
    {
        public bool ok = false;
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            var packet=new PacketWithAdditionalZeroByte();
            packet.operation = 0x01;
            sPort.WritePacket(packet);
            var packetIn = new Packet();
            sPort.ReadPacket(ref packetIn);
            ok = packetIn.operation == 0x02;
            return ok;
        }
    }
}
