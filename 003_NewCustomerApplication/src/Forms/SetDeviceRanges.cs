/*
 * Shows and writes the recorder's range and beeper settings. The constructor stores the device
 * values in the public fields and picks a state object by recorder type. Load clamps those values
 * into the boxes and then lets the state adjust the form. OK validates the boxes when the panel is
 * visible and copies them into the fields. It then reads the device info, lets the state fill a
 * DefaultSetDataOperation from that info, and executes it. The dialog closes with OK only when the
 * write succeeds.
 */
namespace NewCustomerApplication
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using ElneRix;
	using ElneRix.Operations;
	using NewCustomerApplication.Forms;
	using NewCustomerApplication.Messages;

	/// <summary>
	/// Shows the connected recorder's three low/high ranges and its beeper choice and writes them
	/// back to the device. What is shown and sent depends on the recorder type (the state object).
	/// </summary>
	public class SetDeviceRanges : System.Windows.Forms.Form
	{
		/// <summary>
		/// These are public, like pnlDeviceRanges and rdbBeeperEnable, which puts them within reach
		/// of the state objects that receive this form.
		/// </summary>
		public int firstFrom, firstTo, secondFrom, secondTo, thirdFrom, thirdTo;

		public System.Windows.Forms.Panel pnlDeviceRanges;
		public System.Windows.Forms.RadioButton rdbBeeperEnable;
		private System.Windows.Forms.RadioButton rdbBeeperDisable;
		private System.Windows.Forms.GroupBox grpBeeper;
		private System.Windows.Forms.Label lblLow;
		private System.Windows.Forms.Label lblHigh;
		private System.Windows.Forms.Label lblFirst;
		private System.Windows.Forms.Label lblSecond;
		private System.Windows.Forms.Label lblThird;
		private System.Windows.Forms.NumericUpDown nudFirstFrom;
		private System.Windows.Forms.NumericUpDown nudFirstTo;
		private System.Windows.Forms.NumericUpDown nudSecondFrom;
		private System.Windows.Forms.NumericUpDown nudSecondTo;
		private System.Windows.Forms.NumericUpDown nudThirdFrom;
		private System.Windows.Forms.NumericUpDown nudThirdTo;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Chosen once in the constructor; it is called in Load and again between the info read and
		/// the write.
		/// </summary>
		private BaseSetDeviceRangeFormState _state;

		/// <summary>
		/// reusable is not used: CommonActions.SetRanges passes false, having already stopped for
		/// reusable recorders.
		/// </summary>
		public SetDeviceRanges(ElneRix.RecorderType.RecorderType recorderType, bool isBeeperEnabled, int lowTemp1, int highTemp1, int lowTemp2, int highTemp2, int lowTemp3, int highTemp3, bool reusable)
		{
			InitializeComponent();
			rdbBeeperEnable.Checked = isBeeperEnabled;
			rdbBeeperDisable.Checked = !isBeeperEnabled;
			firstFrom = lowTemp1;
			firstTo = highTemp1;
			secondFrom = lowTemp2;
			secondTo = highTemp2;
			thirdFrom = lowTemp3;
			thirdTo = highTemp3;

			// ELNERIX2 and SmartCheck get their own states; every other recorder type gets the
			// single-range state.
			switch (recorderType)
			{
				case ElneRix.RecorderType.RecorderType.ELNERIX2:
					_state = new ElneRixRangeFormState(this);
					break;
				case ElneRix.RecorderType.RecorderType.SmartCheck:
					_state = new SCRangeFormState(this);
					break;
				default:
					_state = new SingleRangeFormState(this);
					break;
			}
		}

		#region Designer Code
		private NumericUpDown NewRangeBox(string name, int x, int y, int tabIndex)
		{
			NumericUpDown box = new NumericUpDown();
			box.Location = new System.Drawing.Point(x, y);
			// Each box covers -128 to 127, the range of a signed byte.
			box.Maximum = new decimal(127);
			box.Minimum = new decimal(-128);
			box.Name = name;
			box.Size = new System.Drawing.Size(64, 20);
			box.TabIndex = tabIndex;
			return box;
		}

		private Label NewLabel(string name, string text, int x, int y)
		{
			Label label = new Label();
			label.Location = new System.Drawing.Point(x, y);
			label.Name = name;
			label.Size = new System.Drawing.Size(72, 16);
			label.Text = text;
			return label;
		}

		private void InitializeComponent()
		{
			this.grpBeeper = new System.Windows.Forms.GroupBox();
			this.rdbBeeperEnable = new System.Windows.Forms.RadioButton();
			this.rdbBeeperDisable = new System.Windows.Forms.RadioButton();
			this.pnlDeviceRanges = new System.Windows.Forms.Panel();
			this.lblLow = NewLabel("lblLow", "Low", 88, 4);
			this.lblHigh = NewLabel("lblHigh", "High", 168, 4);
			this.lblFirst = NewLabel("lblFirst", "Range 1:", 8, 26);
			this.lblSecond = NewLabel("lblSecond", "Range 2:", 8, 54);
			this.lblThird = NewLabel("lblThird", "Range 3:", 8, 82);
			this.nudFirstFrom = NewRangeBox("nudFirstFrom", 88, 24, 0);
			this.nudFirstTo = NewRangeBox("nudFirstTo", 168, 24, 1);
			this.nudSecondFrom = NewRangeBox("nudSecondFrom", 88, 52, 2);
			this.nudSecondTo = NewRangeBox("nudSecondTo", 168, 52, 3);
			this.nudThirdFrom = NewRangeBox("nudThirdFrom", 88, 80, 4);
			this.nudThirdTo = NewRangeBox("nudThirdTo", 168, 80, 5);
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpBeeper.SuspendLayout();
			this.pnlDeviceRanges.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpBeeper
			// 
			this.grpBeeper.Controls.Add(this.rdbBeeperEnable);
			this.grpBeeper.Controls.Add(this.rdbBeeperDisable);
			this.grpBeeper.Location = new System.Drawing.Point(8, 4);
			this.grpBeeper.Name = "grpBeeper";
			this.grpBeeper.Size = new System.Drawing.Size(264, 44);
			this.grpBeeper.TabIndex = 0;
			this.grpBeeper.TabStop = false;
			this.grpBeeper.Text = "Beeper";
			// 
			// rdbBeeperEnable
			// 
			this.rdbBeeperEnable.Location = new System.Drawing.Point(12, 18);
			this.rdbBeeperEnable.Name = "rdbBeeperEnable";
			this.rdbBeeperEnable.Size = new System.Drawing.Size(100, 20);
			this.rdbBeeperEnable.TabIndex = 0;
			this.rdbBeeperEnable.Text = "Enabled";
			// 
			// rdbBeeperDisable
			// 
			this.rdbBeeperDisable.Location = new System.Drawing.Point(132, 18);
			this.rdbBeeperDisable.Name = "rdbBeeperDisable";
			this.rdbBeeperDisable.Size = new System.Drawing.Size(100, 20);
			this.rdbBeeperDisable.TabIndex = 1;
			this.rdbBeeperDisable.Text = "Disabled";
			// 
			// pnlDeviceRanges
			// 
			this.pnlDeviceRanges.Controls.Add(this.lblLow);
			this.pnlDeviceRanges.Controls.Add(this.lblHigh);
			this.pnlDeviceRanges.Controls.Add(this.lblFirst);
			this.pnlDeviceRanges.Controls.Add(this.lblSecond);
			this.pnlDeviceRanges.Controls.Add(this.lblThird);
			this.pnlDeviceRanges.Controls.Add(this.nudFirstFrom);
			this.pnlDeviceRanges.Controls.Add(this.nudFirstTo);
			this.pnlDeviceRanges.Controls.Add(this.nudSecondFrom);
			this.pnlDeviceRanges.Controls.Add(this.nudSecondTo);
			this.pnlDeviceRanges.Controls.Add(this.nudThirdFrom);
			this.pnlDeviceRanges.Controls.Add(this.nudThirdTo);
			this.pnlDeviceRanges.Location = new System.Drawing.Point(8, 52);
			this.pnlDeviceRanges.Name = "pnlDeviceRanges";
			this.pnlDeviceRanges.Size = new System.Drawing.Size(264, 108);
			this.pnlDeviceRanges.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(104, 168);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 168);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// SetDeviceRanges
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(280, 200);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.pnlDeviceRanges);
			this.Controls.Add(this.grpBeeper);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetDeviceRanges";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set Device Ranges";
			this.Load += new System.EventHandler(this.SetDeviceRanges_Load);
			this.grpBeeper.ResumeLayout(false);
			this.pnlDeviceRanges.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private static decimal Clamp(NumericUpDown box, int value)
		{
			// Assigning a value outside Minimum..Maximum to a NumericUpDown throws, so device
			// values are clamped first; for example, 200 becomes 127 and -300 becomes -128.
			return Math.Max(box.Minimum, Math.Min(box.Maximum, value));
		}

		private void SetDeviceRanges_Load(object sender, EventArgs e)
		{
			nudFirstFrom.Value = Clamp(nudFirstFrom, firstFrom);
			nudFirstTo.Value = Clamp(nudFirstTo, firstTo);
			nudSecondFrom.Value = Clamp(nudSecondFrom, secondFrom);
			nudSecondTo.Value = Clamp(nudSecondTo, secondTo);
			nudThirdFrom.Value = Clamp(nudThirdFrom, thirdFrom);
			nudThirdTo.Value = Clamp(nudThirdTo, thirdTo);
			// Runs after the boxes are filled, so the state sees the form with its values in
			// place.
			_state.Load();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// While the panel is hidden the fields keep the values the form was opened with.
			if (pnlDeviceRanges.Visible)
			{
				// A low value equal to its high value is accepted; only a low value above its high
				// value is refused.
				if (nudFirstFrom.Value > nudFirstTo.Value || nudSecondFrom.Value > nudSecondTo.Value || nudThirdFrom.Value > nudThirdTo.Value)
				{
					AppMessages.ShowError("A low value must not be above its high value.");
					return;
				}
				// The boxes have no decimal places, so these casts lose nothing.
				firstFrom = (int)nudFirstFrom.Value;
				firstTo = (int)nudFirstTo.Value;
				secondFrom = (int)nudSecondFrom.Value;
				secondTo = (int)nudSecondTo.Value;
				thirdFrom = (int)nudThirdFrom.Value;
				thirdTo = (int)nudThirdTo.Value;
			}

			bool isSuccess = false;
			try
			{
				// A new session is opened on every OK click and ended in the finally block.
				Executor executor = Executor.GetExecutorInstance("Com" + Tools.Settings.Settings.ComPort, new PrintStatusDelegate(AppMessages.ShowMessage));
				executor.TrySetCheckSumXORNumber();
				// The samples are not needed: the configuration reuses the trip settings, serial
				// number and type read here.
				GetInfoOperation infoOp = new GetInfoOperation(new PrintStatusDelegate(AppMessages.ShowMessage), false);
				// If the info read fails, the write never runs and isSuccess stays false.
				if (executor.Execute(infoOp))
				{
					DefaultSetDataOperation setData = new DefaultSetDataOperation();
					// The per-type step that prepares setData from what was just read.
					_state.EndGettingInfo(infoOp, setData);
					isSuccess = executor.Execute(setData);
				}
			}
			finally
			{
				// There is no catch here, so an exception still propagates, but only after the
				// message is hidden and the session is ended.
				AppMessages.HideMessage();
				Executor.EndAllDownloadSessions();
			}

			if (isSuccess)
			{
				AppMessages.ShowExclamation("The device ranges are set.", this);
				DialogResult = DialogResult.OK;
			}
			else
			{
				// The form stays open so the user can retry after checking the connection.
				AppMessages.ShowError("The device ranges were not set. Check the connection to the device.");
			}
		}
	}
}
