/*
 * Sends command 18 and returns whether a reply could be read into a CurrentTemperaturePacket; the
 * reply's values are not kept.
 */
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class IdentificationOperation : Operation
    {
        public override bool DoAction(QCSerial sPort, Executor executor)
        {

            sPort.WriteCommand(18);
            Packet packet = new CurrentTemperaturePacket();
            return sPort.ReadPacket(ref packet);
        }
    }
}
