/*
 * Edits a data-logger setup that the caller loads into the public controls and fields before
 * ShowDialog and reads back after OK. The layout is built by helper methods that also add each
 * control to the form. Each range text box is paired with a list of -128..127: picking an item
 * writes the box, and Locate selects the box's value in its list. Load copies the three
 * advanced-alarm fields into their controls and syncs their enabled state. OK checks the serial
 * number and the range and copies those three fields back.
 */
namespace NewCustomerApplication
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Edits the data-logger setup: serial number, sample interval, cooldown, one low/high range,
	/// beeper, TvsT (RF), alarm, advanced alarm and the two name strings. CommonActions fills the
	/// public members from the device before ShowDialog and reads them back after OK.
	/// </summary>
	public class SetupDataLoggerDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// These three are copied into the controls only in Load and back only on a successful OK,
		/// so they must be set before ShowDialog.
		/// </summary>
		public int DLsamplescount;
		public bool DLusetoprange;
		public bool DLusebottomrange;

		public System.Windows.Forms.TextBox txtSerialNumber;
		public System.Windows.Forms.TextBox txtDLFirstFrom;
		public System.Windows.Forms.TextBox txtDLFirstTo;
		public System.Windows.Forms.TextBox tbFirstString;
		public System.Windows.Forms.TextBox tbSecondString;
		public System.Windows.Forms.RadioButton rbDLBeeperEnabled;
		public System.Windows.Forms.RadioButton rbDLBeeperDisable;
		public System.Windows.Forms.RadioButton rbTvsTEnable;
		public System.Windows.Forms.RadioButton rbTvsTDisable;
		public System.Windows.Forms.RadioButton rbAlarmEnabled;
		public System.Windows.Forms.RadioButton rbAlarmDisabled;
		public System.Windows.Forms.CheckBox cbDLUseAdvancedAlarm;

		private System.Windows.Forms.ListBox lstFirstFrom;
		private System.Windows.Forms.ListBox lstFirstTo;
		private System.Windows.Forms.NumericUpDown nudMinutes;
		private System.Windows.Forms.NumericUpDown nudCoolDown;
		private System.Windows.Forms.NumericUpDown nudSamplesCount;
		private System.Windows.Forms.CheckBox chkTopRange;
		private System.Windows.Forms.CheckBox chkBottomRange;
		private System.Windows.Forms.GroupBox grpBeeper;
		private System.Windows.Forms.GroupBox grpTvsT;
		private System.Windows.Forms.GroupBox grpAlarm;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public SetupDataLoggerDlg()
		{
			InitializeComponent();
			// The lists get 256 entries, with index 0 holding "-128", so an item's index is its
			// temperature plus 128; Locate finds items by their text.
			for (int temperature = -128; temperature <= 127; temperature++)
			{
				lstFirstFrom.Items.Add(temperature.ToString());
				lstFirstTo.Items.Add(temperature.ToString());
			}
		}

		#region Designer Code
		private Label NewLabel(string text, int x, int y, int width)
		{
			Label label = new Label();
			// Moving the label down 4 aligns its text with the 20-pixel-high box on the same row.
			label.Location = new System.Drawing.Point(x, y + 4);
			label.Size = new System.Drawing.Size(width, 16);
			label.Text = text;
			this.Controls.Add(label);
			return label;
		}

		private TextBox NewTextBox(string name, int x, int y, int width, int maxLength)
		{
			TextBox box = new TextBox();
			box.Location = new System.Drawing.Point(x, y);
			box.MaxLength = maxLength;
			box.Name = name;
			box.Size = new System.Drawing.Size(width, 20);
			this.Controls.Add(box);
			return box;
		}

		private NumericUpDown NewNumber(string name, int x, int y, int minimum, int maximum)
		{
			NumericUpDown box = new NumericUpDown();
			box.Location = new System.Drawing.Point(x, y);
			box.Maximum = new decimal(maximum);
			box.Minimum = new decimal(minimum);
			box.Name = name;
			box.Size = new System.Drawing.Size(72, 20);
			this.Controls.Add(box);
			return box;
		}

		private ListBox NewPicker(string name, int x, int y)
		{
			ListBox list = new ListBox();
			list.Location = new System.Drawing.Point(x, y);
			list.Name = name;
			list.Size = new System.Drawing.Size(72, 82);
			// Both pickers share one handler, which tells them apart by sender.
			list.SelectedIndexChanged += new System.EventHandler(this.picker_SelectedIndexChanged);
			this.Controls.Add(list);
			return list;
		}

		/// <summary>
		/// Both radio buttons are returned through out parameters; every group sits on the row at y
		/// 168.
		/// </summary>
		private GroupBox NewPair(string name, string text, int x, out RadioButton enabled, out RadioButton disabled)
		{
			GroupBox group = new GroupBox();
			enabled = new RadioButton();
			disabled = new RadioButton();
			enabled.Location = new System.Drawing.Point(8, 18);
			enabled.Size = new System.Drawing.Size(60, 20);
			enabled.Text = "On";
			disabled.Location = new System.Drawing.Point(70, 18);
			disabled.Size = new System.Drawing.Size(60, 20);
			disabled.Text = "Off";
			group.Controls.Add(enabled);
			group.Controls.Add(disabled);
			group.Location = new System.Drawing.Point(x, 168);
			group.Name = name;
			group.Size = new System.Drawing.Size(136, 44);
			group.Text = text;
			this.Controls.Add(group);
			return group;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			NewLabel("Serial Number:", 8, 8, 120);
			this.txtSerialNumber = NewTextBox("txtSerialNumber", 136, 8, 120, 10);
			NewLabel("Sample interval (min):", 8, 36, 120);
			this.nudMinutes = NewNumber("nudMinutes", 136, 36, 1, 255);
			NewLabel("Cooldown (min):", 232, 36, 96);
			this.nudCoolDown = NewNumber("nudCoolDown", 336, 36, 0, 255);
			NewLabel("Low:", 8, 68, 40);
			this.txtDLFirstFrom = NewTextBox("txtDLFirstFrom", 56, 68, 72, 4);
			this.lstFirstFrom = NewPicker("lstFirstFrom", 136, 68);
			NewLabel("High:", 224, 68, 40);
			this.txtDLFirstTo = NewTextBox("txtDLFirstTo", 264, 68, 72, 4);
			this.lstFirstTo = NewPicker("lstFirstTo", 344, 68);
			this.grpBeeper = NewPair("grpBeeper", "Beeper", 8, out this.rbDLBeeperEnabled, out this.rbDLBeeperDisable);
			this.grpTvsT = NewPair("grpTvsT", "TvsT / RF", 146, out this.rbTvsTEnable, out this.rbTvsTDisable);
			this.grpAlarm = NewPair("grpAlarm", "Alarm", 284, out this.rbAlarmEnabled, out this.rbAlarmDisabled);
			// 
			// cbDLUseAdvancedAlarm
			// 
			this.cbDLUseAdvancedAlarm = new System.Windows.Forms.CheckBox();
			this.cbDLUseAdvancedAlarm.Location = new System.Drawing.Point(8, 222);
			this.cbDLUseAdvancedAlarm.Name = "cbDLUseAdvancedAlarm";
			this.cbDLUseAdvancedAlarm.Size = new System.Drawing.Size(120, 20);
			this.cbDLUseAdvancedAlarm.Text = "Advanced alarm";
			this.cbDLUseAdvancedAlarm.CheckedChanged += new System.EventHandler(this.cbDLUseAdvancedAlarm_CheckedChanged);
			this.Controls.Add(this.cbDLUseAdvancedAlarm);
			// 
			// chkTopRange
			// 
			this.chkTopRange = new System.Windows.Forms.CheckBox();
			this.chkTopRange.Location = new System.Drawing.Point(136, 222);
			this.chkTopRange.Name = "chkTopRange";
			this.chkTopRange.Size = new System.Drawing.Size(64, 20);
			this.chkTopRange.Text = "Top";
			this.Controls.Add(this.chkTopRange);
			// 
			// chkBottomRange
			// 
			this.chkBottomRange = new System.Windows.Forms.CheckBox();
			this.chkBottomRange.Location = new System.Drawing.Point(200, 222);
			this.chkBottomRange.Name = "chkBottomRange";
			this.chkBottomRange.Size = new System.Drawing.Size(72, 20);
			this.chkBottomRange.Text = "Bottom";
			this.Controls.Add(this.chkBottomRange);
			NewLabel("Samples:", 280, 222, 56);
			this.nudSamplesCount = NewNumber("nudSamplesCount", 336, 222, 0, 65535);
			NewLabel("Name 1:", 8, 254, 120);
			this.tbFirstString = NewTextBox("tbFirstString", 136, 254, 272, 31);
			NewLabel("Name 2:", 8, 282, 120);
			this.tbSecondString = NewTextBox("tbSecondString", 136, 282, 272, 31);
			// 
			// btnOK
			// 
			this.btnOK = new System.Windows.Forms.Button();
			this.btnOK.Location = new System.Drawing.Point(240, 316);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.Controls.Add(this.btnOK);
			// 
			// btnCancel
			// 
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(328, 316);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.Text = "Cancel";
			this.Controls.Add(this.btnCancel);
			// 
			// SetupDataLoggerDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(424, 348);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetupDataLoggerDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Setup Data Logger";
			this.Load += new System.EventHandler(this.SetupDataLoggerDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void SetCoolDownTime(byte minutes)
		{
			// A byte never exceeds 255 or falls below 0, so the value always fits the box's range.
			nudCoolDown.Value = minutes;
		}

		public byte GetCoolDownTime()
		{
			return (byte)nudCoolDown.Value;
		}

		public void SetDataLoggerMinutes(byte minutes)
		{
			// The box minimum is 1, so a 0 from the device is shown as 1.
			nudMinutes.Value = Math.Max(nudMinutes.Minimum, minutes);
		}

		public byte GetDataLoggerMinutes()
		{
			return (byte)nudMinutes.Value;
		}

		/// <summary>
		/// Selects the text box's value in the picker list next to it.
		/// </summary>
		public void Locate(TextBox textBox)
		{
			// Any box other than txtDLFirstFrom is treated as the high box.
			ListBox picker = textBox == txtDLFirstFrom ? lstFirstFrom : lstFirstTo;
			// For example, " 25 " is trimmed to "25" and selected; text not in the list gives -1,
			// which clears the selection.
			picker.SelectedIndex = picker.Items.IndexOf(textBox.Text.Trim());
		}

		private void picker_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListBox picker = (ListBox)sender;
			TextBox textBox = picker == lstFirstFrom ? txtDLFirstFrom : txtDLFirstTo;
			// SelectedItem is null after the selection is cleared, for example by Locate finding
			// no match, and the typed text is left unchanged.
			if (picker.SelectedItem != null)
				textBox.Text = (string)picker.SelectedItem;
		}

		private void SetupDataLoggerDlg_Load(object sender, EventArgs e)
		{
			chkTopRange.Checked = DLusetoprange;
			chkBottomRange.Checked = DLusebottomrange;
			// Clamped so that a count outside 0..65535 does not throw when assigned.
			nudSamplesCount.Value = Math.Max(nudSamplesCount.Minimum, Math.Min(nudSamplesCount.Maximum, DLsamplescount));
			// CheckedChanged fires only on a change, so the handler is called directly to sync the
			// enabled state even when the box stays unchecked.
			cbDLUseAdvancedAlarm_CheckedChanged(this, EventArgs.Empty);
		}

		private void cbDLUseAdvancedAlarm_CheckedChanged(object sender, EventArgs e)
		{
			chkTopRange.Enabled = cbDLUseAdvancedAlarm.Checked;
			chkBottomRange.Enabled = cbDLUseAdvancedAlarm.Checked;
			nudSamplesCount.Enabled = cbDLUseAdvancedAlarm.Checked;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			long serial;
			// "-5" parses but is refused; "007" passes, and the text box keeps it as typed.
			if (!long.TryParse(txtSerialNumber.Text.Trim(), out serial) || serial < 0)
			{
				MessageBox.Show(this, "Serial number is not valid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			int low, high;
			// Low must be strictly below High, so 10 and 10 are refused; int.TryParse's default
			// style already allows surrounding spaces.
			if (!int.TryParse(txtDLFirstFrom.Text, out low) || !int.TryParse(txtDLFirstTo.Text, out high) || low >= high || low < -128 || high > 127)
			{
				MessageBox.Show(this, "The range is not valid: Low must be below High, both between -128 and 127.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// These are copied even when the advanced alarm is off, since disabled controls keep
			// their values.
			DLusetoprange = chkTopRange.Checked;
			DLusebottomrange = chkBottomRange.Checked;
			DLsamplescount = (int)nudSamplesCount.Value;
			DialogResult = DialogResult.OK;
		}
	}
}
