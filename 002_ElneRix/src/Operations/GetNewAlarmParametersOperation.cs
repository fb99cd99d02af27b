/*
 * Reads four alarm parameter bytes from the device with a data request for 169, optionally waiting
 * 50 ms before reading the reply.
 */
using System;
using log4net;
using System.Threading;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class GetNewAlarmParametersOperation: Operation
    {
        public byte hval = 0;
        public byte lval = 0;
        public byte hconf = 0;
        public byte lconf = 0;

        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetNewAlarmParametersOperation));

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            return DoAction(sPort, false);
        }

        public bool DoAction(QCSerial sPort, bool withoutSleepTimouts)
        {
            GetDataPacket packet = new GetDataPacket(169, 0);
            sPort.WritePacket(packet);
            if (!withoutSleepTimouts)
            {
                Thread.Sleep(50);
            }

            Packet answer = new Packet();
            try
            {
                // The ReadPacket result is ignored; a short or missing reply throws on indexing
                // and is reported as false.
                sPort.ReadPacket(ref answer);
                // Data bytes 2 to 5 are lval, hval, lconf and hconf. They are assigned in
                // statement order, so a reply with only four data bytes updates hval and lval
                // before the exception.
                hval = (byte)answer.data[3];
                lval = (byte)answer.data[2];
                hconf = (byte)answer.data[5];
                lconf = (byte)answer.data[4];

                return true;
            }
            catch (Exception e)
            {
                if (_logger.IsErrorEnabled)
                {
                    _logger.Error("Error DoAction", e);
                }
                return false;
            }
        }
    }
}
