using System;
using System.Threading;
using System.Windows.Forms;
using ElneRix;
using ElneRix.Operations;
using log4net;
using NewCustomerApplication.Messages;
using NewCustomerApplication.Tools.UniversalProgress;

namespace NewCustomerApplication.Tools.Common.WorkWithDevice
{
    /// <summary>
    /// Reads the connected recorder's type, reuse flag, beeper bit and three alarm ranges on a
    /// worker thread while a UniversalProgress form is shown. The results are set before the form
    /// is closed; isDataLoaded tells whether both reads succeeded.
    /// </summary>
    public class GetRecorderType : IRunnable
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetRecorderType));

        private bool _showStatus;

        public bool isDataLoaded = false;
        public bool reusable = false;
        public ElneRix.RecorderType.RecorderType recorderType;
        public bool isBeeperEnabled = false;
        public int lowTemp1;
        public int highTemp1;
        public int lowTemp2;
        public int highTemp2;
        public int lowTemp3;
        public int highTemp3;

        /// <summary>
        /// With showStatus the executor's status messages appear on the progress form.
        /// </summary>
        public GetRecorderType(bool showStatus)
        {
            _showStatus = showStatus;
        }

        public void StartAction(UniversalProgress.UniversalProgress progress)
        {
            Thread worker = new Thread(() => Read(progress));
            worker.IsBackground = true;
            worker.Start();
        }

        private void Read(UniversalProgress.UniversalProgress progress)
        {
            try
            {
                progress.SetMaximum(3);
                PrintStatusDelegate status = _showStatus ? new PrintStatusDelegate(progress.ShowStatus) : null;
                Executor executor = Executor.GetExecutorInstance("Com" + Settings.Settings.ComPort, status);
                executor.TrySetCheckSumXORNumber();

                GetTypeOfRecorderOperation typeOperation = new GetTypeOfRecorderOperation();
                if (!executor.Execute(typeOperation))
                    return;
                progress.AddValue(1);

                GetHardStateOperation hardStateOperation = new GetHardStateOperation();
                if (!executor.Execute(hardStateOperation))
                    return;
                progress.AddValue(1);

                recorderType = typeOperation.RecorderTypeExt;
                reusable = typeOperation.IsReusable;
                // Bit 0 of the hard byte is the beeper; the range bytes are signed (0xFE is -2).
                isBeeperEnabled = (hardStateOperation.hardByte & HARD_STATES.BEEPER) != 0;
                lowTemp1 = (sbyte)hardStateOperation.lowTemp1;
                highTemp1 = (sbyte)hardStateOperation.highTemp1;
                lowTemp2 = (sbyte)hardStateOperation.lowTemp2;
                highTemp2 = (sbyte)hardStateOperation.highTemp2;
                lowTemp3 = (sbyte)hardStateOperation.lowTemp3;
                highTemp3 = (sbyte)hardStateOperation.highTemp3;
                isDataLoaded = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Error reading the recorder type", ex);
            }
            finally
            {
                // The port is released before the next dialog opens its own session; the caller
                // stops silently when the reads failed, so the failure is told here.
                Executor.EndAllDownloadSessions();
                if (progress.IsHandleCreated)
                    progress.BeginInvoke(new MethodInvoker(delegate
                    {
                        if (!isDataLoaded)
                            AppMessages.ShowError(ElneRix.Tools.Language.Language.CANT_CONNECT_TO_THE_DEVICE);
                        progress.Hide();
                    }));
            }
        }
    }
}
