/*
 * Downloads the header of every record stored in a device and collects one IRInfoPacket per record
 * in _infoPackets, exposed through InfoPackets. DoAction walks the records by index. Hand-held and
 * standard devices select each recorder and read its header through ProcessRecord, while Lcm
 * devices read record 0 that way and fetch the others as metadata built on record 0. A failed
 * record gets one more attempt: DoAction returns false and keeps its position, so calling it again
 * resumes at the same record. GetString reads zero-terminated ASCII strings in 32-byte blocks for
 * the PO, inspector, door, commodity, vendor and carrier fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CustomerClasses;
using CustomerClasses.Domain;
using log4net;
using ElneRix.IProgressable;
using ElneRix.Operations.HH;
using ElneRix.Operations.LcdRecorders;
using ElneRix.Packets;
using ElneRix.RecorderType;
using ElneRix.Tools;
using ElneRix.Tools.Language;
using RHHCurrentRecorder = ElneRix.Packets.RHHCurrentRecorder;

namespace ElneRix.Operations
{
    /// <summary>
    /// Данную операцию одной появится самый нижний уровень. Занести полученную информацию 
    /// о каждом рекодере в нижний уровень списка
    /// </summary>
    public class GetRecordersInfo : Operation
    {
        /// <summary>
        /// Максимальное число попыток прочитать тот или иной рекодер
        /// </summary>
        private const int maxCountReadAttamps = 2;
        
        /// <summary>
        /// Starts from record number 1 with no progress object.
        /// </summary>
        public GetRecordersInfo(DeviceType deviceType, int recordersCount)
            : this( deviceType,1, recordersCount)
        {
        }

        /// <summary>
        /// Starts from record number 1 and reports to the given progress object.
        /// </summary>
        public GetRecordersInfo(DeviceType deviceType, int recordersCount, IProgressable.IProgressable progress)
            : this(deviceType, 1, recordersCount, progress)
        {
        }


        public GetRecordersInfo(DeviceType deviceType, int startFromRecorderNumber, int recordersCount)
            : this(deviceType, startFromRecorderNumber, recordersCount, null)
        {
        }

        /// <summary>
        /// Chooses both the per-record protocol in DoAction and the extra reads in ProcessRecord.
        /// </summary>
        private DeviceType _deviceType;

        private int _startFromRecorderNumer;

        public GetRecordersInfo(DeviceType deviceType, int startFromRecorderNumber, int recordersCount, IProgressable.IProgressable progress)
        {
            _deviceType = deviceType;
            // For Lcm devices the count is raised by one, so index 0 is the record read through
            // ProcessRecord. Indexes 1 and up are fetched with GetMetadataOperation.
            _recordersCount = deviceType == DeviceType.LcmRecorders ? recordersCount + 1 : recordersCount;
            _startFromRecorderNumer = startFromRecorderNumber;
            _progress = progress;
        }

        /// <summary>
        /// The number of indexes DoAction walks. For Lcm devices it is one more than the count
        /// passed in.
        /// </summary>
        private int _recordersCount;
        /// <summary>
        /// Set by StopOperation and checked at the top of each loop pass, so a record already in
        /// progress still finishes.
        /// </summary>
        private bool _stopOperation;
        /// <summary>
        /// The resume point. DoAction starts its loop here, so a later call continues at the record
        /// that failed or was interrupted.
        /// </summary>
        private int _indexLastItemToProcess;

        /// <summary>
        /// Количество попыток считать текущий рекодер
        /// </summary>
        private int _countReadAttemps;
        
        /// <summary>
        /// Скачано рекодеров
        /// </summary>
        private int _countDownloadedRecords;
        /// <summary>
        /// Информация о каждом рекодере 
        /// </summary>
        private List<IRInfoPacket> _infoPackets = new List<IRInfoPacket>();
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetRecordersInfo));

        /// <summary>
        /// Returns a new ArrayList on each call. Adding to or removing from it does not change
        /// _infoPackets, though the packets inside are the same objects.
        /// </summary>
        public ArrayList InfoPackets
        {
            get
            {
                return new ArrayList(_infoPackets.ToArray());
            }
        }

        /// <summary>
        /// Считать стеринг комментария с рекордера
        /// </summary>
        /// <param name="sPort">последовательный порт</param>
        /// <param name="startAddress">стартовый адрес</param>
        /// <param name="count">максимальное количество букв</param>
        /// <returns>строка комментария</returns>
        private string GetString(QCSerial sPort, ushort startAddress, int count)
        {
            // Reads up to count characters starting at startAddress, one 32-byte block per
            // request, and stops at the first zero byte.
            int counter = 0;
            ushort address = startAddress;
            ArrayList response = new ArrayList();
            while (counter < count)
            {
                PacketWithAdditionalZeroByte packet = new PacketWithAdditionalZeroByte(7);
                // The address goes out high byte first: on a little-endian machine, index 1 of
                // GetBytes is the high byte. For example, address 64 is sent as 0x00, 0x40.
                byte[] addressBytes = BitConverter.GetBytes(address);
                packet.AddByte(addressBytes[1]);
                packet.AddByte(addressBytes[0]);
                sPort.WritePacket(packet);

                Packet inPacket = new Packet();
                if (!sPort.ReadPacket(ref inPacket))
                {
                    // A failed read ends the whole string with an empty result, even if characters
                    // were already collected.
                    return "";
                }

                bool terminate = false;
                // The first two bytes of the reply are skipped, so character data is indexes 2 to
                // 33. The counter < count + 1 check lets one byte past count be examined, so a
                // terminator right at the limit is still seen.
                for (int i = 2; i < Math.Min(inPacket.data.Count, 34) && !terminate && counter < count + 1; i++, counter++)
                {
                    if ((byte)inPacket.data[i] != 0)
                    {
                        response.Add(inPacket.data[i]);
                    }
                    else
                    {
                        terminate = true;
                    }
                }
                if (terminate)
                {
                    // A zero as the very first byte yields an empty string.
                    if (response.Count > 0)
                    {
                        return Encoding.ASCII.GetString(response.ToArray(typeof(byte)) as byte[]); ;
                    }
                    else
                    {
                        return "";
                    }
                }

                // No terminator in this block, so the next request asks for the following 32
                // addresses.
                address = (ushort)(address + 32);
            }
            // Reached when count characters pass without a zero byte. For example, with count 40
            // the first block gives 32 characters and the second up to 9 more; if no zero is
            // found, the result is empty rather than a partial string.
            return "";
        }


        /// <summary>
        /// Выполнить операцию
        /// </summary>
        /// <param name="sPort">COM port</param>
        /// <param name="executor">исполнитель</param>
        /// <returns>True в случае ошибки</returns>
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            SetStatus(Language.GETTING_COUNT_OF_RECORDERS);
            if (_deviceType != DeviceType.LcmRecorders)
            {
                // For Lcm devices no count is shown, because _recordersCount includes the extra
                // index for record 0.
                SetStatus(_recordersCount + Language._WAS_FOUND);
            }

            ((IProgressable.IProgressable)this).SetMaximum(_recordersCount);
            _logger.Info("Downloading records, records count=" + (_recordersCount - _countDownloadedRecords) + 
                ", start from record #" + (_indexLastItemToProcess + 1));

            // Recomputed on every call. It starts at the full count and drops by one for each
            // record found not started, missing or unreadable, and the final summary reports it.
            int recordersCountWasFound = _recordersCount;
            bool retryRecord = false;

            for (int i = _indexLastItemToProcess; i < _recordersCount; i++)
            {
                if (_stopOperation)
                {
                    break;
                }

                // Counts attempts for the current record. The counter is reset only after a record
                // finishes, so it survives the break used for a retry.
                StartReadRecordAttemp();

                _indexLastItemToProcess = i;
                int oneBasedRecordNumber = i + 1;
                _logger.Info("Downloading record #" + oneBasedRecordNumber);

                try
                {
                    if (_deviceType == DeviceType.LcmRecorders)
                    {
                        
                        // Index 0 of an Lcm device is the current record, read in full.
                        // NoStartDateException means it has not started, so it is left out of the
                        // total.
                        if (i == 0)
                        {
                            try
                            {
                                var info = ProcessRecord(sPort, executor);
                                info.Type = Device.RecorderType;
                            }
                            catch (NoStartDateException)
                            {
                                recordersCountWasFound--;

                                _logger.Info("Boomerang2 is not started");
                            }
                        }
                        else
                        {
                            // Indexes 1 and up are requested by number, and each reply is decoded
                            // against the first stored packet.
                            PacketWithAdditionalZeroByte request =
                                GetMetadataOperation.GetOperationRequestPacket((short)i);
                            Packet responsePacket = new Packet();
                            sPort.WritePacket(request);
                            if (sPort.ReadPacket(ref responsePacket))
                            {
                                // Lcm metadata can only be decoded once a first packet exists.
                                // Throwing here sends the record into the retry handling below.
                                if (_infoPackets.Count == 0)
                                {
                                    throw new Exception("Cannot find information for 1 record for Lcm recorder");
                                }
                                SimpleRInfoPacket info = GetMetadataOperation.ProcessPacket(responsePacket, _infoPackets[0], false);
                                // Error code 0 means success. -2 and every other code are counted
                                // out of the total but do not stop the loop.
                                if (info.ErrorCode == 0)
                                {
                                    _infoPackets.Add(info);
                                    _countDownloadedRecords++;
                                }
                                else if (info.ErrorCode == -2)
                                {
                                    recordersCountWasFound--;

                                    var status = "Logging/not ended record is not found for Lcm recorder";
                                    _logger.Debug(status);
                                    this.status(status);
                                }
                                else
                                {
                                    recordersCountWasFound--;

                                    var status = "Cannot read Lcm record #" + i;
                                    _logger.Debug(status);
                                    this.status(status);
                                }
                            }
                            else
                            {
                                // A failed read ends the call immediately. _indexLastItemToProcess
                                // already points at this index, so a later call starts here again.
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // Selects the recorder by its one-based number. The device must echo that
                        // same number back before the header is read.
                        SetHHCurRecorder currentRecorderPacket = new SetHHCurRecorder((byte)oneBasedRecordNumber);
                        sPort.WritePacket(currentRecorderPacket);
                        Packet inPacket = new RHHCurrentRecorder();
                        sPort.ReadPacket(ref inPacket);

                        if ((inPacket as RHHCurrentRecorder).currentRecorder != oneBasedRecordNumber)
                        {
                            SetStatus(Language.ERROR_WHILE_SETTING_CURRENT_RECORDER);
                            return false;
                        }

                        ProcessRecord(sPort, executor);
                    }
                }
                catch (Exception exc)
                {
                    string format = string.Format("Cannot load info for record #{0}, attemp #{1}",
                                                  oneBasedRecordNumber, _countReadAttemps);
                    status(format);
                    _logger.Error(format, exc);
                    // On the first failure, attempts is 1 (less than 2), so the loop breaks and
                    // DoAction returns false. When DoAction is called again it resumes at the same
                    // index with attempts raised to 2, and a second failure skips the record.
                    if (AllowReadRecordAgain()) //try second times
                    {
                        retryRecord = true;
                        break;
                    }
                    else
                    {
                        string str = string.Format("Record#{0} is skipped", oneBasedRecordNumber);
                        status(str);
                        _logger.Error(str);
                    }
                }
                // Reached after both success and a skipped failure, so the next record always
                // starts from a zero attempt count.
                RecordReadAttempOk();
                ((IProgressable.IProgressable)this).AddValue(1);
                _logger.Info("Downloading record is competed");
            }
            _logger.Info("Downloading data from recorders storage is completed");

            // True only when no retry is pending and the last index processed was the final one.
            // With zero records, the index stays at 0, which is not equal to -1, so the result is
            // false.
            if (!retryRecord && _indexLastItemToProcess == _recordersCount - 1)
            {
                ((IProgressable.IProgressable)this).Clear();
                string str = string.Format("Downloaded {0} records, total {1} records", _countDownloadedRecords, recordersCountWasFound);
                status(str);
                _logger.Info(str);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Обработать информацию о текущем рекодере (прочитать стринги)
        /// </summary>
        /// <param name="sPort"></param>
        /// <param name="executor"></param>
        /// <returns></returns>
        private IRInfoPacket ProcessRecord(QCSerial sPort, Executor executor)
        {
            // Command 3 requests the current record's header, which is read as an RInfoPacket.
            sPort.WriteCommand(3);
            SetStatus(Language.READING_DATA);
            Packet inPacket = new RInfoPacket();
            sPort.ReadPacket(ref inPacket);

            IRInfoPacket result;
            // Hand-held headers are stored as read, with no conversion or extra strings.
            if (_deviceType == DeviceType.HandHeld)
            {
                result = inPacket as IRInfoPacket; 
                _infoPackets.Add(result);
            }
            else
            {//_deviceType == DeviceType.StandardRecorders || _deviceType == DeviceType.ProRecorders || DeviceType.LcmRecorders
                //convert to extended
                result = RInfoPacketExtended.FromIRInfoPacket(inPacket as IRInfoPacket);
				// Reusability is taken from the behaviour configuration. For non-Lcm records it is
				// read again below from the bytes at address 0.
				GetBehaviorFlagForExpress behaviorOperation = new GetBehaviorFlagForExpress();
				behaviorOperation.DoAction(sPort, executor);
				result.IsReusable = behaviorOperation.setConf.IsReusable();
                // The packet is stored before its strings are filled. Because it is a reference
                // type, the fields set below still show up in the stored entry.
                _infoPackets.Add(result);

                if (_deviceType != DeviceType.LcmRecorders)
                {
                    var infoReadRes = result as RInfoPacketExtended;
                    // Trip records take their strings from the trip reader. Inspector and door
                    // number stay empty for these records.
                    if (GetTripInfoOperation.TripReader.IsTMUTripRecord(sPort) == true)
                    {
                        _logger.Info("Record type is Trip data");

                        ExprTripInfo info = GetTripInfoOperation.TripReader.GetTripStringInfo(sPort);
                        infoReadRes.PO = info.POname;
                        infoReadRes.Inspector = "";
                        infoReadRes.DoorNumber = "";
                        infoReadRes.Commodity  = info.Commodity;
                        infoReadRes.Vendor  = info.Vendor;
                        infoReadRes.Carrier = info.Carrier;                        
                    }
                    else
                    {

                        // Fixed addresses and lengths: PO at 64 (up to 40 characters), inspector
                        // at 42 and door number at 106 (up to 20 each).
                        infoReadRes.PO = GetString(sPort, 64, 40);
                        infoReadRes.Inspector = GetString(sPort, 42, 20);
                        infoReadRes.DoorNumber = GetString(sPort, 106, 20);

                        var handHeldType = new GetHandHeldTypeOperation();
                        handHeldType.DoAction(sPort, executor);

                        // Commodity, vendor and carrier are read only when the hand-held firmware
                        // date is on or after the date in this check.
                        if (handHeldType.FirmwareDate >= new DateTime(2010, 10, 5))
                        {

                            var state = new GetHardStateOperation();
                            state.DoAction(sPort, executor);

                            // Joins the two bytes as hex text and parses it back, giving high ×
                            // 256 + low. For example, 0x12 and 0x34 become "1234", which is 4660.
                            int lastAddress = int.Parse(
                                state.lastAddrH.ToString("X2")
                                + state.lastAddrL.ToString("X2"),
                                  System.Globalization.NumberStyles.HexNumber);

                            // The three strings sit in consecutive 32-byte blocks starting 511
                            // below the last address. For example, 4660 gives 4149, 4181 and 4213.
                            int firtstStrAddress = (lastAddress - 512 + 1);

 
                            infoReadRes.Commodity = GetString(sPort, (ushort)firtstStrAddress, 32);
                            infoReadRes.Vendor = GetString(sPort, (ushort)(firtstStrAddress + 32), 32);
                            infoReadRes.Carrier = GetString(sPort, (ushort)(firtstStrAddress + 64), 32);
                        }

                        // Reads the behaviour bytes at address 0 and replaces the reusable flag
                        // set earlier from the express behaviour query.
                        sPort.WritePacket(new ReadBytes(0, 250));
                        Packet inPacketT = new BehaviourPacket();
                        sPort.ReadPacket(ref inPacketT);
                        infoReadRes.IsReusable = (inPacketT as BehaviourPacket).IsReusable();
                        if (infoReadRes.IsReusable)
                        {
                            // Only reusable records get their two comment strings, read with the
                            // 100 ms pauses.
                            string[] str = GetInfoOperation.GetComments(sPort, executor, false);
                            infoReadRes.Comment1 = str[0];
                            infoReadRes.Comment2 = str[1];
                        }
                    }
                }
            }
            // Counted for every header read here, including Lcm record 0. It is not counted when a
            // NoStartDateException escapes before this line.
            _countDownloadedRecords++;

            return result;
        }

        /// <summary>
        /// Начать попытку считать информацию о рекодере
        /// </summary>
        private void StartReadRecordAttemp()
        {
            _countReadAttemps++;
        }

        /// <summary>
        /// Разрешить еще раз попытаться считать информаю о рекодере
        /// </summary>
        /// <returns></returns>
        private bool AllowReadRecordAgain()
        {
            // With a limit of 2, one failure allows a retry and a second failure on the same
            // record skips it.
            return _countReadAttemps < maxCountReadAttamps;
        }

        /// <summary>
        /// Попытка считать информации  о рекодере была успешной - сбросить счетчик попыток
        /// </summary>
        private void RecordReadAttempOk()
        {
            _countReadAttemps = 0;
        }

        public void StopOperation()
        {
            // Only stops the loop before the next record starts. DoAction then returns false
            // unless the stop came during the final record.
            _stopOperation = true;
        }
    }
}
