/*
 * Sends the StartTestOp command byte and returns whether a reply was read, without looking at its
 * contents.
 */
using ElneRix.CustomComponents;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class StartTestOperation : Operation
    {
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            Packet responsePacket = new Packet();
            
            sPort.WriteCommand((byte)ElneRix.Operations.Op.StartTestOp);
            return sPort.ReadPacket(ref responsePacket);
        }
    }
}
