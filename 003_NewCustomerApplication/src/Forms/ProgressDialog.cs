/*
 * Reads the recorder in the background as soon as the dialog is shown. A worker thread opens the
 * executor on the configured COM port, runs the info read and then the memory read, and reports
 * progress through callbacks that post UI updates with BeginInvoke. The results are handed back on
 * the UI thread. The _running flag blocks closing while the thread owns the port, and _cancel asks
 * the thread to stop.
 */
namespace NewCustomerApplication
{
	using System;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using CustomerClasses.Domain;
	using ElneRix;
	using ElneRix.Operations;
	using log4net;

	/// <summary>
	/// Reads the connected recorder's trip and then its whole memory for a memory dump. Both
	/// results stay null when reading fails or is cancelled.
	/// </summary>
	public class ProgressDialog : System.Windows.Forms.Form
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(ProgressDialog));

		/// <summary>
		/// These two fields are assigned together, on the UI thread, and only after both reads
		/// succeed.
		/// </summary>
		public TripInfo tripInfo;
		public GetEEPromOperation eepromOperation;

		private System.Windows.Forms.ProgressBar prgStatus;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// _cancel is set on the UI thread and read on the reading thread; _running is true from
		/// Shown until the thread posts its result.
		/// </summary>
		private bool _cancel;
		private bool _running;

		public ProgressDialog()
		{
			InitializeComponent();
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.prgStatus = new System.Windows.Forms.ProgressBar();
			this.lblStatus = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// prgStatus
			// 
			this.prgStatus.Location = new System.Drawing.Point(8, 8);
			this.prgStatus.Name = "prgStatus";
			this.prgStatus.Size = new System.Drawing.Size(312, 16);
			this.prgStatus.TabIndex = 0;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(8, 32);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(312, 16);
			this.lblStatus.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(240, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ProgressDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 88);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.prgStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reading device memory";
			this.Shown += new System.EventHandler(this.ProgressDialog_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressDialog_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

		private void ProgressDialog_Shown(object sender, EventArgs e)
		{
			_running = true;
			// The reading runs off the UI thread so the dialog keeps repainting; as a background
			// thread it does not keep the process alive.
			new Thread(Read) { IsBackground = true }.Start();
		}

		private void Read()
		{
			TripInfo trip = null;
			GetEEPromOperation eeprom = null;
			try
			{
				Executor executor = Executor.GetExecutorInstance("Com" + Tools.Settings.Settings.ComPort, new PrintStatusDelegate(ShowStatus));
				executor.TrySetCheckSumXORNumber();

				GetInfoOperation infoOp = new GetInfoOperation(new PrintStatusDelegate(ShowStatus));
				infoOp.SetMax += new Operation.SetMaxSamplesHandler(SetMaximum);
				infoOp.AddValue += new Operation.AddValueHandler(AddValue);
				// The memory read runs only when the info read succeeded and no cancel arrived in
				// between.
				if (executor.Execute(infoOp) && !_cancel)
				{
					trip = new OperationToDomainConverter(infoOp).GetObject();

					GetEEPromOperation eepromOp = new GetEEPromOperation();
					eepromOp.SetMax += new Operation.SetMaxSamplesHandler(SetMaximum);
					eepromOp.AddValue += new Operation.AddValueHandler(AddValue);
					if (executor.Execute(eepromOp) && !_cancel)
						eeprom = eepromOp;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Reading device memory failed", ex);
			}
			finally
			{
				// Runs on success, failure and cancel alike, so the download session is ended
				// before the dialog reports anything.
				Executor.EndAllDownloadSessions();
			}
			// After a cancel no failure text is shown; the dialog simply closes.
			if (eeprom == null && !_cancel)
				ShowStatus("Reading the device failed.");
			// The locals are published only inside this UI-thread delegate, so the public fields
			// never hold a partial result.
			BeginInvoke(new MethodInvoker(delegate
			{
				_running = false;
				if (eeprom != null)
				{
					tripInfo = trip;
					eepromOperation = eeprom;
					DialogResult = DialogResult.OK;
				}
				else if (_cancel)
					DialogResult = DialogResult.Cancel;
				else
				{
					// On failure the dialog stays open with the error text; clicking Close then
					// finds _running false and closes with Cancel.
					btnCancel.Text = "Close";
					btnCancel.Enabled = true;
				}
			}));
		}

		private void ShowStatus(string message)
		{
			// Callbacks can arrive before the window handle exists, when BeginInvoke would throw,
			// so those updates are dropped.
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(delegate { lblStatus.Text = message; }));
		}

		private void SetMaximum(int value)
		{
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(delegate { prgStatus.Value = 0; prgStatus.Maximum = Math.Max(value, 1); }));
		}

		private void AddValue(int value)
		{
			// A cancel stops the running operation at its next step: the executor catches the
			// exception, fails the operation and closes the port.
			if (_cancel)
				throw new OperationCanceledException();
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(delegate { prgStatus.Value = Math.Min(prgStatus.Value + value, prgStatus.Maximum); }));
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (!_running)
			{
				DialogResult = DialogResult.Cancel;
				return;
			}
			_cancel = true;
			// The button is disabled so cancel is requested once; the form closes only when the
			// thread posts its result.
			btnCancel.Enabled = false;
			lblStatus.Text = "Cancelling...";
		}

		private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The reading thread still uses the port and this form; it closes the form itself.
			if (_running)
				e.Cancel = true;
		}
	}
}
