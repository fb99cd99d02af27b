/*
 * Options_Load fills the controls from Tools.Settings.Settings and the current log level.
 * btnOK_Click first checks that the data folder can be created, then writes every value back and
 * closes with OK. The static members share the log4net root logger: SetLogLevel changes the root
 * level and saves its name through SettingsBase, and ApplyStoredLogLevel restores that name at
 * startup.
 */
namespace NewCustomerApplication
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using CustomerClasses.Domain.Temperatures;
	using log4net;
	using log4net.Core;
	using log4net.Repository.Hierarchy;
	using NewCustomerApplication.Tools.DateTimeFormats;
	using NewCustomerApplication.Tools.Settings;

	/// <summary>
	/// Tools - Options: data folder, COM port, date and time format, temperature unit and debug
	/// logging. The static members switch the log4net root level, which is stored under
	/// SettingsKeys.LogLevel.
	/// </summary>
	public class Options : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDataFolder;
		private System.Windows.Forms.TextBox txtDataFolder;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblComPort;
		private System.Windows.Forms.NumericUpDown nudComPort;
		private System.Windows.Forms.Label lblDateFormat;
		private System.Windows.Forms.ComboBox cmbDateFormat;
		private System.Windows.Forms.Label lblTimeFormat;
		private System.Windows.Forms.ComboBox cmbTimeFormat;
		private System.Windows.Forms.Label lblTemperature;
		private System.Windows.Forms.ComboBox cmbTemperature;
		private System.Windows.Forms.CheckBox chkDebugLog;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public Options()
		{
			InitializeComponent();
		}

		#region Log level
		private static Hierarchy Repository
		{
			get { return (Hierarchy)LogManager.GetRepository(); }
		}

		public static bool CurrentLogLevelIsDebug()
		{
			Level level = Repository.Root.Level;
			// A null root level counts as not debug. Lower levels are more verbose, so Debug or
			// anything below it makes this true.
			return level != null && level <= Level.Debug;
		}

		public static void ApplyDebugLogLevel()
		{
			// The level is also saved, so debug logging comes back in the next session through
			// ApplyStoredLogLevel.
			SetLogLevel(Level.Debug);
		}

		/// <summary>
		/// Applies the level stored by this dialog or by ApplyDebugLogLevel; call once at start
		/// after log4net is configured. Nothing stored keeps the configured level.
		/// </summary>
		public static void ApplyStoredLogLevel()
		{
			string name = new SettingsBase().GetProperty<string>(SettingsKeys.LogLevel, null);
			// A missing setting or a name unknown to LevelMap gives no level, which leaves the
			// configured root level in place.
			Level level = name == null ? null : Repository.LevelMap[name];
			if (level != null)
				SetRootLevel(level);
		}

		private static void SetLogLevel(Level level)
		{
			SetRootLevel(level);
			// Only the level's name is stored, for example "INFO" for Level.Info, and
			// ApplyStoredLogLevel maps it back through LevelMap.
			new SettingsBase().SetProperty(SettingsKeys.LogLevel, level.Name);
		}

		private static void SetRootLevel(Level level)
		{
			Hierarchy repository = Repository;
			repository.Root.Level = level;
			repository.RaiseConfigurationChanged(EventArgs.Empty);
		}
		#endregion

		#region Designer Code
		private void InitializeComponent()
		{
			this.lblDataFolder = new System.Windows.Forms.Label();
			this.txtDataFolder = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblComPort = new System.Windows.Forms.Label();
			this.nudComPort = new System.Windows.Forms.NumericUpDown();
			this.lblDateFormat = new System.Windows.Forms.Label();
			this.cmbDateFormat = new System.Windows.Forms.ComboBox();
			this.lblTimeFormat = new System.Windows.Forms.Label();
			this.cmbTimeFormat = new System.Windows.Forms.ComboBox();
			this.lblTemperature = new System.Windows.Forms.Label();
			this.cmbTemperature = new System.Windows.Forms.ComboBox();
			this.chkDebugLog = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudComPort)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDataFolder
			// 
			this.lblDataFolder.Location = new System.Drawing.Point(8, 12);
			this.lblDataFolder.Name = "lblDataFolder";
			this.lblDataFolder.Size = new System.Drawing.Size(112, 16);
			this.lblDataFolder.TabIndex = 0;
			this.lblDataFolder.Text = "Default Data Path:";
			// 
			// txtDataFolder
			// 
			this.txtDataFolder.Location = new System.Drawing.Point(128, 8);
			this.txtDataFolder.Name = "txtDataFolder";
			this.txtDataFolder.Size = new System.Drawing.Size(216, 20);
			this.txtDataFolder.TabIndex = 1;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(352, 7);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(32, 22);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lblComPort
			// 
			this.lblComPort.Location = new System.Drawing.Point(8, 40);
			this.lblComPort.Name = "lblComPort";
			this.lblComPort.Size = new System.Drawing.Size(112, 16);
			this.lblComPort.TabIndex = 3;
			this.lblComPort.Text = "COM Port:";
			// 
			// nudComPort
			// 
			this.nudComPort.Location = new System.Drawing.Point(128, 36);
			this.nudComPort.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.nudComPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudComPort.Name = "nudComPort";
			this.nudComPort.Size = new System.Drawing.Size(64, 20);
			this.nudComPort.TabIndex = 4;
			this.nudComPort.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// lblDateFormat
			// 
			this.lblDateFormat.Location = new System.Drawing.Point(8, 68);
			this.lblDateFormat.Name = "lblDateFormat";
			this.lblDateFormat.Size = new System.Drawing.Size(112, 16);
			this.lblDateFormat.TabIndex = 5;
			this.lblDateFormat.Text = "Date Format:";
			// 
			// cmbDateFormat
			// 
			this.cmbDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDateFormat.Items.AddRange(new object[] { "Month first (MM/dd/yyyy)", "Day first (dd.MM.yyyy)" });
			this.cmbDateFormat.Location = new System.Drawing.Point(128, 64);
			this.cmbDateFormat.Name = "cmbDateFormat";
			this.cmbDateFormat.Size = new System.Drawing.Size(176, 21);
			this.cmbDateFormat.TabIndex = 6;
			// 
			// lblTimeFormat
			// 
			this.lblTimeFormat.Location = new System.Drawing.Point(8, 96);
			this.lblTimeFormat.Name = "lblTimeFormat";
			this.lblTimeFormat.Size = new System.Drawing.Size(112, 16);
			this.lblTimeFormat.TabIndex = 7;
			this.lblTimeFormat.Text = "Time Format:";
			// 
			// cmbTimeFormat
			// 
			this.cmbTimeFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTimeFormat.Items.AddRange(new object[] { "12 hours (AM/PM)", "24 hours" });
			this.cmbTimeFormat.Location = new System.Drawing.Point(128, 92);
			this.cmbTimeFormat.Name = "cmbTimeFormat";
			this.cmbTimeFormat.Size = new System.Drawing.Size(176, 21);
			this.cmbTimeFormat.TabIndex = 8;
			// 
			// lblTemperature
			// 
			this.lblTemperature.Location = new System.Drawing.Point(8, 124);
			this.lblTemperature.Name = "lblTemperature";
			this.lblTemperature.Size = new System.Drawing.Size(112, 16);
			this.lblTemperature.TabIndex = 9;
			this.lblTemperature.Text = "Temperature:";
			// 
			// cmbTemperature
			// 
			this.cmbTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTemperature.Items.AddRange(new object[] { "Fahrenheit", "Celsius" });
			this.cmbTemperature.Location = new System.Drawing.Point(128, 120);
			this.cmbTemperature.Name = "cmbTemperature";
			this.cmbTemperature.Size = new System.Drawing.Size(176, 21);
			this.cmbTemperature.TabIndex = 10;
			// 
			// chkDebugLog
			// 
			this.chkDebugLog.Location = new System.Drawing.Point(128, 148);
			this.chkDebugLog.Name = "chkDebugLog";
			this.chkDebugLog.Size = new System.Drawing.Size(200, 20);
			this.chkDebugLog.TabIndex = 11;
			this.chkDebugLog.Text = "Detailed (debug) log";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(216, 180);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 12;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(304, 180);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "Cancel";
			// 
			// Options
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 212);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.chkDebugLog);
			this.Controls.Add(this.cmbTemperature);
			this.Controls.Add(this.lblTemperature);
			this.Controls.Add(this.cmbTimeFormat);
			this.Controls.Add(this.lblTimeFormat);
			this.Controls.Add(this.cmbDateFormat);
			this.Controls.Add(this.lblDateFormat);
			this.Controls.Add(this.nudComPort);
			this.Controls.Add(this.lblComPort);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtDataFolder);
			this.Controls.Add(this.lblDataFolder);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.Load += new System.EventHandler(this.Options_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudComPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Options_Load(object sender, EventArgs e)
		{
			txtDataFolder.Text = Tools.Settings.Settings.DataFolder;
			// NumericUpDown.Value throws outside Minimum..Maximum, so the stored port is clamped
			// to 1..255 first: 0 becomes 1 and 300 becomes 255.
			nudComPort.Value = Math.Max(nudComPort.Minimum, Math.Min(nudComPort.Maximum, Tools.Settings.Settings.ComPort));
			// In each combo, index 1 is the second listed choice, and any other stored value
			// selects index 0.
			cmbDateFormat.SelectedIndex = Tools.Settings.Settings.DateTimeFormat == DateTimeState.DayFirst ? 1 : 0;
			cmbTimeFormat.SelectedIndex = Tools.Settings.Settings.TimeFormat == HourState.Military ? 1 : 0;
			cmbTemperature.SelectedIndex = Tools.Settings.Settings.TemperatureState == TemperatureState.Celsius ? 1 : 0;
			chkDebugLog.Checked = CurrentLogLevelIsDebug();
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.SelectedPath = txtDataFolder.Text;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					txtDataFolder.Text = dialog.SelectedPath;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string dataFolder = txtDataFolder.Text.Trim();
			try
			{
				// This creates the folder and any missing parents and does nothing if it already
				// exists. An empty or invalid path throws, and the return keeps the dialog open
				// because DialogResult is still unset.
				Directory.CreateDirectory(dataFolder);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "The data path cannot be used: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Tools.Settings.Settings.DataFolder = dataFolder;
			Tools.Settings.Settings.ComPort = (int)nudComPort.Value;
			Tools.Settings.Settings.DateTimeFormat = cmbDateFormat.SelectedIndex == 1 ? DateTimeState.DayFirst : DateTimeState.MonthFirst;
			Tools.Settings.Settings.TimeFormat = cmbTimeFormat.SelectedIndex == 1 ? HourState.Military : HourState.AM_PM;
			TemperatureState temperatureState = cmbTemperature.SelectedIndex == 1 ? TemperatureState.Celsius : TemperatureState.Fahrenheit;
			Tools.Settings.Settings.TemperatureState = temperatureState;
			// Values format by the static unit, so the new unit applies at once; the caller
			// rebinds its views after OK.
			Temperature.ChangeState(temperatureState);
			// The level is written only when the checkbox changed, so a level set elsewhere, such
			// as Warn, is not replaced with Info on every OK.
			if (chkDebugLog.Checked != CurrentLogLevelIsDebug())
				SetLogLevel(chkDebugLog.Checked ? Level.Debug : Level.Info);
			// btnOK has no DialogResult of its own, so this assignment is what closes the dialog,
			// and it happens only after every setting is saved.
			DialogResult = DialogResult.OK;
		}
	}
}
