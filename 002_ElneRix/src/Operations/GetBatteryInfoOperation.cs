/*
 * Reads battery information from either device kind. A LastSamplePacket is sent, and after 200 ms
 * the reply length picks the path. The matching sub-operation then runs its own exchange on the
 * same port, and TakeValues copies its results into this object's public fields and returns the
 * sub-operation's success flag. deviceType records which path ran, and exceptions raised inside
 * the try are logged and turned into false.
 */
using System;
using ElneRix.Operations.HH;
using ElneRix.Packets;
using log4net;

namespace ElneRix.Operations
{
    public class GetBatteryInfoOperation : Operation
    {
        public int WaitHours;
        public int Sessions;
        public DateTime SetupDate;
        public int LedDays;
        public int KernelDays;
        public int BeepDays;
        public int NTrip;
        public int NTrip10;
        public byte BBulk;
        public int day, month, year;

        /// <summary>
        /// This is only the default before DoAction runs; each DoAction call overwrites it.
        /// </summary>
        public DeviceType deviceType=DeviceType.ElneRix;

        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetBatteryInfoOperation));

        /// <summary>
        /// Maps the BBulk code to a capacity through the BBULK_TYPES constants. A code matching
        /// none of the four gives 0.
        /// </summary>
        public int batteryCapacity
        {
            get
            {
                int batteryCapacity = 0;
                switch (BBulk)
                {
                    case BBULK_TYPES.C200:
                        batteryCapacity = 200;
                        break;
                    case BBULK_TYPES.C270:
                        batteryCapacity = 270;
                        break;
                    case BBULK_TYPES.C550:
                        batteryCapacity = 550;
                        break;
                    case BBULK_TYPES.C1000:
                        batteryCapacity = 1000;
                        break;
                }
                return batteryCapacity;
            }
        }


        public GetBatteryInfoOperation() : base() { }

        /// <summary>
        /// The status delegate goes to the base and is handed on to whichever sub-operation
        /// DoAction creates.
        /// </summary>
        public GetBatteryInfoOperation(PrintStatusDelegate status) : base(status) { }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            LastSamplePacket lsp = new LastSamplePacket();
            sPort.WritePacket(lsp);
            System.Threading.Thread.Sleep(200);
            Packet rp = new Packet();
            // This read sits outside the try, so an exception thrown by it reaches the caller
            // instead of being logged.
            sPort.ReadPacket(ref rp);
            try
            {
                // A two-byte reply marks a handheld; any other length is handled as a ElneRix
                // recorder.
                if (rp.data.Count == 2)
                {
                    deviceType = DeviceType.HandHeld;
                    // The chosen sub-operation fills its own fields; they are copied into this
                    // object's battery fields.
                    GetHandHeldBatteryInfoOperation op = new GetHandHeldBatteryInfoOperation(this.status);
                    return TakeValues(op, op.DoAction(sPort, executor));
                }
                else
                {
                    deviceType = DeviceType.ElneRix;
                    GetElneRixBatteryInfoOperation op = new GetElneRixBatteryInfoOperation(this.status);
                    return TakeValues(op, op.DoAction(sPort, executor));
                }
            }
            catch (Exception exe)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error DoAction", exe);
                return false;
            }

        }

        /// <summary>
        /// Copies all twelve battery fields even when result is false, then returns result
        /// unchanged. A failed sub-operation therefore still overwrites the fields with whatever it
        /// holds.
        /// </summary>
        private bool TakeValues(BaseGetBatteryInfoOperation info, bool result)
        {
            WaitHours = info.WaitHours;
            Sessions = info.Sessions;
            SetupDate = info.SetupDate;
            LedDays = info.LedDays;
            KernelDays = info.KernelDays;
            BeepDays = info.BeepDays;
            NTrip = info.NTrip;
            NTrip10 = info.NTrip10;
            BBulk = info.BBulk;
            day = info.day;
            month = info.month;
            year = info.year;
            return result;
        }
    }
}
