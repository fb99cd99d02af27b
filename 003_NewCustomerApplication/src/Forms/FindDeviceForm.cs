namespace NewCustomerApplication
{
	using System;
	using System.Drawing;
	using System.Text.RegularExpressions;
	using System.Threading;
	using System.Windows.Forms;
	using ElneRix;
	using log4net;

	/// <summary>
	/// Probes the serial ports for a connected device (the configured port first) and stores the
	/// number of the port that answers in Settings.ComPort, which device jobs open as "Com" + number.
	/// </summary>
	public class FindDeviceForm : System.Windows.Forms.Form
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(FindDeviceForm));

		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnClose;

		public FindDeviceForm()
		{
			InitializeComponent();
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(8, 8);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(312, 40);
			this.lblStatus.TabIndex = 0;
			this.lblStatus.Text = "Connect the device and press Search.";
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(152, 56);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(80, 24);
			this.btnSearch.TabIndex = 1;
			this.btnSearch.Text = "Search";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(240, 56);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "Close";
			// 
			// FindDeviceForm
			// 
			this.AcceptButton = this.btnSearch;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(328, 88);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindDeviceForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find Device";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindDeviceForm_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The number device jobs append to "Com": the trailing number of the port name, so
		/// "COM3" gives 3 and "/dev/ttyACM9" gives 9 (reached under Mono through a link named
		/// "Com9" in the working folder). -1 when the name does not end in a number.
		/// </summary>
		public static int GetPortNumber(string portName)
		{
			int number;
			Match match = Regex.Match(portName, @"\d+$");
			return match.Success && int.TryParse(match.Value, out number) ? number : -1;
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			btnSearch.Enabled = false;
			btnClose.Enabled = false;
			lblStatus.Text = "Searching for the device...";
			new Thread(Search) { IsBackground = true }.Start();
		}

		private void Search()
		{
			string port = "";
			try
			{
				Executor executor = Executor.GetExecutorInstance("Com" + Tools.Settings.Settings.ComPort, null);
				port = executor.FindDeviceConnectedPort();
			}
			catch (Exception ex)
			{
				_logger.Error("Device search failed", ex);
			}
			finally
			{
				Executor.EndAllDownloadSessions();
			}
			BeginInvoke(new MethodInvoker(delegate { EndSearch(port); }));
		}

		private void EndSearch(string port)
		{
			btnSearch.Enabled = true;
			btnClose.Enabled = true;
			int number = port == "" ? -1 : GetPortNumber(port);
			if (number < 0)
			{
				lblStatus.Text = port == "" ? "No device was found. Check the cable and press Search again." : "A device was found on " + port + ", but that port cannot be stored.";
				return;
			}
			Tools.Settings.Settings.ComPort = number;
			_logger.Info("Device found on port " + port);
			MessageBox.Show(this, "The device was found on " + port + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			DialogResult = DialogResult.OK;
		}

		private void FindDeviceForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The search thread still uses the ports; the form closes once it has ended.
			if (!btnClose.Enabled)
				e.Cancel = true;
		}
	}
}
