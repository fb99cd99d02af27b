/*
 * Writes two alarm values and their configuration bytes in a SetAlarmParametersBPB packet and
 * reports whether any reply arrived.
 */
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class SetNewAlarmParametersOperation:Operation
    {
        byte hval;
        byte lval;
        byte hconf;
        byte lconf;

        public SetNewAlarmParametersOperation(byte hval, byte lval, byte hconf, byte lconf)
        {
            this.hconf = hconf;
            this.lconf = lconf;
            this.hval = hval;
            this.lval = lval;
        }

        public override bool DoAction(ElneRix.CustomComponents.QCSerial sPort, Executor executor)
        {
            PacketWithAdditionalZeroByte query = new PacketWithAdditionalZeroByte();
            query.operation = (byte)PacketType.SetAlarmParametersBPB;//0x90
            // Wire order is lval, hval, lconf, hconf, which differs from the constructor's order
            // hval, lval, hconf, lconf.
            query.data.Add(lval);
            query.data.Add(hval);
            query.data.Add(lconf);
            query.data.Add(hconf);

            sPort.WritePacket(query);
            Packet response = new Packet();
            // The reply's contents are not checked.
            if (!sPort.ReadPacket(ref response))
            {
                return false;
            }
            return true;
        }
    }
}
