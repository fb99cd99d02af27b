/*
 * Sends the ClearHHLog command byte and reports success without reading any reply.
 */
using ElneRix.CustomComponents;

namespace ElneRix.Operations
{
    public class ClearHHLogOperation : Operation
    {
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            sPort.WriteCommand((byte) Op.ClearHHLog);
            return true;
        }
    }
}
