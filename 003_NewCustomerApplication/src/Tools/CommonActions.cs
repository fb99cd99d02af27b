/*
 * Runs the application's user-level actions: reading and setting up a recorder, printer or data
 * logger over the configured COM port; opening, saving and mailing trip files; building and
 * showing reports and charts; and checking for updates and uploading to the online service. Device
 * actions get an ElneRix.Executor for "Com" plus Settings.ComPort and run one or more operations
 * on it. They hide the status message after each call and usually end all download sessions when
 * done, so the port is released before the next action. File actions read TripInfo objects through
 * PELVAVIOFile, write send copies through DataFiles and pass paths to Mailer. The static members
 * handle version checks and the online upload and need no instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.Common;
using System.Collections;
using CustomerClasses;
using NewCustomerApplication.Tools.Common;
using ElneRix.Operations;
using NewCustomerApplication.Tools.Language;
using log4net;
using CustomerClasses.Domain;
using NewCustomerApplication.Tools.Common.WorkWithDevice;
using NewCustomerApplication.Controls;
using System.Diagnostics;
using NewCustomerApplication.Messages;
using NewCustomerApplication.Tools.UniversalProgress;
using CustomerClasses.PELVAVIOFile;
using NewCustomerApplication.PDFs;
using NewCustomerApplication.PELVAVIOFiles;
using NewCustomerApplication.Tools.DumpSaver;
using NewCustomerApplication.Tools.FileAssociation;
using NewCustomerApplication.Tools.Settings;
using ICSharpCode.SharpZipLib.Zip;
using CustomerClasses.ZipCompress;
using NewCustomerApplication.RecorderUploaderService;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Net;
using System.Configuration;

namespace NewCustomerApplication.Tools
{
    /// <summary>
    /// Instance methods keep no state between calls except clearDL and isOverlayExistingData. A
    /// fresh instance can therefore be made wherever an action is needed, as OpenDataFromFile does
    /// for its password prompt.
    /// </summary>
    public class CommonActions
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(CommonActions));
        /// <summary>
        /// Written only by DownloadRecorderData from DownloadBaseForm.DownloadData's out parameter,
        /// and false until the first download.
        /// </summary>
        public bool clearDL = false;
        /// <summary>
        /// Like clearDL, written only by DownloadRecorderData, holding the second flag returned by
        /// DownloadBaseForm.DownloadData on the last download.
        /// </summary>
        public bool isOverlayExistingData = false;
        /// <summary>
        /// Returns true only when the user closes the search form with OK. The using block disposes
        /// the form either way.
        /// </summary>
        public bool FindDevice()
        {
            using (FindDeviceForm findDeviceForm = new FindDeviceForm())
            {
                return (findDeviceForm.ShowDialog() == DialogResult.OK);
            }
        }
        public const int olByValue = 1;
        public void SetRanges()
        {
            // The recorder is read inside a modal progress dialog first, so the range dialog below
            // opens with the device's current beeper state and its three low/high pairs.
            GetRecorderType getRecorderType = new GetRecorderType(true);
            UniversalProgress.UniversalProgress progress = new UniversalProgress.UniversalProgress(getRecorderType);
            progress.ShowDialog();

            // Nothing further is shown when the read did not load data.
            if (!getRecorderType.isDataLoaded)
                return;
            // A reusable recorder is not set up here. The user is pointed to a different menu and
            // the range dialog is not opened.
            if (getRecorderType.reusable)
            {
                AppMessages.ShowExclamation("Boomerang detected, please use Setup Boomerang menu");
                return;
            }
            SetDeviceRanges setDeviceRanges = new SetDeviceRanges(getRecorderType.recorderType, getRecorderType.isBeeperEnabled, getRecorderType.lowTemp1, getRecorderType.highTemp1, getRecorderType.lowTemp2, getRecorderType.highTemp2, getRecorderType.lowTemp3, getRecorderType.highTemp3, false);
            setDeviceRanges.ShowDialog();
        }
        public void AssociateExtension()
        {
            // Registers the pelvavio extension so that opening such a file runs this application
            // with the file path as its only argument (%1).
            FileAssociation.FileAssociation fileAssociation = new FileAssociation.FileAssociation();
            fileAssociation.Extension = "pelvavio";
            fileAssociation.ContentType = "application/tntprogram";
            fileAssociation.FullName = "PELVAVIO Files.";
            fileAssociation.ProperName = "PELVAVIO File";
            fileAssociation.AddCommand("open", ApplicationFiles.GetApplicationName() + " %1");
            fileAssociation.Create();
        }
        public void DumpEEProm()
        {
            // The modal progress dialog performs the read. After it closes, both tripInfo and
            // eepromOperation must be set, otherwise nothing is saved or sent.
            ProgressDialog progressDialog = new ProgressDialog();
            progressDialog.ShowDialog();

            if (progressDialog.tripInfo == null || progressDialog.eepromOperation == null)
                return;

            DumpSaver.DumpSaver dumpSaver = new DumpSaver.DumpSaver(progressDialog.tripInfo, progressDialog.eepromOperation, ApplicationFiles.GetEEpromTMPFileName());

            // The dump is compressed with the password from settings into the same temporary file
            // name given to DumpSaver, and that file is then mailed.
            ZipCompressor compressor = new ZipCompressor(Settings.Settings.EEPromPassword);
            compressor.Compress(dumpSaver.Save(), ApplicationFiles.GetEEpromTMPFileName());
            SendFile(ApplicationFiles.GetEEpromTMPFileName(), "EEProm dump");
        }
        /// <summary>True once the report is created and opened.</summary>
        public bool ShowReport(IReport report)
        {
            // Creation and opening are caught separately. A creation error shows an I/O error,
            // while a failure to start a viewer offers the reader-download prompt instead.
            try
            {
                report.Create();
            }
            catch (Exception ex)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error show report", ex);
                MainForm.ShowIOError(ex);
                return false;
            }
            try
            {
                // Process.Start on the report file name opens it with the program associated with
                // its extension. When none is associated it throws and the catch below runs.
                System.Diagnostics.Process.Start(report.GetReportFileName());
                return true;
            }
            catch (Exception ex)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Can't find pdf reader", ex);
                AcrobatReaderExpected acrobatReaderExpected = new AcrobatReaderExpected();
                // Only OK from the prompt opens the reader download page in the default browser.
                // Either way the method returns false.
                if (acrobatReaderExpected.ShowDialog() == DialogResult.OK)
                {
                    System.Diagnostics.Process.Start("http://www.adobe.com");
                }
            }
            return false;
        }

        /// <summary>
        /// End handler for SetPrinterTime, reporting success or failure with localized texts.
        /// </summary>
        void OnPrinterEnd(bool isSuccess, Operation operation)
        {
            if (isSuccess)
            {
                AppMessages.ShowExclamation(Language.Language.THE_PRINTER_IS_INITIALED_SUCCESSFULLY);
            }
            else
            {
                AppMessages.ShowError(Language.Language.PRINTER_WAS_NOT_INITIATED);
            }
        }
        public void SetPrinterTime()
        {
            // Status messages from the executor go to AppMessages.ShowMessage until HideMessage
            // below clears them.
            ElneRix.Executor executor = ElneRix.Executor.GetExecutorInstance("Com" + Settings.Settings.ComPort, new ElneRix.PrintStatusDelegate(AppMessages.ShowMessage));
           
            int hours;
            int minutes;

           // Both parts come from the local UTC offset at this moment, so daylight saving is
           // included. TimeSpan parts share the offset's sign, so an offset of -03:30 gives hours
           // -3 and minutes -30 before NumbersConverter packs them into one byte.
           TimeSpan ts =  System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            hours = ts.Hours;
            minutes = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Minutes;

            // The end handler is set before Execute so the result of the time-zone operation is
            // reported through OnPrinterEnd.
            executor.EndExecutor = new ElneRix.Executor.EndHandler(OnPrinterEnd);
            executor.Execute(new SetPrinterTimeZone(NumbersConverter.TimeZoneToByte(hours, minutes)));
            AppMessages.HideMessage();
            // Ends the download session so the port is free for the next device action.
            ElneRix.Executor.EndAllDownloadSessions();
        }
        string GetFileNameWithForm()
        {
            // Single selection is forced, so only the first entry of selectedFileNames is read. A
            // cancelled dialog returns an empty string, which SendDataFile treats as nothing to
            // send.
            SelectRecord selectRecord = new SelectRecord(false);
            selectRecord.multiSelect = false;
            selectRecord.ShowDialog();
            if (selectRecord.DialogResult == DialogResult.OK)
            {
                return selectRecord.selectedFileNames[0];
            }
            return "";
        }
        public void SendReport(IReport report)
        {
            // Creation and mailing share one try, so an error in either is logged and shown as an
            // I/O error.
            try
            {
                report.Create();
                SendFile(report.GetReportFileName(), "Report");
            }
            catch (Exception ex)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error Send report", ex);
                MainForm.ShowIOError(ex);
                return;
            }
        }
        /// <summary>
        /// Returns the entered password, or an empty string when the dialog is cancelled. Callers
        /// pass the result on unchanged.
        /// </summary>
        public string GetPassword()
        {
            PasswordDialog passwordDialog = new PasswordDialog();
            if (passwordDialog.ShowDialog() == DialogResult.OK)
            {
                return passwordDialog.password;
            }
            return "";
        }
        /// <summary>
        /// Same contract as GetPassword, but with the dialog used for opening protected files,
        /// which OpenDataFromFile relies on.
        /// </summary>
        public string GetPasswordOpen()
        {
            FileOpenPassword openFilePassword = new FileOpenPassword();
            if (openFilePassword.ShowDialog() == DialogResult.OK)
            {
                return openFilePassword.password;
            }

            return "";
        }
        public void SendDataFile()
        {
            string fileName = GetFileNameWithForm();
            // A cancelled selection, or a name made only of spaces, ends the action before the
            // password prompt.
            if (fileName.Trim().Length <= 0)
                return;
            CommonSendDataFile(fileName);
        }

        public void SendDataFile(string fileName)
        {
            CommonSendDataFile(fileName);
        }
        /// <summary>
        /// The password is asked first. The file is then read from the data folder, a send copy is
        /// written with that password, and that copy is mailed.
        /// </summary>
        private void CommonSendDataFile(string fileName)
        {
            string password = GetPassword();
            // Only the file name part is kept, so any folder in the argument is ignored and the
            // file is always looked up in the data folder.
            string fullFileName = Path.Combine(ApplicationFiles.GetDataFolder(), Path.GetFileName(fileName));
            PELVAVIOFile pelvavioFile = new PELVAVIOFile(fullFileName, new TripInfo());
            TripInfo tripInfo = pelvavioFile.ReadObjectFromFile() as TripInfo;

            // Reading and saving sit outside the try below, so their exceptions reach the caller.
            // Only the mailing step is caught.
            NewCustomerApplication.PELVAVIOFiles.DataFiles.SaveTripInfoToFileForSend(Path.GetFileName(fileName), tripInfo, password);
            try
            {
                // The mailed path is the temporary send folder plus the same file name that was
                // passed to SaveTripInfoToFileForSend.
                fullFileName = Path.Combine(ApplicationFiles.GetTemporySendFileFolder(), Path.GetFileName(fileName));
                SendFile(fullFileName, "Coldtrack Software File");
            }
            catch (Exception ex)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error send data", ex);
                AppMessages.ShowError(ex.Message);
            }
        }
        /// <summary>
        /// Unlike CommonSendDataFile, the trip is already in memory. A "cdo" file name is generated
        /// from it, and the name returned by SaveTripInfoToFileForSend is the one mailed.
        /// </summary>
        public void SendTripInfo(TripInfo TI)
        {
            string password = GetPassword();
            string fileName = PELVAVIOFile.GetFileName(TI, "cdo");
            string resultFileName = NewCustomerApplication.PELVAVIOFiles.DataFiles.SaveTripInfoToFileForSend(fileName, TI, password);
            try
            {
                string fullFileName = Path.Combine(ApplicationFiles.GetTemporySendFileFolder(), Path.GetFileName(resultFileName));
                SendFile(fullFileName, "Coldtrack Software File");
            }
            catch (Exception ex)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error send trip info", ex);
                AppMessages.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// End handler for the clear operation started in ClearHHLog.
        /// </summary>
        void OnHHClearLogEnd(bool isSuccess, Operation operation)
        {
            if (isSuccess)
            {
                AppMessages.ShowExclamation(Language.Language.THE_LOG_IS_CLEARED_SUCCESSFULLY);
            }
            else
            {
                AppMessages.ShowError(Language.Language.THE_LOG_WAS_NOT_CLEARED);
            }
        }
        public void ClearHHLog()
        {
            // The device type is read first so the clear command is only sent to a HandHeld
            // device.
            GetDeviceTypeOperation deviceTypeOperation = new GetDeviceTypeOperation();

            ElneRix.Executor executor = ElneRix.Executor.GetExecutorInstance("Com" + Settings.Settings.ComPort, new ElneRix.PrintStatusDelegate(AppMessages.ShowMessage));
            // The checksum setup is tried before the first operation on this executor.
            executor.TrySetCheckSumXORNumber();
            executor.Execute(deviceTypeOperation);

            // Any other device type shows WRONG_DEVICE, hides the status message and leaves
            // without sending the clear.
            if (deviceTypeOperation.deviceType != ElneRix.DeviceType.HandHeld)
            {
                AppMessages.ShowError(Language.Language.WRONG_DEVICE);
                AppMessages.HideMessage();
                return;
            }

            // A second executor for the same port carries the end handler, so the success or
            // failure of the clear is reported through OnHHClearLogEnd.
            ElneRix.Executor executor2 = ElneRix.Executor.GetExecutorInstance("Com" + Settings.Settings.ComPort, new ElneRix.PrintStatusDelegate(AppMessages.ShowMessage));
            executor2.EndExecutor = new ElneRix.Executor.EndHandler(OnHHClearLogEnd);
            executor2.Execute(new ClearHHLogOperation());
            AppMessages.HideMessage();
            ElneRix.Executor.EndAllDownloadSessions();           
        }
        
        /// <summary>
        /// Reads a trip file, first without a password. A ZipException is taken as a protected
        /// file, so the user is asked for a password and the read is tried once more.
        /// </summary>
        public TripInfo OpenDataFromFile(string fileName)
        {
            PELVAVIOFile pelvavioFile;
            try
            {
                pelvavioFile = new PELVAVIOFile(fileName, new TripInfo());
                // The result is also null when the file holds an object that is not a TripInfo.
                return pelvavioFile.ReadObjectFromFile() as TripInfo;

            }
            catch (ZipException ex)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error reading file", ex);

                // The prompt comes from a new instance. GetPasswordOpen uses no instance state, so
                // this behaves the same as calling it on this one.
                CommonActions commonActions = new CommonActions();
                string password = commonActions.GetPasswordOpen();
                try
                {
                    pelvavioFile = new PELVAVIOFile(fileName, new TripInfo(), password);
                    return pelvavioFile.ReadObjectFromFile() as TripInfo;
                }
                catch (Exception ex2)
                {
                    if (_logger.IsErrorEnabled)
                        _logger.Error(Language.Language.CANT_LOAD_DATA, ex2);
                    // A second failure of any kind is shown as CANT_LOAD_DATA, and the method
                    // falls through to return null.
                    AppMessages.ShowError(Language.Language.CANT_LOAD_DATA);
                }

            }
            catch (Exception ex)
            {
                // Any error other than a ZipException shows its own message and returns null
                // without a password prompt.
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error", ex);

                AppMessages.ShowError(ex.Message);
                return null;
            }

            return null;

        }

        void SendFile(string fullFileName, string subject)
        {
            // Hands the full path to a new Mailer and starts it.
            Mailer mailer = new Mailer();
            mailer.filename = fullFileName;
            mailer.Start();
        }
        /// <summary>
        /// Saves a trip under a "cdo" name generated from it, with an empty password, then updates
        /// its entry in the list file. The generated name is returned so the caller can refer to
        /// the saved file.
        /// </summary>
        public string SaveAndUpdateList(TripInfo tripInfo)
        {
            string fileName = PELVAVIOFile.GetFileName(tripInfo, "cdo");
            NewCustomerApplication.PELVAVIOFiles.DataFiles.SaveTripInfoToFile(fileName, tripInfo, "");
            NewCustomerApplication.PELVAVIOFiles.DataFiles.ChangeInListFile(fileName, tripInfo);
            return fileName;
        }

        /// <summary>
        /// The default form shows the executor's status messages while checking.
        /// </summary>
        public bool IsDataLoggerConnected()
        { return IsDataLoggerConnected(true); }

        /// <summary>
        /// With usedelegate false the executor gets no status delegate, so the check runs without
        /// status messages. The result is true only when the recorder type read back equals 6.
        /// </summary>
        public bool IsDataLoggerConnected(bool usedelegate)
        {
            ElneRix.Executor executor;
            if (usedelegate)
                executor = ElneRix.Executor.GetExecutorInstance("Com" + Settings.Settings.ComPort, new ElneRix.PrintStatusDelegate(AppMessages.ShowMessage));
            else executor = ElneRix.Executor.GetExecutorInstance("Com" + Settings.Settings.ComPort, null);

            executor.TrySetCheckSumXORNumber();

            GetTypeOfRecorderOperation getRecorderOperation = new GetTypeOfRecorderOperation();
            executor.Execute(getRecorderOperation);
            AppMessages.HideMessage();

            if (getRecorderOperation.recorderType == 6)
                return true;
            return false;
        }

        /// <summary>
        /// Reads the logger's current setup into SetupDataLoggerDlg and, on OK, writes the edited
        /// values back through SetDataLoggerOld.
        /// </summary>
        public void SetupDataLogger()
        {
            // Open sessions are ended before the warning so no earlier session holds the port.
            // Cancel leaves the device untouched.
            ElneRix.Executor.EndAllDownloadSessions();
            if (DialogResult.OK != MessageBox.Show("Setting up Z90 Chartlogger overwrites ALL DATA in its memory. Press \"OK\" to continue, or press \"Cancel\" to preserve the data.", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)) return;

            GetInfoWOSamplesOperation getInfo = new GetInfoWOSamplesOperation(Console.WriteLine);
            ElneRix.Executor executor = ElneRix.Executor.GetExecutorInstance("Com" + Settings.Settings.ComPort, new ElneRix.PrintStatusDelegate(AppMessages.ShowMessage));
            executor.Execute(getInfo);
            AppMessages.HideMessage();
            SetupDataLoggerDlg setupDataLoggerDlg = new SetupDataLoggerDlg();
            // When the info read returned nothing, an instance built from an empty packet is used
            // so the fields below can still be read.
            if (getInfo.tripIntermidiateInfo == null)
                getInfo.tripIntermidiateInfo = new TripIntermidiateInfo(new SimpleRInfoPacket());

            setupDataLoggerDlg.txtSerialNumber.Text = getInfo.tripIntermidiateInfo.SerialNumber;
            // Tign is cast to byte, so only its low eight bits reach the dialog.
            setupDataLoggerDlg.SetCoolDownTime((byte)getInfo.tripIntermidiateInfo.Tign);
            GetHardStateOperation getHardStateOperation = new GetHardStateOperation();
            executor.Execute(getHardStateOperation);
            AppMessages.HideMessage();

            // The range bounds arrive as raw bytes and are shown as signed values through
            // ByteToInt, so a stored 0xF6 appears as -10.
            setupDataLoggerDlg.txtDLFirstTo.Text = (ByteToInt(getHardStateOperation.highTemp1)).ToString();
            setupDataLoggerDlg.Locate(setupDataLoggerDlg.txtDLFirstTo);

            setupDataLoggerDlg.txtDLFirstFrom.Text = (ByteToInt(getHardStateOperation.lowTemp1)).ToString();
            setupDataLoggerDlg.Locate(setupDataLoggerDlg.txtDLFirstFrom);

            setupDataLoggerDlg.SetDataLoggerMinutes(getInfo.tripIntermidiateInfo.TripM);

            // Each pair of radio buttons mirrors one bit of hardByte, and the second button is
            // always the opposite of the first. The bit tested with 64 below is the one
            // SetDataLoggerOld sets from rbTvsTEnable.
            setupDataLoggerDlg.rbDLBeeperEnabled.Checked = ((getHardStateOperation.hardByte & ElneRix.HARD_STATES.BEEPER) != 0);
            setupDataLoggerDlg.rbDLBeeperDisable.Checked = !setupDataLoggerDlg.rbDLBeeperEnabled.Checked;
            //RF Settings
            setupDataLoggerDlg.rbTvsTDisable.Checked = ((getHardStateOperation.hardByte & 64) == 0);
            setupDataLoggerDlg.rbTvsTEnable.Checked = !setupDataLoggerDlg.rbTvsTDisable.Checked;

            //DataLogger settings
            setupDataLoggerDlg.rbAlarmEnabled.Checked = ((getHardStateOperation.hardByte & ElneRix.HARD_STATES.ENABLE_ALARM) != 0);
            setupDataLoggerDlg.rbAlarmDisabled.Checked = !setupDataLoggerDlg.rbAlarmEnabled.Checked;

            GetDataLoggerStringOperation getDataLoggerStringOperation = new GetDataLoggerStringOperation(0);
            executor.Execute(getDataLoggerStringOperation);
            AppMessages.HideMessage();

            // A single space from the device is taken as an empty slot, so the text box keeps its
            // current text. Slots 0 and 1 fill the first and second text boxes.
            if (getDataLoggerStringOperation.commentstr != " ")
                setupDataLoggerDlg.tbFirstString.Text = getDataLoggerStringOperation.commentstr;

            GetDataLoggerStringOperation getDataLoggerStringOperation2 = new GetDataLoggerStringOperation(1);
            executor.Execute(getDataLoggerStringOperation2);
            AppMessages.HideMessage();
            if (getDataLoggerStringOperation2.commentstr != " ")
                setupDataLoggerDlg.tbSecondString.Text = getDataLoggerStringOperation2.commentstr;

            GetNewAlarmParametersOperation getNewAlarmParametersOperation = new GetNewAlarmParametersOperation();
            executor.Execute(getNewAlarmParametersOperation);
            AppMessages.HideMessage();
            // Each value is rebuilt from a high and a low byte. For example, hval 1 and lval 44
            // give 1 * 256 + 44 = 300 samples.
            int hconf = getNewAlarmParametersOperation.hconf * 256 + getNewAlarmParametersOperation.lconf;
            int hval = getNewAlarmParametersOperation.hval * 256 + getNewAlarmParametersOperation.lval;
            setupDataLoggerDlg.DLsamplescount = hval;
            // Bits 8 and 16 of the combined configuration are the top and bottom range flags,
            // which SetDataLoggerOld writes back as 1 << 3 and 1 << 4.
            setupDataLoggerDlg.DLusetoprange = (hconf & 8) == 8;
            setupDataLoggerDlg.DLusebottomrange = (hconf & 16) == 16;
            // The advanced alarm box starts unchecked only when both ranges are used with a sample
            // count of 2. Every other combination starts it checked.
            setupDataLoggerDlg.cbDLUseAdvancedAlarm.Checked = ((setupDataLoggerDlg.DLusetoprange && setupDataLoggerDlg.DLusebottomrange && setupDataLoggerDlg.DLsamplescount == 2)) ? false : true;
            // Sessions are ended before the dialog, which stays open while the user edits. A fresh
            // executor is obtained for the write only after OK.
            ElneRix.Executor.EndAllDownloadSessions();
            if (setupDataLoggerDlg.ShowDialog() == DialogResult.OK)
            {
                executor = ElneRix.Executor.GetExecutorInstance("Com" + Settings.Settings.ComPort, new ElneRix.PrintStatusDelegate(AppMessages.ShowMessage));
                SetDataLoggerOld(executor, setupDataLoggerDlg.txtDLFirstFrom, setupDataLoggerDlg.txtDLFirstTo,
                    setupDataLoggerDlg.rbTvsTEnable.Checked, setupDataLoggerDlg.rbDLBeeperEnabled.Checked, setupDataLoggerDlg.rbAlarmEnabled.Checked,
                    setupDataLoggerDlg.txtDLFirstFrom.Text, setupDataLoggerDlg.txtDLFirstTo.Text, setupDataLoggerDlg.GetDataLoggerMinutes(),
                    setupDataLoggerDlg.txtSerialNumber.Text, setupDataLoggerDlg.GetCoolDownTime(),
                    setupDataLoggerDlg.cbDLUseAdvancedAlarm.Checked, setupDataLoggerDlg.DLusetoprange, setupDataLoggerDlg.DLusebottomrange, setupDataLoggerDlg.DLsamplescount,
                    setupDataLoggerDlg.tbFirstString.Text, setupDataLoggerDlg.tbSecondString.Text);
            }
        }
        /// <summary>
        /// Writes the setup in a fixed order, running each operation and hiding its status before
        /// the next: calibration, main data, the optional advanced alarm, then the two name
        /// strings. All download sessions are ended last.
        /// </summary>
        private void SetDataLoggerOld(ElneRix.Executor device, TextBox txtDLFirstFrom, TextBox txtDLFirstTo, bool rbTvsTEnable, bool rbDLBeeperEnabled, bool rbAlarmEnabled, string DLFirstFrom, string DLFirstTo, byte dataLoggerMinutes, string serialNumber, byte coolDownTime, bool DLUseAdvancedAlarm, bool DLusetoprange, bool DLusebottomrange, int DLsamplescount, string firstString, string secondString)
        {
            // From must be strictly below To, otherwise nothing is written to the device.
            if (!CompareRanges(txtDLFirstFrom, txtDLFirstTo))
            {
                AppMessages.ShowError("Ranges is invalid.");
                return;
            }

            byte hardState;
            // The base value 0x06 is always set, and the three options add their bits on top, with
            // bit 64 for rbTvsTEnable.
            hardState = (byte)(0x06);
            if (rbTvsTEnable)
                hardState |= 64;
            if (rbDLBeeperEnabled)
                hardState |= ElneRix.HARD_STATES.BEEPER;
            if (rbAlarmEnabled)
                hardState |= ElneRix.HARD_STATES.ENABLE_ALARM;

            // Calibration data is read from calibratedl.txt in the application's startup folder.
            SetCalibrateDataOperation setCalibrate = new SetCalibrateDataOperation(Application.StartupPath + "\\calibratedl.txt");
            device.Execute(setCalibrate);
            AppMessages.HideMessage();

            int temperature1, temperature2;
            // CompareRanges accepted both strings as longs. A value that fits a long but not an
            // int passes that check and then throws OverflowException here, after the calibration
            // has been sent.
            temperature1 = int.Parse(DLFirstFrom);
            temperature2 = int.Parse(DLFirstTo);

            DefaultSetDataOperation defaultSetDataOperation = new DefaultSetDataOperation();
            // The same From/To pair is written for all three temperature range pairs.
            defaultSetDataOperation.SetData((byte)7, (byte)(0), dataLoggerMinutes, serialNumber,temperature1, temperature2, temperature1, temperature2, temperature1, temperature2, hardState, coolDownTime);
             device.Execute(defaultSetDataOperation);
            AppMessages.HideMessage();

            if (DLUseAdvancedAlarm)
            {

                // lconf stays 0 and only hconf carries the range flags. The count is split into
                // bytes, so 300 becomes high byte 1 and low byte 44, and a count above 65535 loses
                // its upper bits.
                byte samplescountl, samplescounth, lconf, hconf;
                lconf = 0;
                hconf = 0;

                if (DLusetoprange)
                    hconf |= (1 << 3);
                if (DLusebottomrange)
                    hconf |= (1 << 4);

                int samplescount = DLsamplescount;
                samplescountl = (byte)samplescount;
                samplescount >>= 8;
                samplescounth = (byte)samplescount;

                SetNewAlarmParametersOperation setNewAlarmParameters = new SetNewAlarmParametersOperation(samplescounth, samplescountl, lconf, hconf);
                device.Execute(setNewAlarmParameters);
                AppMessages.HideMessage();
            }

            // The name strings go to slots 0 and 1, the same slots SetupDataLogger reads.
            SetDLNameOperation setDLNameOperation = new SetDLNameOperation(firstString, 0);
            device.Execute(setDLNameOperation);
            AppMessages.HideMessage();

            SetDLNameOperation setDLNameOperation2 = new SetDLNameOperation(secondString, 1);
            device.Execute(setDLNameOperation2);
            ElneRix.Executor.EndAllDownloadSessions();
            AppMessages.HideMessage();
        }
        /// <summary>
        /// Returns true only when both texts parse as long and the first is strictly smaller. "5"
        /// and "10" give true, while "10" and "10", "abc" and "10", or an empty text give false.
        /// </summary>
        bool CompareRanges(System.Windows.Forms.TextBox textbox1, System.Windows.Forms.TextBox textbox2)
        {
            long range1 = 0;
            long range2 = 0;
            try
            {
                range1 = long.Parse(textbox1.Text);
            }
            catch
            {
                return false;
            }
            try
            {
                range2 = long.Parse(textbox2.Text);
            }
            catch
            {
                return false;
            }

            if (range1 >= range2)
                return false;
            return true;
        }
        /// <summary>
        /// Validates the input, builds the whole setup as a list and runs it in one Execute call
        /// whose end is reported to OnEnd. Unlike SetDataLoggerOld, it takes the port name directly
        /// and adds no alarm bit to hardState.
        /// </summary>
        private void SetDataLogger(string comPort, string serialNumber, TextBox txtDLFirstFrom, TextBox txtDLFirstTo, byte dataLoggerMinutes, byte coolDownTime, bool DLTvsTEnable, bool DLBeeperEnabled, bool DLUseAdvancedAlarm, bool DLusetoprange, bool DLusebottomrange, int DLsamplescount, String firstString, String secondString)
        {
            ElneRix.Executor device = ElneRix.Executor.GetExecutorInstance(comPort, new ElneRix.PrintStatusDelegate(AppMessages.ShowMessage));
            device.TrySetCheckSumXORNumber();


            // The serial number must parse as a long and be zero or more. Otherwise an error box
            // is shown and nothing is sent.
            try
            {
                long.Parse(serialNumber);
            }

            catch
            {
                MessageBox.Show("Serial number is not valid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (long.Parse(serialNumber) < 0)
            {
                MessageBox.Show("Serial number is not valid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!CompareRanges(txtDLFirstFrom, txtDLFirstTo))
            {
                AppMessages.ShowError("Ranges is invalid.");
                return;
            }

            ArrayList operations = new ArrayList();

            byte hardState = (byte)0x06;
            hardState = DLTvsTEnable ? (byte)(hardState | 0x40) : hardState;
            hardState = DLBeeperEnabled ? (byte)(hardState | ElneRix.HARD_STATES.BEEPER) : hardState;

            // The list order is the execution order: calibration, main data, the optional advanced
            // alarm, then both names.
            operations.Add(new SetCalibrateDataOperation(Application.StartupPath + "\\calibratedl.txt"));

            int temperature1, temperature2;
            temperature1 = int.Parse(txtDLFirstFrom.Text);
            temperature2 = int.Parse(txtDLFirstTo.Text);

            DefaultSetDataOperation defaultSetDataOperation = new DefaultSetDataOperation();
            defaultSetDataOperation.SetData((byte)7, (byte)(0), dataLoggerMinutes, serialNumber, temperature1, temperature2, temperature1, temperature2, temperature1, temperature2, hardState, coolDownTime);
            operations.Add(defaultSetDataOperation);

            if (DLUseAdvancedAlarm)
            {

                byte samplescountl, samplescounth, lconf, hconf;
                samplescounth = 0;
                samplescountl = 0;
                lconf = 0;
                hconf = 0;

                if (DLusetoprange)
                    hconf |= (1 << 3);
                if (DLusebottomrange)
                    hconf |= (1 << 4);

                int samplescount = DLsamplescount;
                samplescountl = (byte)samplescount;
                samplescount >>= 8;
                samplescounth = (byte)samplescount;

                SetNewAlarmParametersOperation setNewAlarmParameters = new SetNewAlarmParametersOperation(samplescounth, samplescountl, lconf, hconf);
                operations.Add(setNewAlarmParameters);
            }

            operations.Add(new SetDLNameOperation(firstString, 0));
            operations.Add(new SetDLNameOperation(secondString, 1));

            // The RF mode is read on an executor without status messages before the batch runs.
            GetModeOfRFOperation getModeOfRFOperation = new GetModeOfRFOperation();

            ElneRix.Executor device2 = ElneRix.Executor.GetExecutorInstance(comPort, null);
            device2.Execute(getModeOfRFOperation);

            ElneRix.Executor device_ = ElneRix.Executor.GetExecutorInstance(comPort, new ElneRix.PrintStatusDelegate(AppMessages.ShowMessage));
            // OnEnd receives the batch result, so the message shown depends on the operation type
            // it is given.
            device_.EndExecutor = new ElneRix.Executor.EndHandler(OnEnd);
            device_.Execute(operations);
            AppMessages.HideMessage();
        }
        /// <summary>
        /// A null operation is reported as a failed connection. On success every matching type
        /// check shows its message. On failure the else-if chain shows only the first match, and
        /// "Failed" for any type not listed.
        /// </summary>
        internal void OnEnd(bool isSuccess, Operation operation)
        {
            if (operation == null)
            {
                AppMessages.ShowError("Can't connect to the device.");
                return;
            }

            if (isSuccess)
            {
                if (operation is SetPrinterTimeZone)
                    AppMessages.ShowMessage("Printer is initiated succesffuly.");
                if (operation is SetDataOperation)
                    AppMessages.ShowMessage("Device is initiated succesffuly.");
                if (operation is SetNoBeepDelayOperation)
                    AppMessages.ShowMessage("Device is initiated succesffuly.");
                if (operation is SetAlarmParametersOperation || operation is SetNewAlarmParametersOperation)
                    AppMessages.ShowMessage("Device is initiated succesffuly with advanced alarm settings.");
                if (operation is SetDLNameOperation)
                    AppMessages.ShowMessage("Device is initiated succesffuly.");
                if (operation is SetBatteryDataOperation)
                    AppMessages.ShowMessage("Battery is initiated succesffuly.");
                if (operation is SetDLNameOperation || operation is SetModeOfRFOperation)
                    AppMessages.ShowMessage("Device is initiated succesffuly.");
            }
            else
            {
                if (operation is SetPrinterTimeZone)
                    AppMessages.ShowMessage("Printer doesn't initiated succesffuly.");
                else if (operation is SetDataOperation)
                    AppMessages.ShowMessage("Device was not initiated succesffuly.");
                else if (operation is SetNoBeepDelayOperation)
                    AppMessages.ShowMessage("Device was not initiated succesffuly.");
                else if (operation is SetAlarmParametersOperation)
                    AppMessages.ShowMessage("Device was not initiated succesffuly with advanced alarm settings.");

                else if (operation is SetDLNameOperation)
                    AppMessages.ShowMessage("Device was not initiated succesffuly.");

                else if (operation is SetBatteryDataOperation)
                    AppMessages.ShowMessage("Battery was not initiated succesffuly.");

                else if (operation is SetModeOfRFOperation)
                    AppMessages.ShowMessage("Device was not initiated succesffuly. Error of RF mode setting.");
                else AppMessages.ShowMessage("Failed");
            }
        }
        /// <summary>
        /// Sign-extends a byte: a value with the top bit set maps to a negative number, so 0xFE
        /// gives -2 while 0x19 gives 25.
        /// </summary>
        int ByteToInt(byte bValue)
        {
            int uiValue = (int)bValue;
            if ((uiValue & 0x80) != 0)
                return (int)(uiValue | 0xFFFFFF00);
            return uiValue;
        }
        /// <summary>
        /// Besides returning the downloaded trips, stores the download form's two flags in clearDL
        /// and isOverlayExistingData.
        /// </summary>
        public TripInfoWithFileName[] DownloadRecorderData(out ElneRix.DeviceType deviceType, out bool showReport)
        {
            return DownloadBaseForm.DownloadData(out clearDL, out isOverlayExistingData, out deviceType, out showReport);
        }
        /// <summary>
        /// Fills the chart from the device list and applies colors, the commodity band, ranges and
        /// the current align and RI modes. Any exception is logged and reported as false without
        /// being rethrown.
        /// </summary>
        public bool BindChart(ChartUC chart, TripInfo tripInfo, DevicesList devicesList)
        {
           
            try
            {
                // Six colors come from settings and green is added as a seventh. They are passed
                // to the chart together with the device list.
                ArrayList colors = new ArrayList();
                colors.Add(Tools.Settings.Settings.FirstChartColor);
                colors.Add(Tools.Settings.Settings.SecondChartColor);
                colors.Add(Tools.Settings.Settings.ThirdChartColor);
                colors.Add(Tools.Settings.Settings.FourthChartColor);
                colors.Add(Tools.Settings.Settings.FifthChartColor);
                colors.Add(Tools.Settings.Settings.SixthChartColor);
                colors.Add(Color.Green);
                chart.AddNewValues(devicesList, colors);
                // The commodity band is drawn only when the trip has a commodity. Single state
                // uses one temperature; any other state uses the low and high range, each
                // converted with GetAsFloat.
                if (tripInfo != null && tripInfo.Commodity != null)
                {
                    chart.SetCommodityColor(Tools.Settings.Settings.RecommendedRangeColor);
                    if (tripInfo.Commodity.state == CommodityStates.Single)
                    {
                        chart.SetCommodity(tripInfo.Commodity.temperature.GetAsFloat(), tripInfo.Commodity.name);
                    }
                    else
                    {
                        chart.SetCommodity(tripInfo.Commodity.range.lowTemperature.GetAsFloat(), tripInfo.Commodity.range.highTemperature.GetAsFloat(), tripInfo.Commodity.name);
                    }
                }
                chart.SetRangesColor(Tools.Settings.Settings.TemperatureRangeColor);
                chart.SetUserSelectedRangesColor(Tools.Settings.Settings.UserSelectedRangeColor);
                chart.ShowRanges();
                // With no devices the zoom flag is cleared.
                if (devicesList.devices.Count == 0)
                    chart.m_ChartIsZoomed = false;

                // Align and RI modes are reapplied after the new values are added, so they take
                // effect on that data.
                if (chart.isAlignMode)
                    chart.AlignChartes();

                if (chart.isRIShown)
                    chart.ShowRI();
                return true;
            }
            catch (Exception ex)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Builds one chart per trip, each bound to a one-device list, so each chart in the image
        /// report shows one recording.
        /// </summary>
        public void PrintChart(TripInfoWithFileName[] tripInfosWithFileName)
        {
            ArrayList charts = new ArrayList();
            ArrayList tripInfos = new ArrayList();
            foreach (TripInfoWithFileName tripInfoWithFileName in tripInfosWithFileName)
            {
                ChartUC chart = new ChartUC();
                DevicesList list = new DevicesList();
                list.Add(tripInfoWithFileName);
                list.currentDevice = tripInfoWithFileName;
                // The first chart that fails to bind stops printing with "Failed", before any
                // report is made or any file is marked.
                if (!BindChart(chart, tripInfoWithFileName.tripInfo, list))
                {
                    AppMessages.ShowMessage("Failed");
                    return;
                }
                tripInfos.Add(tripInfoWithFileName.tripInfo);
                charts.Add(chart);
            }
            // Files are marked as printed only after the report has been created and opened. If
            // the report fails, ShowReport shows the error itself and returns false.
            if (!ShowReport(new ImageReport(charts.ToArray(typeof(ChartUC)) as ChartUC[], tripInfos.ToArray(typeof(TripInfo)) as TripInfo[])))
                return;
            foreach (TripInfoWithFileName tripInfoWithFileName in tripInfosWithFileName)
            {
                DataFiles.SetPrinted(tripInfoWithFileName._path);
            }
        }
        /// <summary>
        /// Appends the executable's last write time. The quoted slashes are literal, so the date
        /// always reads month/day/year with slashes, whatever the culture's separator.
        /// </summary>
        public static string GetShortVersionWithDate()
        {
            return GetShortVersion() + " (" + String.Format("{0:MM'/'dd'/'yyyy}", new FileInfo(System.Windows.Forms.Application.ExecutablePath).LastWriteTime) + ")";
        }
        public static string GetShortVersion()
        {
             string[] versionParts = System.Windows.Forms.Application.ProductVersion.Split(".".ToCharArray());
             return String.Join(".", versionParts, 0, 3);
        }
        public static string GetWebSiteVersion()
        {
           // Downloads the page named by DownloadPageUrl in app settings, or a built-in page when
           // that key is missing, and returns the first version-like text in it.
           string webSiteVersion = "";
             string dnldPage = new WebClient().DownloadString(ConfigurationManager.AppSettings["DownloadPageUrl"] ?? "http://www.sellavio.com/data_download.htm");
             // A four-part pattern with a four-digit third part and a five-digit fourth part is
             // tried first, then a three-part one. With no match the result is empty. Download
             // errors are not caught here and reach the caller.
             Match regexMatch = Regex.Match(dnldPage, @"\d{1}\.\d{1}\.\d{4}\.\d{5}");
             if (regexMatch.Length == 0)
                    regexMatch = Regex.Match(dnldPage, @"\d{1}\.\d{1}\.\d{4}");
                
             if (regexMatch.Length > 0)
             {
                 webSiteVersion = regexMatch.ToString();
             }
            return webSiteVersion;
        }
        public static bool IsNewVersionIsAvailable(out string version)
        {
            try
            {
                version = GetWebSiteVersion();
                // Only the first three parts are compared, as in GetShortVersion. An empty or
                // malformed website version makes the Version constructor throw. That exception is
                // caught below and reported as no update available.
                return new Version(String.Join(".", version.Split('.'), 0, 3)) > new Version(GetShortVersion());
            }
             catch (Exception ex)
            {
                 // Only the exception is logged, with an empty message text.
                 _logger.Error("", ex);
            }
             version = "";
            return false;
        }
       /// <summary>
       /// An empty version means the check threw and is reported as unreadable. A non-empty version
       /// with false means the installed version is not older.
       /// </summary>
       public static void CheckForNewVersion()
        {
            string version;
            if (IsNewVersionIsAvailable(out version))
            {
                if (MessageBox.Show("New CD Software version is available. Your current version: " + CommonActions.GetShortVersion() + ", new version: " + version + ". Click OK button to go to Download page", "Check for Update", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    System.Diagnostics.Process.Start(ConfigurationManager.AppSettings["DownloadPageUrl"] ?? "http://www.sellavio.com/data_download.htm");
                }
            }
            else if (version == "")
                MessageBox.Show("Could not check for update: the download page could not be read.", "Check for Update");
            else
                MessageBox.Show("You have installed newest version CD Software, version: " + CommonActions.GetShortVersionWithDate(), "Check for Update");
        }
        /// <summary>
        /// Shows PleaseWaitDialog modally with the message and the action to run.
        /// </summary>
        static void ShowWaitDialog(string message, Action action)
        {
            PleaseWaitDialog waitDialog = new PleaseWaitDialog();
            waitDialog.Init(message, action);
            waitDialog.ShowDialog();
        }
        /// <summary>
        /// Uploads one trip to the online service and returns true when it was uploaded or found
        /// already uploaded. With silent true the work runs directly on the calling thread and only
        /// the overwrite question can appear. Otherwise it runs through a modal PleaseWaitDialog
        /// owned by parentForm.
        /// </summary>
        public static bool UploadRecorder(TripInfo tripInfo, IWin32Window parentForm, bool silent, bool askForOverwrite)
        {
           PleaseWaitDialog dialog = null;
            if (!silent)
            {
                dialog = new PleaseWaitDialog();
            }
          
            bool uploaded = false;
            Action action = () =>
            {
                try
                {
                    NetworkSettings networkSettings = new NetworkSettings();

                    RemoteActions remote = null;
                    try
                    {
                        // The service address comes from DefaultWebServiceUrl in app settings,
                        // with a built-in default. If creating RemoteActions throws, remote stays
                        // null and the failure is only logged here.
                        networkSettings.ServiceUrl = ConfigurationManager.AppSettings["DefaultWebServiceUrl"] ?? "welrevik.com";
                        remote = new RemoteActions(networkSettings, true, true);
                    }
                    catch (Exception)
                    {
                       _logger.Info("Cannot connect to " + networkSettings.ServiceUrl);
                    }
                    UploadRecorderResult result = null;
                    if (remote != null)
                    {
                        // When askForOverwrite is false the first upload already overwrites.
                        // Otherwise the service can answer recorederAlreadyUploaded, and the user
                        // is asked.
                        bool overrideFlag = !askForOverwrite;
                        if (networkSettings.AnonymousUpload)
                        {
                            result = remote.UploadRecorder(tripInfo, overrideFlag);
                        }
                        else
                        {
                            // This path only produces uploaded or uploadError, so the overwrite
                            // question below can only follow the anonymous upload.
                            RecorderUploadResult uploadResult = remote.UploadRecorderData(tripInfo, tripInfo.serialNumber);
                            if (uploadResult.Success)
                            {
                                result = new UploadRecorderResult()
                                {
                                    result = UploadResults.uploaded

                                };
                            }
                            else
                            {
                                result = new UploadRecorderResult()
                                {
                                    result = UploadResults.uploadError,
                                    error = uploadResult.ErrorMessage
                                };
                            }
                        }

                        if (result.result == UploadResults.recorederAlreadyUploaded)
                        {
                            _logger.Info("Recorder with Serial: " + tripInfo.serialNumber + " is already uploaded");
                            // Already uploaded counts as success even when the user declines the
                            // overwrite. The question is asked even when silent, owned by the wait
                            // dialog when there is one.
                            uploaded = true;
                            if (MessageBox.Show(dialog ?? parentForm, "Recorder with Serial: " + tripInfo.serialNumber + " is already uploaded to online database do you want to overwrite?", "Recorder Data uploading", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==  DialogResult.Yes)
                            {
                                result = remote.UploadRecorder(tripInfo, true);
                                _logger.Info("Recorder with Serial: " + tripInfo.serialNumber + " is overwritten");
                            }
                        }
                        // After an accepted overwrite, this check reports the result of the second
                        // upload.
                        if (result.result == UploadResults.uploaded)
                        {
                            _logger.Info("Recorder with Serial: " + tripInfo.serialNumber + " is uploaded");
                            uploaded = true;
                               if (!silent)
                                MessageBox.Show(dialog ?? parentForm, "Data for Recorder with Serial: " + tripInfo.serialNumber + " is uploaded to online database. You can view the data by entering Recorder Serial number on www.sellavio.com.", "Recorder Data uploaded", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (result.result == UploadResults.uploadError)
                        {
                            _logger.Error("Error during uploading Recorder with Serial: " + tripInfo.serialNumber + "\r\n" + result.error);
                            if (!silent)
                                MessageBox.Show(dialog ?? parentForm, "An error occurred while uploading Recorder to The Online Database, Recorder Serial: " + tripInfo.serialNumber + " \r\n" + result.error, "Recorder Data uploading error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else if (!silent)
                    {
                        MessageBox.Show(dialog ?? parentForm, "Error during uploading Recorder with Serial: " + tripInfo.serialNumber + ". Cannot connect to remote service. Please check that your computer is connected to the Interent.", "Recorder Data uploading error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception inside the action is logged and shown only when not silent.
                    // The method then returns whatever uploaded held.
                    _logger.Error("Error during uploading Recorder with Serial: " + tripInfo.serialNumber , ex);
                    if (!silent)
                        MessageBox.Show(dialog ?? parentForm, "Error during uploading Recorder with Serial: " + tripInfo.serialNumber + " \r\n" + ex, "Recorder Data uploading error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            };
            if (silent)
            {
                action();
            }
            else
            {
                // parentForm must be a Form here, since the cast throws InvalidCastException for
                // any other IWin32Window.
                dialog.Owner = (Form)parentForm;
                dialog.Init("Please wait...", action);
                dialog.ShowDialog();
            }
            return uploaded;
        }
        public static void OpenTroubleshooting()
        {
              // Opens the troubleshooting page in the Help folder beside the application assembly
              // with its associated program.
              System.Diagnostics.Process.Start(Path.Combine(Path.GetDirectoryName(typeof(CommonActions).Assembly.Location), "Help", "Troubleshooting Guide.htm"));
        }
    }
}
