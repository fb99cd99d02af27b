/*
 * Reads alarm parameters by sending a get-data packet with code 0xa9, waiting 50 ms and copying
 * single reply bytes into the public fields. lval, mval and hval come from data[2..4], lrelax and
 * hrelax from data[5..6], and conf from data[7]. Any exception while reading or indexing is logged
 * and gives false.
 */
using System;
using ElneRix.Packets;
using log4net;

namespace ElneRix.Operations
{
    public class GetAlarmParametersOperation : Operation
    {
        public byte lval;
        public byte mval;
        public byte hval;
        public byte lrelax;
        public byte hrelax;
        public byte conf;

        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetAlarmParametersOperation));

        public GetAlarmParametersOperation()
        {

        }
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            GetDataPacket gp = new GetDataPacket(0xa9, 0);
            sPort.WritePacket(gp);
            System.Threading.Thread.Sleep(50);
            Packet rp = new Packet();
            try
            {
                sPort.ReadPacket(ref rp);
                // When data[7] is 0x18, only conf is updated and the method still succeeds. The
                // other fields keep whatever values they held before.
                if ((byte)rp.data[7] == 0x18)
                {
                    conf = 0x18;
                    return true;
                }
                conf = (byte)rp.data[7];
                lrelax = (byte)rp.data[5];
                hrelax = (byte)rp.data[6];
                lval = (byte)rp.data[2];
                mval = (byte)rp.data[3];
                hval = (byte)rp.data[4];
                return true;
            }
            catch (Exception exe)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error DoAction", exe);
                return false;
            }
        }

    }
}
