/*
 * Posts a status message, sends command 0xC4, reads one reply packet and discards it, and reports
 * success whatever the reply.
 */
using ElneRix.Tools.Language;

namespace ElneRix.Operations.HH
{
    public class ClearHHCountersOperation:Operation
    {
        #region Overrides of Operation

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            SetStatus(ElneRix.Tools.Language.Language.CLEARING_HH_LOG);

            sPort.WriteCommand(0xC4);
            Packets.Packet packet = new Packets.Packet();
            sPort.ReadPacket(ref packet);

            return true;
        }

        #endregion
    }
}
