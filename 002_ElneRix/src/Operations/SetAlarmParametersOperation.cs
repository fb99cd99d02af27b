/*
 * Writes six alarm settings in one SetAlarmParameters packet and reports whether any reply
 * arrived.
 */
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class SetAlarmParametersOperation:Operation
    {
        byte lval;
        byte mval;
        byte hval;
        byte lrelax;
        byte hrelax;
        byte conf;

        public SetAlarmParametersOperation(byte lval, byte mval, byte hval, byte lrelax, byte hrelax,byte conf)
        {
            this.lval = lval;
            this.mval = mval;
            this.hval = hval;
            this.lrelax = lrelax;
            this.hrelax = hrelax;
            this.conf = conf;
        }

        public override bool DoAction(ElneRix.CustomComponents.QCSerial sPort, Executor executor)
        {
            PacketWithAdditionalZeroByte query = new PacketWithAdditionalZeroByte();
            query.operation = (byte)PacketType.SetAlarmParameters;//0xFB
            // The bytes go out in constructor order: lval, mval, hval, lrelax, hrelax, conf.
            query.data.Add(lval);
            query.data.Add(mval);
            query.data.Add(hval);
            query.data.Add(lrelax);
            query.data.Add(hrelax);
            query.data.Add(conf);
            sPort.WritePacket(query);
            Packet response = new Packet();
            // Success needs only a reply; its operation and contents are not checked.
            if (!sPort.ReadPacket(ref response))
            {
                return false;
            }
            return true;
        }
    }
}
