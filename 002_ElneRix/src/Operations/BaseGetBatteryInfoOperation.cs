/*
 * Reads battery and usage data from a connected device over a serial port. The base operation
 * first queries the device type. For a handheld device it runs the handheld reader, and for any
 * other type it runs the ElneRix reader; it then copies that reader's fields back into itself. The
 * ElneRix reader sends two data requests and adjusts the results using the recorder's processor
 * and type codes and the shared checksum XOR value. It ends by running a type query whose outcome
 * becomes its result. The handheld reader uses a single request whose reply also carries wait
 * hours and sessions.
 */
using System;
using System.Threading;
using ElneRix.Packets;
using log4net;

namespace ElneRix.Operations
{
    /// <summary>
    /// Asks the device type first, then delegates to the handheld or ElneRix reader and takes its
    /// values into the fields of this object.
    /// </summary>
    public class BaseGetBatteryInfoOperation : Operation
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(BaseGetBatteryInfoOperation));


        /// <summary>
        /// Maps the BBulk code to a capacity number through the BBULK_TYPES constants. A code that
        /// matches none of the four cases gives 0. For example, when BBulk equals C550 the result
        /// is 550.
        /// </summary>
        public int batteryCapacity
        {
            get
            {
                int batteryCapacity = 0;
                switch (BBulk)
                {
                    case BBULK_TYPES.C200://20
                        batteryCapacity = 200;
                        break;
                    case BBULK_TYPES.C270:
                        batteryCapacity = 270;
                        break;
                    case BBULK_TYPES.C550://55
                        batteryCapacity = 550;
                        break;
                    case BBULK_TYPES.C1000://100
                        batteryCapacity = 1000;
                        break;
                }
                return batteryCapacity;
            }
        }

        /// <summary>
        /// TakeValues replaces this with the reader's own instance. The handheld reader's DoAction
        /// never runs its instance, so after a handheld read this holds one that was not run.
        /// </summary>
        public GetAllTypes gat = new GetAllTypes();

        /// <summary>
        /// Defaults to ElneRix and is overwritten with the detected type at the start of DoAction.
        /// </summary>
        public DeviceType deviceType = DeviceType.ElneRix;

        public int WaitHours = 0;
        public int Sessions = 0;
        public DateTime SetupDate;
        public int LedDays = 0;
        public int KernelDays = 0;
        public int BeepDays = 0;
        public int NTrip = 0;
        public int NTrip10 = 0;
        /// <summary>
        /// Raw bulk code from the reply; batteryCapacity derives its number from it.
        /// </summary>
        public byte BBulk;
        public int Trans = 0;
        public byte LSession;
        public byte HSession;
        public long MAMS;
        public int day;
        public int month;
        public int year;

        public BaseGetBatteryInfoOperation()
        { }

        public BaseGetBatteryInfoOperation(PrintStatusDelegate status)
            : base(status)
        { }


        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            // The device type query's own return value is ignored; only its deviceType field
            // decides which reader runs.
            var devTypeOper = new GetDeviceTypeOperation();
            devTypeOper.DoAction(sPort, executor);
            try
            {
                deviceType = devTypeOper.deviceType;
                // Only HandHeld selects the handheld reader; every other device type falls through
                // to the ElneRix reader.
                if (deviceType == DeviceType.HandHeld)
                {
                    var hhInfo = new GetHandHeldBatteryInfoOperation(this.status);
                    // The reader's DoAction is evaluated before TakeValues is called, so the
                    // copied fields are whatever the read left, whether it succeeded or not.
                    return TakeValues(hhInfo, hhInfo.DoAction(sPort, executor));
                }
                else
                {
                    var elneRixInfo = new GetElneRixBatteryInfoOperation(status);
                    return TakeValues(elneRixInfo, elneRixInfo.DoAction(sPort, executor));
                }
            }
            catch (Exception ex)
            {
                // If a reader throws, TakeValues never runs and the fields keep their earlier
                // values; only deviceType has already changed.
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error DoAction", ex);
                return false;
            }            
        }

        /// <summary>
        /// Copies the values the reader filled into this object and passes its result on.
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
            Trans = info.Trans;
            LSession = info.LSession;
            HSession = info.HSession;
            MAMS = info.MAMS;
            day = info.day;
            month = info.month;
            year = info.year;
            gat = info.gat;
            return result;
        }
    }

    /// <summary>
    /// Reads battery data from non-handheld devices and serves as the base of the handheld reader,
    /// which reuses its FillData.
    /// </summary>
    public class GetElneRixBatteryInfoOperation : BaseGetBatteryInfoOperation
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetElneRixBatteryInfoOperation));

        public GetElneRixBatteryInfoOperation()
        {
        }


        public GetElneRixBatteryInfoOperation(PrintStatusDelegate status):base(status)
        { }

        /// <summary>
        /// Virtual so subclasses can change how reply bytes map to fields. A null packet throws
        /// NullReferenceException, which DoAction catches and turns into false.
        /// </summary>
        protected virtual void FillData(RBatteryInfo packet)
        {
            SetupDate = packet.SetupDate;
            LedDays = packet.LedDays;
            KernelDays = packet.KernelDays;
            NTrip = packet.NTrip;
            NTrip10 = packet.NTrip10;
            BeepDays = packet.BeepDays;
            BBulk = packet.BBulk;
            Trans = packet.Trans;
            HSession = packet.HSession;
            LSession = packet.LSession;
            day = packet.day;
            month = packet.month;
            year = packet.year;
        }

        protected virtual void FillData(MAMSPacket packet)
        {
            MAMS = packet.MAMS;
        }
        

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            // Request 176 with a zero argument; the reply is parsed as RBatteryInfo.
            var packetOut = new GetDataPacket((byte)176, 0);
            Packet packetIn = new RBatteryInfo();
            sPort.WritePacket(packetOut);
            System.Threading.Thread.Sleep(200);
            SetStatus(Tools.Language.Language.GETTING_BATTERY_INFO___);
            // When the read fails, this step is skipped without error and the battery fields keep
            // their prior values. DoAction carries on with the MAMS request.
            if (sPort.ReadPacket(ref packetIn))
            {
                try
                {
                    FillData(packetIn as RBatteryInfo);
                }
                catch (Exception ex)
                {
                    if (_logger.IsErrorEnabled)
                        _logger.Error("Error DoAction", ex);
                    return false;
                }
            }
           
            // Request 216; its reply fills only MAMS and is handled the same way as the first
            // request.
            var packetOut2 = new GetDataPacket((byte)216, 0);
            Packet packetIn2 = new MAMSPacket();
            sPort.WritePacket(packetOut2);
            System.Threading.Thread.Sleep(200);
            SetStatus(Tools.Language.Language.GETTING_BATTERY_INFO___);
            if (sPort.ReadPacket(ref packetIn2))
            {
                try
                {
                    FillData(packetIn2 as MAMSPacket);
                }
                catch (Exception ex)
                {
                    if (_logger.IsErrorEnabled)
                        _logger.Error("Error DoAction", ex);
                    return false;
                }
            }

            // Its return value is ignored. If it fails, processorType and recorderType stay 0,
            // which with an XOR value of 0 clears MAMS below.
            GetTypeOfRecorderOperation typeOfRec = new GetTypeOfRecorderOperation();
            typeOfRec.DoAction(sPort, executor);

            // MAMS is cleared for XOR value 165 with processor 80, and for XOR value 0 unless the
            // processor is 112 and the recorder is 5. Example: XOR 0, processor 112, recorder 5
            // keeps MAMS; XOR 0, processor 112, recorder 4 clears it.
            if (Packet.chsumXORnumber == 165 && typeOfRec.processorType == 80)
            {
                MAMS = 0;
            }
            if (Packet.chsumXORnumber == 0)
            {
                if (typeOfRec.processorType != 112 || typeOfRec.recorderType != 5)
                    MAMS = 0;
            }
            // Processor 80 also zeroes the session bytes and Trans, whatever the XOR value.
            if (typeOfRec.processorType == 80)
            {
                HSession = 0;
                LSession = 0;
                Trans = 0;
            }
            // The overall result depends only on this final query; failures of the earlier reads
            // do not change it.
            if (gat.DoAction(sPort, executor))
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Reads battery data from handheld devices with one request. It fills the common fields plus
    /// WaitHours and Sessions.
    /// </summary>
    public class GetHandHeldBatteryInfoOperation : GetElneRixBatteryInfoOperation
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetHandHeldBatteryInfoOperation));

     public GetHandHeldBatteryInfoOperation()
        { }

     public GetHandHeldBatteryInfoOperation(PrintStatusDelegate status)
         : base(status)
        { }
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            // Uses SSamplesPacket rather than GetDataPacket for request 176, and the reply is
            // parsed as RHHBatteryInfoPacket.
            var packetOut = new SSamplesPacket(176);
            sPort.WritePacket(packetOut);
            System.Threading.Thread.Sleep(200);
            Packet packetIn = new RHHBatteryInfoPacket();
            // The read's return value is not checked; only an exception while filling makes
            // DoAction return false.
            sPort.ReadPacket(ref packetIn);
            try
            {
                FillData(packetIn as RBatteryInfo);
                // WaitHours and Sessions come from the same reply bytes that FillData already
                // stored as NTrip, NTrip10 and Trans, combined differently.
                WaitHours = (packetIn as RHHBatteryInfoPacket).WaitHours;
                Sessions = (packetIn as RHHBatteryInfoPacket).Sessions;
            }
            catch (Exception ex)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error DoAction", ex);
                return false;
            }
            return true;
        }
    }
}
