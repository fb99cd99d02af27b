/*
 * Downloads the selected records one by one from a handheld or LCM device, reporting progress and
 * status as it goes. Each record adds a GetInfoOperation or GetTripInfoOperation to
 * recordersDataOperations. DoAction can resume: it starts at _indexLastItemToProcess. On a
 * record's first failure it returns false, so the caller can call it again on the same instance to
 * retry that record. A record that fails twice is skipped. The run finishes only when the loop
 * reaches the last index, and then it can clear the handheld counters.
 */
using System;
using System.Linq;
using System.Collections;
using ElneRix.CustomComponents;
using ElneRix.Packets;
using CustomerClasses;
using ElneRix.IProgressable;
using log4net;

namespace ElneRix.Operations.HH
{
    public class GetRecordersData : Operation
    {
        private ILog _logger = LogManager.GetLogger(typeof(GetRecordersData));

        /// <summary>
        /// Attempts per record, counted across DoAction calls: the first failure triggers a retry,
        /// the second skips the record.
        /// </summary>
        private const int maxCountReadAttamps = 2;
        /// <summary>
        /// Zero-based record indexes; each is sent to the device as index + 1.
        /// </summary>
        private ArrayList _arrIndexesOfRecordsToProcess;
        /// <summary>
        /// Index of the record being processed. The next DoAction call resumes here, so a record
        /// being retried is read again.
        /// </summary>
        private int _indexLastItemToProcess;
        private int _countReadAttemps;
        /// <summary>
        /// Counts successful records across all DoAction calls, for the final status line.
        /// </summary>
        private int _countDownloadedRecords;
        private bool _isShouldBeCleared;
        ArrayList _recordersInfoPackets;
        bool _stopOperation = false;
        DeviceType _deviceType;
        /// <summary>
        /// Holds both GetInfoOperation and GetTripInfoOperation objects, so readers must check each
        /// item's type.
        /// </summary>
        public ArrayList recordersDataOperations = new ArrayList();

        public GetRecordersData(DeviceType deviceType,ArrayList indx, ArrayList recordersInfoPackets, IProgressable.IProgressable progress, bool isShouldBeCleared)
        {
            _deviceType = deviceType;
            _arrIndexesOfRecordsToProcess = indx;
            _recordersInfoPackets = recordersInfoPackets;
            _indexLastItemToProcess = 0;
            _countDownloadedRecords = 0;
            _progress = progress;

            _isShouldBeCleared = isShouldBeCleared;
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            ((IProgressable.IProgressable)this).SetMaximum(_arrIndexesOfRecordsToProcess.Count);

            _logger.Debug("Start getting records, count=" + (_arrIndexesOfRecordsToProcess.Count - _indexLastItemToProcess));            
            bool retryRecord = false;

            for (int arrIndex = _indexLastItemToProcess; arrIndex < _arrIndexesOfRecordsToProcess.Count; arrIndex++)
            {
                // A stop request takes effect before the next record; the current record finishes
                // first.
                if (_stopOperation) break;

                // The counter goes up before the index is saved. It is reset only after a record
                // succeeds or is skipped.
                StartReadRecordAttemp();
                _indexLastItemToProcess = arrIndex;

                int recordNumber = ((int)_arrIndexesOfRecordsToProcess[arrIndex]) + 1;
                _logger.Info(string.Format("Downloading record#{0} data...", recordNumber));

                try
                {
                    if (_deviceType == DeviceType.LcmRecorders)
                    {
                        _logger.Info(string.Format("Start load Lcm recorder data, record#{0}, port:{1}", recordNumber, sPort.PortName));

                        // An LCM device's first record is read through GetInfoOperation directly.
                        // Later records are read using the sample count and start address in their
                        // SimpleRInfoPacket.
                        if ((int)_arrIndexesOfRecordsToProcess[arrIndex] == 0)
                        {
                            GetInfoOperation recordData = GetRecorderSamples(sPort, executor);
                            recordData.tripIntermidiateInfo.typeofrecorder = (int) Device.RecorderType;
                            recordersDataOperations.Add(recordData);
                        }
                        else
                        {
                            // A packet that is not a SimpleRInfoPacket gives null here. The next
                            // line then throws, and the catch handles that as a failed attempt.
                            var curLcmRInfo = _recordersInfoPackets[(int) _arrIndexesOfRecordsToProcess[arrIndex]] as SimpleRInfoPacket;

                            var samples = GetInfoOperation.ReadSamples(sPort, curLcmRInfo.SamplesCount,
                                                                       curLcmRInfo.DataStartAddress, SetStatus);
                            GetInfoOperation op = new GetInfoOperation(status);

                            op.tripIntermidiateInfo = new TripIntermidiateInfo(curLcmRInfo)
                                {temperatures = samples};
                            recordersDataOperations.Add(op);
                        }
                    }
                    else
                    {
                        // False means the device did not confirm the record. DoAction then ends at
                        // once, without retry or skip, and leaves the attempt count raised.
                        bool getRecordResult = GetRecorderData(sPort, executor, recordNumber);
                        if (!getRecordResult)
                        {
                            return false;
                        }
                    }

                    _logger.Info(string.Format("Record#{0} data is loaded", recordNumber));
                    _countDownloadedRecords++;
                }
                catch (Exception ex)
                {
                    var errorText = string.Format("Cannot load data for record#{0}, attemp #{1}", recordNumber, _countReadAttemps);
                    if (status != null) status(errorText);
                    _logger.Error(errorText, ex);

                    // First failure: the count is 1, below 2, so the loop breaks and DoAction
                    // returns false with the index still on this record. On the next call the
                    // count reaches 2, so another failure skips the record.
                    if (AllowReadRecordAgain())
                    {
                        retryRecord = true;
                        break;
                    }
                    else
                    {
                        var skipRecordText = string.Format("Record#{0} is skipped", recordNumber);
                        if (status != null) status(skipRecordText);
                        _logger.Error(skipRecordText);
                    }
                }

                // Also reached after a skip, so progress advances for skipped records, but
                // _countDownloadedRecords does not.
                RecordReadAttempOk();
                ((IProgressable.IProgressable)this).AddValue(1);
            }

            // With an empty index list the loop never runs and the check below compares 0 with -1,
            // so DoAction returns false.
            _logger.Debug("Complete getting records");

            // Finishing, clearing the progress and optionally wiping the counters happen only when
            // the last index was read. A loop that stopped early or broke off for a retry returns
            // false with no clear.
            if (!retryRecord && _indexLastItemToProcess == (_arrIndexesOfRecordsToProcess.Count - 1))
            {
                ((IProgressable.IProgressable)this).Clear();

                var downloadedStatus = string.Format("Downloaded {0} records, total {1} records", _countDownloadedRecords,
                                                    _arrIndexesOfRecordsToProcess.Count);
                if (status != null) status(downloadedStatus);
                _logger.Info(downloadedStatus);

                if (_isShouldBeCleared)
                {
                    // Runs directly, not through the executor, and its result is ignored.
                    ClearHHCountersOperation clearHHcounters = new ClearHHCountersOperation();
                    SetStatus(Tools.Language.Language.CLEARING_HH_LOG);
                    clearHHcounters.DoAction(sPort, executor);
                }

                return true;
            }

            return false;
        }

        private GetInfoOperation GetRecorderSamples(QCSerial sPort, Executor executor)
        {
            GetInfoOperation infoOp = new GetInfoOperation(status);
            infoOp.DoAction(sPort, executor, true);
            return infoOp;
        }

        private bool GetRecorderData(QCSerial sPort, Executor executor, int recordNumber)
        {
            // Selects the record on the device; the reply must echo the same number.
            SetHHCurRecorder setCurRecorderHHadvCommand = new SetHHCurRecorder((byte)recordNumber);
            sPort.WritePacket(setCurRecorderHHadvCommand);

            Packet setHHRecorderResponsePacket = new RHHCurrentRecorder();

            // currentRecorder throws on an empty reply, and DoAction's catch treats that as a
            // failed attempt.
            sPort.ReadPacket(ref setHHRecorderResponsePacket);
            var response_currentRecorder = ((setHHRecorderResponsePacket as RHHCurrentRecorder).currentRecorder);

            if (response_currentRecorder != recordNumber)
            {
                SetStatus(Tools.Language.Language.ERROR_WHILE_SETTING_CURRENT_RECORDER);
                return false;
            }
            // A fresh device for the selected record, so no packet cached from the previous record is reused.
            executor.device = Device.CreateDevice(executor.status, executor);

            // Non-trip records are read as sample data; trip records go through
            // GetTripInfoOperation.
            if (!GetTripInfoOperation.TripReader.IsTMUTripRecord(sPort))
            {
                _logger.Info(string.Format("Start load recorder data, record#{0}, port:{1}", recordNumber, sPort.PortName));

                GetInfoOperation infoOp = GetRecorderSamples(sPort, executor);
                // Recorded on the device, where GetIsReusable below looks for it.
                executor.device.AddOperation(infoOp);

                recordersDataOperations.Add(infoOp);
                _logger.Info(string.Format("Recorder data have loaded"));

                bool isReusable = false;

                // Express devices read the flag with GetBehaviorFlagForExpress; other devices ask
                // Device.DeviceInstance.
                if (_deviceType == DeviceType.Express)
                {
                    GetBehaviorFlagForExpress getBehaviorOp = new GetBehaviorFlagForExpress();
                    getBehaviorOp.DoAction(sPort, executor);
                    isReusable = getBehaviorOp.setConf.IsReusable();
                }
                else
                {
                    isReusable = Device.DeviceInstance.GetIsReusable();
                }

                infoOp.tripIntermidiateInfo.packet.IsReusable = isReusable;

                // Only reusable records get the two data logger comment strings, indexes 0 and 1.
                // A failure on either leaves that string empty without failing the record.
                if (infoOp.tripIntermidiateInfo.packet.IsReusable)
                {
                    GetDataLoggerStringOperation op2 = new GetDataLoggerStringOperation(0, status);
                    try
                    {
                        op2.DoAction(sPort, executor, true);
                        infoOp.tripIntermidiateInfo.DlCommentStr1 = op2.commentstr;
                    }
                    catch (Exception ex)
                    {
                        if (_logger.IsErrorEnabled) _logger.Error("Error DoAction", ex);
                        infoOp.tripIntermidiateInfo.DlCommentStr1 = "";
                    }
                    
                    GetDataLoggerStringOperation op3 = new GetDataLoggerStringOperation(1, status);

                    try
                    {
                        op3.DoAction(sPort, executor, true);
                        infoOp.tripIntermidiateInfo.DlCommentStr2 = op3.commentstr;
                    }
                    catch (Exception ex)
                    {
                        if (_logger.IsErrorEnabled) _logger.Error("Error DoAction", ex);
                        infoOp.tripIntermidiateInfo.DlCommentStr2 = "";
                    }


                }
            }
            else
            {
                _logger.Info(string.Format("Start load trip data, record#{0}, port:{1}", recordNumber, sPort.PortName));

                // The trip operation's return value is not checked.
                GetTripInfoOperation op = new GetTripInfoOperation(status);
                op.DoAction(sPort, executor);
                recordersDataOperations.Add(op);

                _logger.Info(string.Format("Trip data have loaded"));
            }
            
            return true;
        }

        /// <summary>
        /// Stop download records DoAction operation 
        /// </summary>
        public void StopOperation()
        {
            // Nothing resets the flag, so after a stop this instance processes no more records.
            _stopOperation = true;
        }

        private void StartReadRecordAttemp()
        {
            _countReadAttemps++;
        }

        private bool AllowReadRecordAgain()
        {
            return _countReadAttemps < maxCountReadAttamps;
        }

        private void RecordReadAttempOk()
        {
            _countReadAttemps = 0;
        }
    }
}
