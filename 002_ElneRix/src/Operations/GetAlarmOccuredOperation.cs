/*
 * Asks the device for the stored alarm time and records whether an alarm occurred. It sends a data
 * request, optionally waits 50 ms, reads the reply and decodes five time bytes. A nonzero time
 * sets occured and datetime.
 */
using System;
using log4net;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class GetAlarmOccuredOperation : Operation
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetAlarmOccuredOperation));

        /// <summary>
        /// Set to true only on a successful decode; a later call that reads an all-zero time leaves
        /// an earlier true in place.
        /// </summary>
        public bool occured = false;
        public DateTime datetime;

        public GetAlarmOccuredOperation()
        {
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            return DoAction(sPort, false);
        }
        
        public bool DoAction(QCSerial sPort, bool withoutSleepTimouts)
        {
            bool result = false;
            Packet answer = new Packet();
            GetDataPacket packet = new GetDataPacket(209, 0);

            sPort.WritePacket(packet);
            // withoutSleepTimouts skips the pause between writing the request and reading the
            // reply.
            if (!withoutSleepTimouts) {
                System.Threading.Thread.Sleep(50);
            }

            try
            {
                result = sPort.ReadPacket(ref answer);
                if (result)
                {
                    // Reply bytes 2 to 6 are the year offset, month, day, hour and minute; the
                    // year is 2000 plus the offset.
                    int cooldown_year  = (byte)answer.data[2] ;
                    int cooldown_month = (byte)answer.data[3];
                    int cooldown_day   = (byte)answer.data[4];
                    int cooldown_hour  = (byte)answer.data[5];
                    int cooldown_min   = (byte)answer.data[6];

                    // All five bytes zero means no alarm was stored, so occured and datetime keep
                    // their previous values.
                    if( (cooldown_year != 0) ||
                        (cooldown_month != 0) ||
                        (cooldown_day != 0) ||
                        (cooldown_hour != 0) ||
                        (cooldown_min != 0) )
                    {                        
                        // Out-of-range fields, such as month 0 with a nonzero year, make the
                        // DateTime constructor throw and land in the catch below.
                        datetime = new DateTime(2000 + cooldown_year, cooldown_month, cooldown_day, cooldown_hour, cooldown_min, 0, 0);
                        occured = true;
                    }
                }
            }
            catch (Exception e)
            {
                if (_logger.IsErrorEnabled)
                {
                    _logger.Error("Error DoAction", e);
                }
                // Any exception, including one from indexing a short reply, clears occured and
                // reports failure.
                occured = false;
                return false;
            }
            // When ReadPacket returns false, nothing is decoded and false is returned.
            return result;
        }
    }
}
