/*
 * Sends the EndSessionOp command byte and returns true without reading or checking a reply.
 */
using ElneRix.Packets;
using ElneRix.CustomComponents;

namespace ElneRix.Operations
{
    public class EndSessionOperation:Operation
    {
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            sPort.WriteCommand((byte)Op.EndSessionOp);
            return true;
        }

    }
}
