/*
 * Drives downloads from a handheld device over a serial port and retries failed transfers. Init
 * creates an Executor chosen by device type and sets OnEndHandler as its completion callback. That
 * callback records success in _lastOperationStatusOk and passes only successful results to the
 * caller's endHandler. DownloadInfoFromHH must run before DownloadDataFromHH, because the data
 * operation is built from the info operation's InfoPackets. Each download re-executes its
 * operation until the callback reports success, StopOperation sets the stop flag, or the attempt
 * limit is reached, rebuilding the executor after each failure.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using log4net;
using NewCustomerApplication.Tools.Settings;
using ElneRix;
using ElneRix.IProgressable;
using ElneRix.Operations;
using ElneRix.Operations.HH;

namespace NewCustomerApplication.Tools.HH
{
    public class HHControler
    {
       
        /// <summary>
        /// Replaced on every Init, including after each failed attempt.
        /// </summary>
        private Executor _device;
        public Executor.EndHandler endHandler;
        private PrintStatusDelegate _status;
       
        private DeviceType _deviceType;
        private bool _lastOperationStatusOk;
        private ILog _logger = LogManager.GetLogger(typeof(HHControler));

        private GetRecordersData _getRecordersDataOperation = null;
        private GetRecordersInfo _getRecordersInfoOperation = null;

        /// <summary>
        /// Set by StopOperation and checked after each Execute returns, so the retry loop ends
        /// without making further attempts.
        /// </summary>
        private bool _stopOperation;
        
        public HHControler(PrintStatusDelegate status, Executor.EndHandler endHandler, DeviceType deviceType)
        {
            _status = status;
            this.endHandler = endHandler;
           
            _deviceType = deviceType;
            Init(); 

        }
               
        public void DownloadDataFromHH(ArrayList indexes, IProgressable progress)
        {
            _logger.Info("Start DownloadDataFromHH operation...");
            _stopOperation = false;
            int xferAttemps = 0;
            
            // Precondition: DownloadInfoFromHH has already run, since this reads
            // _getRecordersInfoOperation.InfoPackets. Init then starts from a fresh executor.
            _getRecordersDataOperation = new GetRecordersData(_deviceType, indexes, _getRecordersInfoOperation.InfoPackets, progress, false);
            Init();
            bool operationResult;
            do
            {
                xferAttemps++;
                _logger.Info(String.Format("DownloadDataFromHH processing, attemp#{0}", xferAttemps));
                operationResult = _device.Execute(_getRecordersDataOperation);
                if (_stopOperation)
                    break;
                if (!_lastOperationStatusOk)
                    Init();
            } while (!_lastOperationStatusOk && xferAttemps <= 10);
            if (_lastOperationStatusOk)
                _logger.Info("End DownloadDataFromHH operation");
            else
                _logger.Error("DownloadDataFromHH operation failed");

            // operationResult holds the return value of the last Execute, which is separate from
            // the callback status. When it is false and the log level is already debug, the user
            // is offered the chance to send logs. Otherwise the debug level is applied, so a later
            // failure can offer the report.
            if (!operationResult)
            {
                if (Options.CurrentLogLevelIsDebug() && MessageBox.Show("During downloading data an unexpected error occurred, press Yes button to send report to help us to analyze this problem", "Download faled", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    LogFileCleanupTask.SendLogs();
                }
                else
                {
                    Options.ApplyDebugLogLevel();
                }
            }
        }

        public void StopOperation()
        {
            // Sets the loop flag first, then asks whichever operations exist to stop, then calls
            // WaitForPortClose on the current executor with 10000.
            _stopOperation = true;
            if (_getRecordersDataOperation != null)
            {
                _getRecordersDataOperation.StopOperation();
            }

            if (_getRecordersInfoOperation != null)
            {
                _getRecordersInfoOperation.StopOperation();
            }

            _device.WaitForPortClose(10000);
        }

        public void DownloadInfoFromHH(DeviceType deviceType, int recordersCount, IProgressable progress)
        {
            _logger.Info("Start DownloadInfoFromHH operation...");
            _stopOperation = false;
            // Built with the deviceType argument, while the executor from Init follows the type
            // given to the constructor.
            _getRecordersInfoOperation = new GetRecordersInfo(deviceType, recordersCount, progress);
            int xferAttempts = 0;
           
            bool operationResult = false;

            do
            {
                xferAttempts++;
                _logger.Info(String.Format("DownloadInfoFromHH processing, attemp#{0}", xferAttempts));
                operationResult = _device.Execute(_getRecordersInfoOperation);
                if (_stopOperation)
                    break;
                if (!_lastOperationStatusOk)
                    Init();
            } while (!_lastOperationStatusOk && xferAttempts <= 10);


            if (_lastOperationStatusOk)
            {
                _logger.Info("End DownloadInfoFromHH operation");
                // Download sessions are ended after a successful run too, not only at the start of
                // each Init.
                Executor.EndAllDownloadSessions();
            }
            else
                _logger.Error("DownloadInfoFromHH operation failed");

            if (!operationResult)
            {
                if (Options.CurrentLogLevelIsDebug() && MessageBox.Show("During downloading data an unexpected error occurred, press Yes button to send report to help us to analyze this problem", "Download faled", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    LogFileCleanupTask.SendLogs();
                }
                else
                {
                    Options.ApplyDebugLogLevel();
                }
            }
        }

        private void Init()
        {
            Executor.EndAllDownloadSessions();
            // Recorder and Sapphire both get a FastExecutor; every other type gets an
            // ExpressExecutor. The port name is "Com" plus the setting, so a setting of 3 gives
            // "Com3".
            if (_deviceType == DeviceType.Recorder)
            {
                _device = FastExecutor.GetExecutorInstance("Com" + Settings.Settings.ComPort, _status);
            }
            else if (_deviceType == DeviceType.Sapphire)
            {
                _device = FastExecutor.GetExecutorInstance("Com" + Settings.Settings.ComPort, _status);
            }
            else
            {
                _device = ExpressExecutor.GetExecutorInstance("Com" + Settings.Settings.ComPort, _status);
            }
            _device.withoutSleepTimouts = true;
            // Wires the completion callback to this instance; the retry loops depend on it to
            // learn each attempt's outcome.
            _device.EndExecutor = OnEndHandler;
        }

        private void OnEndHandler(bool isSuccess, Operation operation)
        {
            // Failures are only recorded here; the caller's endHandler is told about successful
            // operations alone.
            _lastOperationStatusOk = isSuccess;
            if (isSuccess)
            {
                endHandler.Invoke(isSuccess, operation);
            }
        }
    }
}
