/*
 * Reads one recorder's trip header, temperature limits, sample counts, samples, type, comments and
 * alarm data into a TripIntermidiateInfo, then builds the domain TripInfo from it through
 * OperationToDomainConverter. GetInfoOperation.DoAction runs the whole sequence in a fixed order
 * over one serial port. It registers the packets it reads on executor.device so later operations
 * can reuse them, and it reuses a stored recorder-type result when one exists. The SetMax,
 * AddValue and EndGetInfo events, together with the optional progress object, report the size and
 * progress of the sample download. GetInfoWOSamplesOperation does the header, type, comment and
 * alarm steps without samples or building TripInfo.
 */
using System;
using ElneRix.Packets;
using CustomerClasses;
using CustomerClasses.Domain;
using ElneRix.Operations.HH;
using System.Collections;
using ElneRix.Tools;
using ElneRix.IProgressable;
using ElneRix.Operations.LcdRecorders;
using log4net;

using Language = ElneRix.Tools.Language.Language;
using RecorderType = ElneRix.RecorderType.RecorderType;

namespace ElneRix.Operations
{
    /// <summary>
    /// Implements ITripIntermidiateInfoContainer so that the OperationToDomainConverter built from
    /// this instance reads whatever tripIntermidiateInfo holds at the moment GetObject is called.
    /// </summary>
    public class GetInfoOperation : Operation, ITripIntermidiateInfoContainer
    {
        /// <summary>
        /// Null until DoAction reaches the first converter call. It is built once after the header
        /// and after-stop count, and again at the end of a full read.
        /// </summary>
        public TripInfo tripInfo;
        /// <summary>
        /// When true, the info packet is marked reusable on every device type, which in turn makes
        /// DoAction read the two comment strings.
        /// </summary>
        public bool isReusable;
        /// <summary>
        /// Defaults to true. When false, DoAction stops after the header and after-stop count and
        /// never reads samples, recorder type, comments or alarms.
        /// </summary>
        public bool _isSamplesNeeded = true;
        /// <summary>
        /// Passed to SimpleRInfoPacket.FromIRInfoPacket when the header is converted. Only the
        /// four-argument constructor can set it; every other constructor leaves it false.
        /// </summary>
        private readonly bool _skipNullStartDate;

        public TripIntermidiateInfo tripIntermidiateInfo { get; set; }

        /// <summary>
        /// The events use explicit accessors over private delegate fields, so the class itself
        /// invokes these fields and checks them for null before each call.
        /// </summary>
        private EndHandler _endGetInfo;

        /// <summary>
        /// Raised with this operation either just before the early return when samples are not
        /// needed, or right after the samples are read. In both cases it comes before the type,
        /// comment and alarm steps.
        /// </summary>
        public event EndHandler EndGetInfo
        {
            add { _endGetInfo += value; }
            remove { _endGetInfo -= value; }
        }

        private SetMaxSamplesHandler _setMax;

        /// <summary>
        /// Receives the progress total computed in DoAction before any sample block is requested.
        /// </summary>
        public event SetMaxSamplesHandler SetMax
        {
            add { _setMax += value; }
            remove { _setMax -= value; }
        }

        private AddValueHandler _addValue;

        /// <summary>
        /// Receives 32 after each sample block, the same step that ReadSamples adds to its address
        /// counter.
        /// </summary>
        public event AddValueHandler AddValue
        {
            add { _addValue += value; }
            remove { _addValue -= value; }
        }


        public GetInfoOperation(PrintStatusDelegate status)
            : base(status)
        {
        }

        public GetInfoOperation(PrintStatusDelegate status, bool isSamplesNeeded)
            : base(status)
        {
            _isSamplesNeeded = isSamplesNeeded;
        }

        /// <summary>
        /// Chains through the status-only constructor, so samples stay enabled.
        /// </summary>
        public GetInfoOperation(PrintStatusDelegate status, IProgressable.IProgressable progress)
            : this(status)
        {
            _progress = progress;
        }

        /// <summary>
        /// Does not pass a status delegate to the base class. Status output goes through the
        /// IStatusable object instead.
        /// </summary>
        public GetInfoOperation(IStatusable.IStatusable iStatus, IProgressable.IProgressable progress, bool isSamplesNeeded, bool skipNullStartDate)
        {
            _statusObj = iStatus;
            _progress = progress;
            _isSamplesNeeded = isSamplesNeeded;
            _skipNullStartDate = skipNullStartDate;
        }

        /// <summary>
        /// Execute operation
        /// </summary>
        /// <param name="sPort"></param>
        /// <returns>False if it is error, true if there is no any errors</returns>
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            // Runs the full sequence with the 100 ms pauses after each request.
            return DoAction(sPort, executor, false);
        }

        /// <summary>
        /// Execute operation
        /// </summary>
        /// <param name="sPort"></param>
        /// <returns>False if it is error, true if there is no any errors</returns>
        public bool DoAction(QCSerial sPort, Executor executor, bool withoutSleepTimouts)
        {
            // A new container on every call, so nothing from an earlier run survives.
            tripIntermidiateInfo = new TripIntermidiateInfo();
            if (_progress != null)
            {
                _progress.Clear();
            }
            // Hard state is read first. Its limit values are copied before the info packet is
            // requested.
            GetHardStateOperation gOperation = new GetHardStateOperation();
            SetStatus(Language.READING_DATA);
            gOperation.DoAction(sPort, executor, withoutSleepTimouts);

            tripIntermidiateInfo.hardByte = gOperation.hardByte;
            tripIntermidiateInfo.lowTemp1 = gOperation.lowTemp1;
            tripIntermidiateInfo.highTemp1 = gOperation.highTemp1;
            tripIntermidiateInfo.lowTemp2 = gOperation.lowTemp2;
            tripIntermidiateInfo.highTemp2 = gOperation.highTemp2;
            tripIntermidiateInfo.lowTemp3 = gOperation.lowTemp3;
            tripIntermidiateInfo.highTemp3 = gOperation.highTemp3;

            // Requests the trip header at address 0x80. If the read fails, inPacket is still the
            // empty RInfoPacket created here and is converted all the same.
            GetDataPacket packet = new GetDataPacket(0x80, 0x00);
            sPort.WritePacket(packet);
            SetStatus(Language.READING_DATA);
            if (withoutSleepTimouts == false)
            {
                System.Threading.Thread.Sleep(100);
            }
            Packet inPacket = new RInfoPacket();
            if (sPort.ReadPacket(ref inPacket))
            {
                // Stores the reply as a GetDataOperation result on the device, where
                // GetDataOperationResult can later find it by address.
                executor.device.AddOperation(new GetDataOperation(0x80){ ReadPacket = inPacket});
            }

            tripIntermidiateInfo.packet = SimpleRInfoPacket.FromIRInfoPacket(inPacket as IRInfoPacket, _skipNullStartDate);
            // Boomerang2 recorders are always treated as reusable, whatever isReusable says.
            tripIntermidiateInfo.packet.IsReusable = this.isReusable || Device.RecorderType == ElneRix.RecorderType.RecorderType.Boomerang2;

            SetStatus(Language.SERIAL_NUMBER + tripIntermidiateInfo.SerialNumber);
            SetStatus(Language.DAYS + tripIntermidiateInfo.TripD.ToString());
            SetStatus(Language.MINUTES + tripIntermidiateInfo.TripM.ToString());

            // Formatting the start date can throw when the header has no valid date. The exception
            // is swallowed and a "no information" status is shown instead.
            try
            {
                SetStatus(Language.STARTED +
                tripIntermidiateInfo.DateStarted.ToString("dd.MM.yy HH:mm:ss"));
            }
            catch (Exception)
            {
                SetStatus(Language.NO_INFORMATION_ABOUT_DATE_OF_STARTING);
            }
            // DateEnded is nullable, so .Value throws when the end date is missing. That case
            // lands in the catch below.
            try
            {
                SetStatus(Language.ENDED +
                tripIntermidiateInfo.DateEnded.Value.ToString("dd.MM.yy HH:mm:ss"));
            }
            catch (Exception)
            {
                SetStatus(Language.NO_INFORMATION_ABOUT_DATE_OF_ENDING);
            }

            // Taken before the after-stop count is known, so it holds only the active sample
            // count.
            int countSamples = tripIntermidiateInfo.SamplesCount;

            //first bit--active, second--after stop
            Packet afterStopPacket = executor.device.GetDataOperationResult(0x80);
            // Looks for a stored result at address 0x80 first, so a packet registered earlier
            // saves the extra request.
            if (afterStopPacket == null)
            {//i dont know how to be, IF  AFTER STOP==0, but ACTIVE != 0 
                //i say that packet was not read
                afterStopPacket = new RSamplesAfterStopPacket();
                SSamplesPacket sPacket = new SSamplesPacket(0x80);
                sPort.WritePacket(sPacket);
                if (withoutSleepTimouts == false)
                {
                    System.Threading.Thread.Sleep(100);
                }
                if (sPort.ReadPacket(ref afterStopPacket))
                {
                    executor.device.AddOperation(new GetDataOperation(sPacket.Address) { ReadPacket = afterStopPacket });
                }
            }
            // If the fallback read fails, afterStopPacket is still a default RSamplesAfterStopPacket, so the
            // count is whatever that empty packet reports.
            tripIntermidiateInfo.SamplesAfterStopCount = afterStopPacket.ToRSamplesAfterStopPacket().AfterStopCount;

            // The converter keeps a reference to this operation and reads tripIntermidiateInfo
            // each time GetObject runs. That is why the second call at the end picks up the later
            // data.
            OperationToDomainConverter converter = new OperationToDomainConverter(this);
            this.tripInfo = converter.GetObject();

            SetStatus(Language.COUNT_OF_SAMPLES + countSamples);
            SetStatus(Language.COUNT_AFTER_STOP + tripIntermidiateInfo.SamplesAfterStopCount);
            // Header-only mode. It returns success after raising EndGetInfo, and tripInfo reflects
            // only the header and counts.
            if (_isSamplesNeeded == false)
            {
                if (_endGetInfo != null) _endGetInfo(this);
                return true;
            }
            SetStatus(Language.GETTING_SAMPLES___);
            int k = 0;

            // Information about samples takes valid 1 pages
            int totalCount = (countSamples + tripIntermidiateInfo.SamplesAfterStopCount) * 3 / 2;
            // totalCount is (active + after stop) × 3 / 2 in integer arithmetic. For example, 1000
            // active and 20 after stop gives 1020 × 3 / 2 = 1530.
            if (_setMax != null)
                _setMax(totalCount);
            if (_progress != null)
                _progress.SetMaximum(totalCount);

            // This check runs after the progress maximum has been set. Above 40000 samples the
            // method returns false with no samples read and without raising EndGetInfo.
            if (countSamples > 40000) return false;

            // Reads active and after-stop samples in one pass starting at k = 0.
            tripIntermidiateInfo.temperatures = ReadSamples(sPort, countSamples + tripIntermidiateInfo.SamplesAfterStopCount, k);

            if (_endGetInfo != null) _endGetInfo(this);


            // Reuses the last recorder-type query made on this device. A new query is run only
            // when none exists, and its failure is only logged, so the operation's default fields
            // are used afterwards.
            GetTypeOfRecorderOperation getRecoderType = executor.device.GetLastOperationByType<GetTypeOfRecorderOperation>();
            if(getRecoderType == null)
            {
                getRecoderType = new GetTypeOfRecorderOperation();
                try {
                    getRecoderType.DoAction(sPort, executor, withoutSleepTimouts);
                } catch (Exception e) {
                    if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); }
                }
            }

            // Takes the extended type when GetTypeOfRecorderOperation.IsLcmRecorder accepts it.
            // Otherwise it takes the type from the info packet.
            tripIntermidiateInfo.typeofrecorder = (int)(GetTypeOfRecorderOperation.IsLcmRecorder(getRecoderType.RecorderTypeExt) ? getRecoderType.RecorderTypeExt : tripIntermidiateInfo.packet.Type);
            tripIntermidiateInfo.typeofprocessor = getRecoderType.processorType;


            // Comments are read for recorder types 6, 7 and 53, or for any reusable packet.
            if (tripIntermidiateInfo.typeofrecorder == 6 || tripIntermidiateInfo.typeofrecorder == 7 || tripIntermidiateInfo.typeofrecorder == 53 || tripIntermidiateInfo.packet.IsReusable)
            {
                string[] commentsStr = GetComments(sPort, executor, withoutSleepTimouts);
                tripIntermidiateInfo.DlCommentStr1 = commentsStr[0];
                tripIntermidiateInfo.DlCommentStr2 = commentsStr[1];
            }

            // && binds tighter than ||, so this reads as type 6, or type 3, or (type 5 with a
            // processor type other than 80).
            if (tripIntermidiateInfo.typeofrecorder == 6 || tripIntermidiateInfo.typeofrecorder == 3 || 
                tripIntermidiateInfo.typeofrecorder == 5 && tripIntermidiateInfo.typeofprocessor != 80)
            {                
                GetAlarmOccuredOperation getAlarmOccuredOperation = new GetAlarmOccuredOperation();
                try {
                    getAlarmOccuredOperation.DoAction(sPort, withoutSleepTimouts);
                    if (getAlarmOccuredOperation.occured)
                    {
                        tripIntermidiateInfo.alarm = true;
                        // The recorder's alarm time is converted to local time before it is
                        // stored.
                        tripIntermidiateInfo.alarmDateTime = getAlarmOccuredOperation.datetime.ToLocalTime();
                    }
                } catch (Exception e) {
                    if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); }
                }

               
                GetNewAlarmParametersOperation getAlarmParametersOperation = new GetNewAlarmParametersOperation();

                try {
                    tripIntermidiateInfo.isAlarmParametersAvailable = getAlarmParametersOperation.DoAction(sPort, withoutSleepTimouts);
                    if (tripIntermidiateInfo.isAlarmParametersAvailable)
                    {
                        tripIntermidiateInfo.alarmParameters_lval = getAlarmParametersOperation.lval;
                        tripIntermidiateInfo.alarmParameters_hval = getAlarmParametersOperation.hval;
                        // Combines two configuration bytes, high byte first. For example, hconf 1
                        // and lconf 2 give 1 × 256 + 2 = 258.
                        tripIntermidiateInfo.alarmParameters_conf = getAlarmParametersOperation.hconf * 256 + getAlarmParametersOperation.lconf;
                    }
                    else
                    {
                        // When no parameters are reported, only the configuration is reset to 0.
                        // The value fields keep the defaults of the new container.
                        tripIntermidiateInfo.alarmParameters_conf = 0;
                    }
                }
                catch (Exception e) { 
                    if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); } 
                }
            }
            // Built again now that the samples, comments and alarm data are read.
            this.tripInfo = converter.GetObject();
            return true;
        }

        /// <summary>
        /// Считать комментарии с рекодера
        /// </summary>
        /// <param name="sPort">COM порт</param>
        /// <param name="executor">исполнитель </param>
        /// <param name="withoutSleepTimouts"></param>
        /// <returns>Массив комментариев в порядке их вывода</returns>
        public static string[] GetComments(QCSerial sPort, Executor executor, bool withoutSleepTimouts)
        {
            // Always returns exactly two entries, string 0 and then string 1, because a failed
            // read adds an empty string in its place. Callers can therefore index [0] and [1]
            // directly.
            var commentsStr = new System.Collections.Generic.List<string>();

            GetDataLoggerStringOperation getStringOperation1 = new GetDataLoggerStringOperation(0);
            try {
                    getStringOperation1.DoAction(sPort, executor, withoutSleepTimouts);
                    commentsStr.Add(getStringOperation1.commentstr);
            } catch (Exception e) {
                if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); }
                commentsStr.Add("");
            }

            GetDataLoggerStringOperation getStringOperation2 = new GetDataLoggerStringOperation(1);
            try {
                getStringOperation2.DoAction(sPort, executor, withoutSleepTimouts);
                commentsStr.Add(getStringOperation2.commentstr);
            } catch (Exception e) {
                if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); }
                commentsStr.Add("");
            }

            return commentsStr.ToArray();
        }
            
        /// <summary>
        /// One logger is shared by the static and instance methods of GetInfoOperation.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetInfoOperation));

        /// <summary>
        /// Считать сэмплы с рекодера
        /// </summary>
        /// <param name="sPort"></param>
        /// <param name="samplesCount"></param>
        /// <param name="k"></param>
        private ArrayList ReadSamples(QCSerial sPort, int samplesCount, int k)
        {
            // Instance reads start at device address 256 and report progress through this
            // operation's status, progress object and AddValue event.
            return ReadSamples(sPort, samplesCount, k, 256, SetStatus, _progress, _addValue);
        }

        public static ArrayList ReadSamples(QCSerial sPort, int samplesCount, short startAddress, System.Action<string> setStatus)
        {
            // This overload reports status only. It starts at k = 0 and has no progress or
            // AddValue reporting.
            return ReadSamples(sPort, samplesCount, 0, startAddress, setStatus, null, null);
        }

        public static ArrayList ReadSamples(QCSerial sPort, int samplesCount, int k, short startAddress, System.Action<string> setStatus, IProgressable.IProgressable progress, AddValueHandler addValue)
        {
            // The loop bound is n + n/2 + 33. For example, n = 110 gives 110 + 55 + 33 = 198, so k
            // takes the values 0, 32, …, 192: seven requests, at addresses 256 to 448 when
            // startAddress is 256.
            int _totalCount = samplesCount;
            //Information about samples takes valid 1 pages
            _totalCount = _totalCount + _totalCount / 2 + 33;
            var bytes = new ArrayList();
            while (k <= _totalCount)
            {
                try
                {
                    // A failed write is logged and shown, but the loop still tries to read a reply
                    // for this block.
                    sPort.WritePacket(new SSamplesPacket(k + startAddress));
                }
                catch (Exception e)
                {
                    if (_logger.IsErrorEnabled)
                    {
                        _logger.Error(Language.ERROR_ + e.Message, e);
                    }
                    setStatus(Language.ERROR_ + e.Message);
                }


                Packet inPacket = new Packet();
                sPort.ReadPacket(ref inPacket);
                // Keeps the reply bytes after the first two, then drops the final byte. A 35-byte
                // reply therefore contributes 32 bytes.
                bytes.AddRange(NewArrayList.GetRange(inPacket.data, 2, inPacket.data.Count - 2));
                bytes.RemoveAt(bytes.Count - 1);
                // Each request covers 32 addresses, so progress also advances by 32 per block.
                k += 32;

                if (addValue != null)
                    addValue(32); //можно не портит ьUI потоком
                if (progress != null)
                    progress.AddValue(32);
            }

            // Builds sample values from all collected bytes, using the requested sample count.
            BytesToSamplesConverter converter = new BytesToSamplesConverter(bytes, samplesCount);
            return converter.Convert();
        }

    }

    /// <summary>
    /// Header-only variant. It never reads samples or after-stop counts and does not build tripInfo
    /// or raise any of the events.
    /// </summary>
    public  class GetInfoWOSamplesOperation : GetInfoOperation
    {
        /// <summary>
        /// A separate logger, so messages from this class carry the subclass type name.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetInfoWOSamplesOperation));

        public GetInfoWOSamplesOperation(PrintStatusDelegate status): base(status)
        {
        }

        public GetInfoWOSamplesOperation(PrintStatusDelegate status, bool isSamplesNeeded)
            : base(status, isSamplesNeeded)
        {
        }

        public GetInfoWOSamplesOperation(PrintStatusDelegate status, IProgressable.IProgressable progress)
            : base(status,  progress)
        {

        }

        /// <summary>
        /// The null-start-date option is always false here.
        /// </summary>
        public GetInfoWOSamplesOperation(IStatusable.IStatusable iStatus, IProgressable.IProgressable progress, bool isSamplesNeeded)
            : base(iStatus,  progress, isSamplesNeeded, false)
        {

        }

        /// <summary>
        /// Execute operation
        /// </summary>
        /// <param name="sPort"></param>
        /// <returns>False if it is error, true if there is no any errors</returns>
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            if (_progress != null)
            {
                _progress.Clear();
            }
            GetHardStateOperation gOperation = new GetHardStateOperation();
            SetStatus(Language.READING_DATA);
            gOperation.DoAction(sPort, executor);
            // Unlike the base DoAction, this keeps an existing container and only creates one when
            // none is set yet.
            if(tripIntermidiateInfo == null)
                tripIntermidiateInfo = new TripIntermidiateInfo();

            tripIntermidiateInfo.hardByte = gOperation.hardByte;
            tripIntermidiateInfo.lowTemp1 = gOperation.lowTemp1;
            tripIntermidiateInfo.highTemp1 = gOperation.highTemp1;
            tripIntermidiateInfo.lowTemp2 = gOperation.lowTemp2;
            tripIntermidiateInfo.highTemp2 = gOperation.highTemp2;
            tripIntermidiateInfo.lowTemp3 = gOperation.lowTemp3;
            tripIntermidiateInfo.highTemp3 = gOperation.highTemp3;

            // Prefers the header already stored on the device at address 0x80. Only when there is
            // none does it send the request and read the reply, with no pause and no registration.
            Packet inPacket = executor.device.GetDataOperationResult(0x80);
            if (inPacket == null)
            {
                inPacket = new RInfoPacket();
                GetDataPacket packet = new GetDataPacket(0x80, 0x00);
                sPort.WritePacket(packet);
                SetStatus(Language.READING_DATA);

                sPort.ReadPacket(ref inPacket);
            }
            // The as cast leaves packet null if the stored result is not an RInfoPacket.
            tripIntermidiateInfo.packet = inPacket as RInfoPacket;

             SetStatus(Language.SERIAL_NUMBER + tripIntermidiateInfo.SerialNumber);
            SetStatus(Language.DAYS + tripIntermidiateInfo.TripD.ToString());
            SetStatus(Language.MINUTES + tripIntermidiateInfo.TripM.ToString());

            try
            {
                SetStatus(Language.STARTED +
                tripIntermidiateInfo.DateStarted.ToString("dd.MM.yy HH:mm:ss"));
            }
            catch(Exception)
            {
                SetStatus(Language.NO_INFORMATION_ABOUT_DATE_OF_STARTING);
            }
                        try
            {
                SetStatus(Language.ENDED +
                tripIntermidiateInfo.DateEnded.Value.ToString("dd.MM.yy HH:mm:ss"));
            }
            catch (Exception)
            {
                SetStatus(Language.NO_INFORMATION_ABOUT_DATE_OF_ENDING);
            }

            // Always queries the recorder type anew. On failure both values become 0, which skips
            // the comment and alarm steps below.
            GetTypeOfRecorderOperation getRecorderType = new GetTypeOfRecorderOperation();
            try {
                getRecorderType.DoAction(sPort, executor);
                tripIntermidiateInfo.typeofrecorder = getRecorderType.recorderType;
                tripIntermidiateInfo.typeofprocessor = getRecorderType.processorType;
            } catch (Exception e) {
                if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); }
                tripIntermidiateInfo.typeofrecorder = 0;
                tripIntermidiateInfo.typeofprocessor = 0;
            }

            // Only type 6 reads comments here. A successful first string goes to packet.Comment1,
            // while a failure clears DlCommentStr1.
            if (tripIntermidiateInfo.typeofrecorder == 6)
            {
                GetDataLoggerStringOperation getStringOperation1 = new GetDataLoggerStringOperation(0);
                try {
                    getStringOperation1.DoAction(sPort, executor);
                    tripIntermidiateInfo.packet.Comment1 = getStringOperation1.commentstr;
                } catch (Exception e) {
                    if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); }
                    tripIntermidiateInfo.DlCommentStr1 = "";
                }

                GetDataLoggerStringOperation getStringOperation2 = new GetDataLoggerStringOperation(1);
                try {
                    getStringOperation2.DoAction(sPort, executor);
                    tripIntermidiateInfo.DlCommentStr2 = getStringOperation2.commentstr;
                } catch (Exception e) {
                    if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); }
                    tripIntermidiateInfo.DlCommentStr2 = "";
                }
            }

            // Same type and processor test as in the base DoAction.
            if (tripIntermidiateInfo.typeofrecorder == 6 || tripIntermidiateInfo.typeofrecorder == 3 ||
                tripIntermidiateInfo.typeofrecorder == 5 && tripIntermidiateInfo.typeofprocessor != 80)
            {
                    GetAlarmOccuredOperation getAlarmOccuredOperation = new GetAlarmOccuredOperation();
                    try {
                        getAlarmOccuredOperation.DoAction(sPort, executor);
                        if (getAlarmOccuredOperation.occured)
                        {
                            tripIntermidiateInfo.alarm = true;
                            tripIntermidiateInfo.alarmDateTime = getAlarmOccuredOperation.datetime.ToLocalTime();
                        }
                    } catch (Exception e) {
                        if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); }
                    }

                    // Uses GetAlarmParametersOperation, which supplies middle and relax values
                    // that the base class path does not read.
                    GetAlarmParametersOperation getAlarmParametersOperation = new GetAlarmParametersOperation();
                    try
                    {
                        tripIntermidiateInfo.isAlarmParametersAvailable = getAlarmParametersOperation.DoAction(sPort, executor);
                        // A configuration value of 24 makes the parameters count as unavailable
                        // even when the read succeeded.
                        tripIntermidiateInfo.isAlarmParametersAvailable = tripIntermidiateInfo.isAlarmParametersAvailable && !(getAlarmParametersOperation.conf == 24);
                        if (tripIntermidiateInfo.isAlarmParametersAvailable)
                        {
                            tripIntermidiateInfo.alarmParameters_lval = getAlarmParametersOperation.lval;
                            tripIntermidiateInfo.alarmParameters_mval = getAlarmParametersOperation.mval;
                            tripIntermidiateInfo.alarmParameters_hval = getAlarmParametersOperation.hval;
                            tripIntermidiateInfo.alarmParameters_lrelax = getAlarmParametersOperation.lrelax;
                            tripIntermidiateInfo.alarmParameters_hrelax = getAlarmParametersOperation.hrelax;
                            tripIntermidiateInfo.alarmParameters_conf = getAlarmParametersOperation.conf;
                        }
                        else if (getAlarmParametersOperation.conf == 24)
                        {
                            // With configuration 24, only the configuration is stored. When the
                            // read fails with any other value, the configuration is left
                            // unchanged.
                            tripIntermidiateInfo.alarmParameters_conf = getAlarmParametersOperation.conf;
                        }
                    }
                    catch (Exception e) {
                        if (_logger.IsErrorEnabled) { _logger.Error("Error DoAction", e); }
                    }
            }

            // The only return is true. Exceptions from calls outside the try blocks propagate to
            // the caller.
            return true;
        }
    }
}
