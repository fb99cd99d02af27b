/*
 * Drives device downloads in two button presses, running every port exchange on a background
 * thread and returning to the UI thread through BeginInvoke. The first press runs Detect: a plain
 * recorder is read at once, while other devices list their records through HHControler, whose end
 * callback stores its last operation in _lastHHOperation. The second press downloads the checked
 * rows. Finish saves each trip and may start one more background pass to clear the device. The
 * _busy and _cancel flags are shared by both threads: the device thread polls _cancel in AddValue
 * and after each phase.
 */
namespace NewCustomerApplication
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using CustomerClasses;
	using CustomerClasses.Domain;
	using ElneRix;
	using ElneRix.Operations;
	using ElneRix.Operations.HH;
	using ElneRix.Operations.LcdRecorders;
	using log4net;
	using NewCustomerApplication.Messages;
	using NewCustomerApplication.Tools;
	using NewCustomerApplication.Tools.HH;
	using NewCustomerApplication.Tools.Settings;

	/// <summary>
	/// The download wizard. It detects the device on the configured port; a recorder is read at
	/// once, a handheld, express handheld or LCM recorder first lists its records so the user can
	/// pick which to download. Every downloaded trip is saved to the data folder (a .cdo file with
	/// its list.lst entry); the device is cleared afterwards when asked and everything was saved.
	/// </summary>
	public class DownloadBaseForm : System.Windows.Forms.Form, ElneRix.IProgressable.IProgressable
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(DownloadBaseForm));

		private System.Windows.Forms.GroupBox grpOptions;
		private System.Windows.Forms.CheckBox chkClearAfterDownload;
		private System.Windows.Forms.CheckBox chkOverlay;
		private System.Windows.Forms.CheckBox chkShowReport;
		private System.Windows.Forms.Label lblRecorders;
		private System.Windows.Forms.ListView lvRecorders;
		private System.Windows.Forms.ColumnHeader colNumber;
		private System.Windows.Forms.ColumnHeader colSerial;
		private System.Windows.Forms.ColumnHeader colType;
		private System.Windows.Forms.ColumnHeader colStarted;
		private System.Windows.Forms.ColumnHeader colSamples;
		private System.Windows.Forms.ProgressBar prgStatus;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Button btnDownload;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Set by EndDetect, and returned by DownloadData even when the wizard was cancelled; it
		/// stays None if detection never finished.
		/// </summary>
		private DeviceType _deviceType = DeviceType.None;
		/// <summary>
		/// Created in Detect for non-recorder devices only; DownloadRecords reuses it, and that
		/// branch is reached only after EndDetect has shown the record list.
		/// </summary>
		private HHControler _hh;
		/// <summary>
		/// Written by OnHHEnd when an HHControler operation ends; callers read it after the
		/// HHControler call returns and cast it to the type they expect, and any other type counts
		/// as failure.
		/// </summary>
		private Operation _lastHHOperation;
		/// <summary>
		/// True from RunOnDeviceThread until Idle, EndCancel, or the end of Finish or ClearDevice;
		/// while true, Cancel and closing request a cancel instead of closing.
		/// </summary>
		private bool _busy;
		private bool _cancel;
		/// <summary>
		/// Filled by Finish; a trip whose save threw is still added, with no path set.
		/// </summary>
		private ArrayList _result = new ArrayList();

		public DownloadBaseForm()
		{
			InitializeComponent();
			// Falls back to false when the setting is missing; btnDownload_Click writes it back.
			chkShowReport.Checked = new SettingsBase().GetProperty<bool>(SettingsKeys.ViewReportsAfterDownload, false);
		}

		/// <summary>
		/// Shows the wizard. Returns the downloaded (and saved) trips, an empty array when nothing
		/// was downloaded, plus the user's choices and the detected device type.
		/// </summary>
		public static TripInfoWithFileName[] DownloadData(out bool clearDL, out bool isOverlayExistingData, out DeviceType deviceType, out bool showReport)
		{
			using (DownloadBaseForm form = new DownloadBaseForm())
			{
				form.ShowDialog();
				// The choices are read even when the dialog was cancelled, so the caller always
				// receives them.
				clearDL = form.chkClearAfterDownload.Checked;
				isOverlayExistingData = form.chkOverlay.Checked;
				showReport = form.chkShowReport.Checked;
				deviceType = form._deviceType;
				if (form.DialogResult != DialogResult.OK)
					return new TripInfoWithFileName[0];
				// For example, two saved trips give a two-element array in save order.
				return (TripInfoWithFileName[])form._result.ToArray(typeof(TripInfoWithFileName));
			}
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.chkClearAfterDownload = new System.Windows.Forms.CheckBox();
			this.chkOverlay = new System.Windows.Forms.CheckBox();
			this.chkShowReport = new System.Windows.Forms.CheckBox();
			this.lblRecorders = new System.Windows.Forms.Label();
			this.lvRecorders = new System.Windows.Forms.ListView();
			this.colNumber = new System.Windows.Forms.ColumnHeader();
			this.colSerial = new System.Windows.Forms.ColumnHeader();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colStarted = new System.Windows.Forms.ColumnHeader();
			this.colSamples = new System.Windows.Forms.ColumnHeader();
			this.prgStatus = new System.Windows.Forms.ProgressBar();
			this.lblStatus = new System.Windows.Forms.Label();
			this.btnDownload = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpOptions
			// 
			this.grpOptions.Controls.Add(this.chkClearAfterDownload);
			this.grpOptions.Controls.Add(this.chkOverlay);
			this.grpOptions.Controls.Add(this.chkShowReport);
			this.grpOptions.Location = new System.Drawing.Point(8, 4);
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Size = new System.Drawing.Size(448, 84);
			this.grpOptions.TabIndex = 0;
			this.grpOptions.TabStop = false;
			this.grpOptions.Text = "Options";
			// 
			// chkClearAfterDownload
			// 
			this.chkClearAfterDownload.Location = new System.Drawing.Point(12, 16);
			this.chkClearAfterDownload.Name = "chkClearAfterDownload";
			this.chkClearAfterDownload.Size = new System.Drawing.Size(420, 20);
			this.chkClearAfterDownload.TabIndex = 0;
			this.chkClearAfterDownload.Text = "Clear the device after download";
			// 
			// chkOverlay
			// 
			this.chkOverlay.Location = new System.Drawing.Point(12, 38);
			this.chkOverlay.Name = "chkOverlay";
			this.chkOverlay.Size = new System.Drawing.Size(420, 20);
			this.chkOverlay.TabIndex = 1;
			this.chkOverlay.Text = "Overlay on existing data";
			// 
			// chkShowReport
			// 
			this.chkShowReport.Location = new System.Drawing.Point(12, 60);
			this.chkShowReport.Name = "chkShowReport";
			this.chkShowReport.Size = new System.Drawing.Size(420, 20);
			this.chkShowReport.TabIndex = 2;
			this.chkShowReport.Text = "Show report after download";
			// 
			// lblRecorders
			// 
			this.lblRecorders.Location = new System.Drawing.Point(8, 96);
			this.lblRecorders.Name = "lblRecorders";
			this.lblRecorders.Size = new System.Drawing.Size(448, 16);
			this.lblRecorders.TabIndex = 1;
			this.lblRecorders.Text = "Select the records to download:";
			this.lblRecorders.Visible = false;
			// 
			// lvRecorders
			// 
			this.lvRecorders.CheckBoxes = true;
			this.lvRecorders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colNumber,
				this.colSerial,
				this.colType,
				this.colStarted,
				this.colSamples});
			this.lvRecorders.FullRowSelect = true;
			this.lvRecorders.Location = new System.Drawing.Point(8, 116);
			this.lvRecorders.Name = "lvRecorders";
			this.lvRecorders.Size = new System.Drawing.Size(448, 160);
			this.lvRecorders.TabIndex = 2;
			this.lvRecorders.View = System.Windows.Forms.View.Details;
			this.lvRecorders.Visible = false;
			// 
			// colNumber
			// 
			this.colNumber.Text = "#";
			this.colNumber.Width = 40;
			// 
			// colSerial
			// 
			this.colSerial.Text = "Serial Number";
			this.colSerial.Width = 110;
			// 
			// colType
			// 
			this.colType.Text = "Type";
			this.colType.Width = 60;
			// 
			// colStarted
			// 
			this.colStarted.Text = "Started";
			this.colStarted.Width = 140;
			// 
			// colSamples
			// 
			this.colSamples.Text = "Samples";
			this.colSamples.Width = 70;
			// 
			// prgStatus
			// 
			this.prgStatus.Location = new System.Drawing.Point(8, 284);
			this.prgStatus.Name = "prgStatus";
			this.prgStatus.Size = new System.Drawing.Size(448, 16);
			this.prgStatus.TabIndex = 3;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(8, 304);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(448, 16);
			this.lblStatus.TabIndex = 4;
			this.lblStatus.Text = "Connect the device and press Download.";
			// 
			// btnDownload
			// 
			this.btnDownload.Location = new System.Drawing.Point(256, 328);
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.Size = new System.Drawing.Size(112, 24);
			this.btnDownload.TabIndex = 5;
			this.btnDownload.Text = "Download";
			this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(376, 328);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// DownloadBaseForm
			// 
			this.AcceptButton = this.btnDownload;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 360);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnDownload);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.prgStatus);
			this.Controls.Add(this.lvRecorders);
			this.Controls.Add(this.lblRecorders);
			this.Controls.Add(this.grpOptions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DownloadBaseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Download";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadBaseForm_FormClosing);
			this.grpOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Progress and status, called from the device thread
		private void ShowStatus(string message)
		{
			// Posting with BeginInvoke keeps the device thread from waiting on the UI, and the
			// handle check avoids posting to a form without a window.
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(delegate { lblStatus.Text = message; }));
		}

		public void SetMaximum(int value)
		{
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(delegate { prgStatus.Value = 0; prgStatus.Maximum = Math.Max(value, 1); }));
		}

		public void AddValue(int value)
		{
			// A cancel stops a running operation at its next step: the executor catches the
			// exception and fails the operation.
			if (_cancel)
				throw new OperationCanceledException();
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(delegate { prgStatus.Value = Math.Min(prgStatus.Value + value, prgStatus.Maximum); }));
		}

		public void Clear()
		{
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(delegate { prgStatus.Value = 0; }));
		}

		void ElneRix.IProgressable.IProgressable.Hide()
		{
			// The operations' Hide must not hide the wizard.
		}
		#endregion

		private void RunOnDeviceThread(ThreadStart work)
		{
			// Disabling the inputs keeps a second press from starting another thread on the same
			// port.
			_busy = true;
			_cancel = false;
			btnDownload.Enabled = false;
			grpOptions.Enabled = false;
			lvRecorders.Enabled = false;
			// A background thread does not keep the process alive if the application exits
			// mid-download.
			new Thread(delegate ()
			{
				try
				{
					work();
				}
				catch (Exception ex)
				{
					_logger.Error("Download failed", ex);
					// Fail runs on the UI thread and goes through Idle, which clears _busy and
					// re-enables the inputs.
					BeginInvoke(new MethodInvoker(delegate { Fail("Download failed: " + ex.Message); }));
				}
			}) { IsBackground = true }.Start();
		}

		private void btnDownload_Click(object sender, EventArgs e)
		{
			new SettingsBase().SetProperty(SettingsKeys.ViewReportsAfterDownload, chkShowReport.Checked.ToString());
			// The list becomes visible only after EndDetect has found records, which marks the
			// second press.
			if (lvRecorders.Visible)
			{
				ArrayList indexes = new ArrayList();
				// A row's Index equals its packet's position in infoPackets, because EndDetect
				// adds one row per packet in order.
				foreach (ListViewItem item in lvRecorders.CheckedItems)
					indexes.Add(item.Index);
				if (indexes.Count == 0)
				{
					AppMessages.ShowExclamation("Select at least one record.", this);
					return;
				}
				RunOnDeviceThread(delegate { DownloadRecords(indexes); });
			}
			else
				RunOnDeviceThread(Detect);
		}

		/// <summary>
		/// Finds the device type; a recorder is read here, the others list their records.
		/// </summary>
		private void Detect()
		{
			DeviceType deviceType = DeviceType.None;
			int recordsCount = 0;
			TripInfo trip = null;
			try
			{
				// The port name is "Com" plus the setting, so port 3 gives "Com3".
				Executor executor = Executor.GetExecutorInstance("Com" + Tools.Settings.Settings.ComPort, new PrintStatusDelegate(ShowStatus));
				executor.TrySetCheckSumXORNumber();
				GetDeviceTypeOperation deviceTypeOperation = new GetDeviceTypeOperation();
				// A failed query leaves DeviceType.None, which EndDetect reports as no device
				// answering.
				if (executor.Execute(deviceTypeOperation))
				{
					deviceType = deviceTypeOperation.deviceType;
					recordsCount = deviceTypeOperation.RecordersCount;
				}
				if (deviceType == DeviceType.ElneRix)
				{
					GetTypeOfRecorderOperation typeOperation = new GetTypeOfRecorderOperation();
					GetNumberOfRecordsOperation numberOperation = new GetNumberOfRecordsOperation();
					// An LCM recorder keeps several records; it is listed like a handheld.
					if (executor.Execute(typeOperation) && GetTypeOfRecorderOperation.IsLcmRecorder(typeOperation.RecorderTypeExt)
						&& executor.Execute(numberOperation))
					{
						// If the type query fails, the type is not LCM, or the count query fails,
						// the device is read as a plain recorder in the else branch.
						deviceType = DeviceType.LcmRecorders;
						recordsCount = numberOperation.RecordsCount;
					}
					else
					{
						GetInfoOperation infoOperation = new GetInfoOperation(new PrintStatusDelegate(ShowStatus), this);
						// A failed or cancelled read leaves trip null, which EndDetect reports as
						// unreadable.
						if (executor.Execute(infoOperation) && !_cancel)
							trip = new OperationToDomainConverter(infoOperation).GetObject();
					}
				}
			}
			finally
			{
				// The recorder session is closed before HHControler opens its own.
				Executor.EndAllDownloadSessions();
			}

			ArrayList infoPackets = null;
			// A plain recorder was already read above, so only handheld-type and LCM devices are
			// listed here.
			if (deviceType != DeviceType.None && deviceType != DeviceType.ElneRix && !_cancel)
			{
				try
				{
					_hh = new HHControler(new PrintStatusDelegate(ShowStatus), new Executor.EndHandler(OnHHEnd), deviceType);
					_hh.DownloadInfoFromHH(deviceType, recordsCount, this);
					// Any other last operation leaves infoPackets null, which EndDetect reports as
					// an unreadable list.
					if (_lastHHOperation is GetRecordersInfo)
						infoPackets = ((GetRecordersInfo)_lastHHOperation).InfoPackets;
				}
				finally
				{
					Executor.EndAllDownloadSessions();
				}
			}
			BeginInvoke(new MethodInvoker(delegate { EndDetect(deviceType, trip, infoPackets); }));
		}

		private void OnHHEnd(bool isSuccess, Operation operation)
		{
			_lastHHOperation = operation;
		}

		private void EndDetect(DeviceType deviceType, TripInfo trip, ArrayList infoPackets)
		{
			_deviceType = deviceType;
			// Checking the cancel first makes it win over any results that arrived.
			if (_cancel)
			{
				EndCancel();
				return;
			}
			if (deviceType == DeviceType.None)
			{
				Fail("No device answered on the configured port. Check the connection or use Find Device.");
				return;
			}
			if (deviceType == DeviceType.ElneRix)
			{
				if (trip == null)
					Fail("The recorder could not be read.");
				else
					Finish(new TripInfo[] { trip });
				return;
			}
			if (infoPackets == null || infoPackets.Count == 0)
			{
				Fail(infoPackets == null ? "The list of records could not be read from the device." : "The device holds no records.");
				return;
			}
			lvRecorders.Items.Clear();
			foreach (IRInfoPacket packet in infoPackets)
			{
				ListViewItem item = new ListViewItem(new string[] {
					(lvRecorders.Items.Count + 1).ToString(),
					packet.SerialNumber,
					TripIntermidiateInfo.GetRecorderTypeName(packet.Type, packet.IsReusable, false),
					DateFormatter.ShortFormat(packet.DateStarted) + " " + DateFormatter.HoursFormat(packet.DateStarted),
					packet.SamplesCount.ToString() });
				// Every row starts checked, so pressing Download again takes all the records.
				item.Checked = true;
				lvRecorders.Items.Add(item);
			}
			lblRecorders.Visible = true;
			lvRecorders.Visible = true;
			// The now-visible list sends the next press to DownloadRecords.
			btnDownload.Text = "Download Selected";
			Idle(infoPackets.Count + " records found.");
		}

		private void DownloadRecords(ArrayList indexes)
		{
			ArrayList trips = new ArrayList();
			try
			{
				_hh.DownloadDataFromHH(indexes, this);
				GetRecordersData dataOperation = _lastHHOperation as GetRecordersData;
				if (dataOperation != null && !_cancel)
				{
					// A record whose reading failed and was retried is in the list once per attempt;
					// the last attempt is kept.
					Hashtable byRecord = new Hashtable();
					foreach (ITripIntermidiateInfoContainer record in dataOperation.recordersDataOperations)
					{
						TripInfo trip = new OperationToDomainConverter(record).GetObject();
						// Serial "A1" starting at tick 100 gives "A1|100"; a retry with that key
						// removes the earlier trip and appends the new one, so order follows the
						// last attempt.
						string key = trip.serialNumber + "|" + trip.dateRange.startDate.Ticks;
						if (byRecord.ContainsKey(key))
							trips.Remove(byRecord[key]);
						byRecord[key] = trip;
						trips.Add(trip);
					}
				}
			}
			finally
			{
				Executor.EndAllDownloadSessions();
			}
			BeginInvoke(new MethodInvoker(delegate
			{
				if (_cancel)
					EndCancel();
				else if (trips.Count == 0)
					Fail("The selected records could not be downloaded.");
				else
					Finish((TripInfo[])trips.ToArray(typeof(TripInfo)));
			}));
		}

		/// <summary>
		/// Saves the trips, then clears the device when asked and every trip was saved.
		/// </summary>
		private void Finish(TripInfo[] trips)
		{
			// One timestamp is shared by the whole batch.
			DateTime downloaded = DateTime.Now;
			bool allSaved = true;
			CommonActions commonActions = new CommonActions();
			foreach (TripInfo trip in trips)
			{
				trip.DownloadedDate = downloaded;
				// BatchDownloaded is set only for multi-record devices, not for a plain recorder.
				if (_deviceType != DeviceType.ElneRix)
					trip.BatchDownloaded = downloaded;
				TripInfoWithFileName tripWithFileName = new TripInfoWithFileName();
				tripWithFileName.tripInfo = trip;
				try
				{
					tripWithFileName.path = commonActions.SaveAndUpdateList(trip);
				}
				catch (Exception ex)
				{
					_logger.Error("Cannot save the downloaded trip " + trip.serialNumber, ex);
					AppMessages.ShowError("The data of recorder " + trip.serialNumber + " could not be saved: " + ex.Message);
					allSaved = false;
				}
				// Added even when the save failed, so the caller also receives unsaved trips.
				_result.Add(tripWithFileName);
			}
			if (chkClearAfterDownload.Checked && allSaved)
			{
				// Copied to a local so the device thread uses the type known at this point.
				DeviceType deviceType = _deviceType;
				RunOnDeviceThread(delegate { ClearDevice(deviceType); });
				return;
			}
			if (chkClearAfterDownload.Checked)
				AppMessages.ShowExclamation("The device was not cleared because not all data was saved.", this);
			// Without a clear, the wizard closes with OK here on the UI thread.
			_busy = false;
			DialogResult = DialogResult.OK;
		}

		private void ClearDevice(DeviceType deviceType)
		{
			bool isCleared = false;
			ShowStatus("Clearing the device...");
			try
			{
				// A recorder's memory is erased; handheld-type devices clear their record counters,
				// the step GetRecordersData runs when asked to clear, on the executor HHControler
				// uses for them.
				if (deviceType == DeviceType.ElneRix)
					isCleared = Executor.GetExecutorInstance("Com" + Tools.Settings.Settings.ComPort, new PrintStatusDelegate(ShowStatus)).Execute(new ClearAllOperation());
				else
					isCleared = ExpressExecutor.GetExecutorInstance("Com" + Tools.Settings.Settings.ComPort, new PrintStatusDelegate(ShowStatus)).Execute(new ClearHHCountersOperation());
			}
			finally
			{
				Executor.EndAllDownloadSessions();
			}
			// The dialog closes with OK even when clearing failed, because the data is already
			// saved.
			BeginInvoke(new MethodInvoker(delegate
			{
				if (!isCleared)
					AppMessages.ShowError("The data was downloaded and saved, but the device was not cleared.");
				_busy = false;
				DialogResult = DialogResult.OK;
			}));
		}

		private void Idle(string status)
		{
			// Returns to waiting for a press and keeps any record list, so the user can retry or
			// change the selection.
			_busy = false;
			lblStatus.Text = status;
			btnDownload.Enabled = true;
			grpOptions.Enabled = true;
			lvRecorders.Enabled = true;
		}

		private void Fail(string error)
		{
			Idle(error);
			AppMessages.ShowErrorWithTroubleshooting(error, this);
		}

		private void EndCancel()
		{
			_busy = false;
			DialogResult = DialogResult.Cancel;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// When nothing is running, Cancel closes at once.
			if (!_busy)
			{
				DialogResult = DialogResult.Cancel;
				return;
			}
			RequestCancel();
		}

		private void RequestCancel()
		{
			// Repeated cancel requests are ignored.
			if (_cancel)
				return;
			_cancel = true;
			lblStatus.Text = "Cancelling...";
			// _hh is null until Detect creates it; without it, the cancel relies on AddValue and
			// the checks made after each phase.
			HHControler hh = _hh;
			// StopOperation waits for the port to close, so it must not block the UI thread.
			if (hh != null)
				ThreadPool.QueueUserWorkItem(delegate { hh.StopOperation(); });
		}

		private void DownloadBaseForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The device thread still uses the port and this form; it closes the form itself.
			if (_busy)
			{
				// An idle close proceeds normally; a busy one becomes a cancel request.
				e.Cancel = true;
				RequestCancel();
			}
		}
	}
}
