/*
 * A toolbar control whose buttons turn clicks into public events for the host form, plus a combo
 * box and add/remove buttons for overlayed recorders. Most click handlers only pass the matching
 * event to RaiseEvent. The temperature button also flips the shared temperature state and relabels
 * itself, and the show-after-stop button flips a private flag that the host reads through
 * ShowAfterStop. The first layout pass after the handle exists starts a one-time background
 * version check, which sets the update button's visibility through Invoke. A three-second timer
 * makes that button blink while it is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.Remoting.Messaging;

using NewCustomerApplication.Tools;
using Language = NewCustomerApplication.Tools.Language;
using Settings = NewCustomerApplication.Tools.Settings;
using log4net;

namespace NewCustomerApplication.Controls
{
	public class TopButtons : UserControl
	{
		private static ILog _logger = LogManager.GetLogger(typeof(TopButtons));
		
		public event EventHandler BindChanged;
		public event EventHandler DownloadClick;
		public event EventHandler ViewClick;
		public event EventHandler RangesClick;
		public event EventHandler PrintClick;
		public event EventHandler SendClick;
		public event EventHandler ShowAfterStopClick;
		public event EventHandler RemoveDeviceClick;
		public event EventHandler RecorderChanged;
		public event EventHandler ChangeUSDARecommendations;
		private bool _showAfterStop;

		private System.Windows.Forms.Button buttonSelectUSDA;
		private System.Windows.Forms.Button buttonShowAfterStop;
		private System.Windows.Forms.Button buttonSend;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.Button buttonRanges;
		private System.Windows.Forms.Button buttonTemperature;
		private System.Windows.Forms.Button buttonView;
		private System.Windows.Forms.Button buttonDownload;
		private System.Windows.Forms.ImageList bigImages;
		private Controls.ColoredGroupBox groupBoxOverlayedRecorders;
		public System.Windows.Forms.ComboBox comboBoxbRecorders;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Timer timer1;
		private IContainer components;

		public TopButtons()
		{
			InitializeComponent();

			// This static setting turns off the cross-thread access check for every control in the
			// process, not only this one.
			Control.CheckForIllegalCrossThreadCalls = false;

			// Outside the Visual Studio process the update button starts hidden and appears only
			// if the version check reports a new version.
			if (System.Diagnostics.Process.GetCurrentProcess().ProcessName != "devenv")
			{
				btnUpdate.Visible = false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopButtons));
			this.buttonShowAfterStop = new System.Windows.Forms.Button();
			this.bigImages = new System.Windows.Forms.ImageList(this.components);
			this.buttonSend = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonRanges = new System.Windows.Forms.Button();
			this.buttonTemperature = new System.Windows.Forms.Button();
			this.buttonView = new System.Windows.Forms.Button();
			this.buttonDownload = new System.Windows.Forms.Button();
			this.buttonSelectUSDA = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.groupBoxOverlayedRecorders = new NewCustomerApplication.Controls.ColoredGroupBox();
			this.comboBoxbRecorders = new System.Windows.Forms.ComboBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.groupBoxOverlayedRecorders.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonShowAfterStop
			// 
			this.buttonShowAfterStop.ImageIndex = 14;
			this.buttonShowAfterStop.ImageList = this.bigImages;
			this.buttonShowAfterStop.Location = new System.Drawing.Point(638, 8);
			this.buttonShowAfterStop.Name = "buttonShowAfterStop";
			this.buttonShowAfterStop.Size = new System.Drawing.Size(96, 48);
			this.buttonShowAfterStop.TabIndex = 13;
			this.buttonShowAfterStop.Text = "Show After Stop";
			this.buttonShowAfterStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonShowAfterStop.Click += new System.EventHandler(this.buttonShowAfterStop_Click);
			// 
			// bigImages
			// 
			this.bigImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("bigImages.ImageStream")));
			this.bigImages.TransparentColor = System.Drawing.Color.Transparent;
			this.bigImages.Images.SetKeyName(0, "");
			this.bigImages.Images.SetKeyName(1, "");
			this.bigImages.Images.SetKeyName(2, "");
			this.bigImages.Images.SetKeyName(3, "");
			this.bigImages.Images.SetKeyName(4, "");
			this.bigImages.Images.SetKeyName(5, "");
			this.bigImages.Images.SetKeyName(6, "");
			this.bigImages.Images.SetKeyName(7, "");
			this.bigImages.Images.SetKeyName(8, "");
			this.bigImages.Images.SetKeyName(9, "");
			this.bigImages.Images.SetKeyName(10, "");
			this.bigImages.Images.SetKeyName(11, "");
			this.bigImages.Images.SetKeyName(12, "");
			this.bigImages.Images.SetKeyName(13, "");
			this.bigImages.Images.SetKeyName(14, "");
			this.bigImages.Images.SetKeyName(15, "");
			this.bigImages.Images.SetKeyName(16, "");
			this.bigImages.Images.SetKeyName(17, "");
			// 
			// buttonSend
			// 
			this.buttonSend.Image = ((System.Drawing.Image)(resources.GetObject("buttonSend.Image")));
			this.buttonSend.Location = new System.Drawing.Point(578, 8);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(55, 48);
			this.buttonSend.TabIndex = 12;
			this.buttonSend.Text = "Send";
			this.buttonSend.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrint.Image")));
			this.buttonPrint.Location = new System.Drawing.Point(450, 8);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(128, 48);
			this.buttonPrint.TabIndex = 11;
			this.buttonPrint.Text = "Print Screen as Shown";
			this.buttonPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonRanges
			// 
			this.buttonRanges.Image = ((System.Drawing.Image)(resources.GetObject("buttonRanges.Image")));
			this.buttonRanges.Location = new System.Drawing.Point(298, 8);
			this.buttonRanges.Name = "buttonRanges";
			this.buttonRanges.Size = new System.Drawing.Size(64, 48);
			this.buttonRanges.TabIndex = 10;
			this.buttonRanges.Text = "Ranges";
			this.buttonRanges.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonRanges.Click += new System.EventHandler(this.buttonRanges_Click);
			// 
			// buttonTemperature
			// 
			this.buttonTemperature.Image = ((System.Drawing.Image)(resources.GetObject("buttonTemperature.Image")));
			this.buttonTemperature.Location = new System.Drawing.Point(226, 8);
			this.buttonTemperature.Name = "buttonTemperature";
			this.buttonTemperature.Size = new System.Drawing.Size(72, 48);
			this.buttonTemperature.TabIndex = 9;
			this.buttonTemperature.Text = "Celsius";
			this.buttonTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonTemperature.Click += new System.EventHandler(this.buttonTemperature_Click);
			// 
			// buttonView
			// 
			this.buttonView.Image = ((System.Drawing.Image)(resources.GetObject("buttonView.Image")));
			this.buttonView.Location = new System.Drawing.Point(82, 8);
			this.buttonView.Name = "buttonView";
			this.buttonView.Size = new System.Drawing.Size(144, 48);
			this.buttonView.TabIndex = 8;
			this.buttonView.Text = "View Data/Create Report";
			this.buttonView.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
			// 
			// buttonDownload
			// 
			this.buttonDownload.Image = ((System.Drawing.Image)(resources.GetObject("buttonDownload.Image")));
			this.buttonDownload.Location = new System.Drawing.Point(8, 8);
			this.buttonDownload.Name = "buttonDownload";
			this.buttonDownload.Size = new System.Drawing.Size(70, 48);
			this.buttonDownload.TabIndex = 7;
			this.buttonDownload.Text = "Download";
			this.buttonDownload.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
			// 
			// buttonSelectUSDA
			// 
			this.buttonSelectUSDA.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectUSDA.Image")));
			this.buttonSelectUSDA.Location = new System.Drawing.Point(362, 8);
			this.buttonSelectUSDA.Name = "buttonSelectUSDA";
			this.buttonSelectUSDA.Size = new System.Drawing.Size(88, 48);
			this.buttonSelectUSDA.TabIndex = 14;
			this.buttonSelectUSDA.Text = "USDA Ranges";
			this.buttonSelectUSDA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonSelectUSDA.Click += new System.EventHandler(this.buttonSelectUSDA_Click);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdate.Image")));
			this.btnUpdate.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnUpdate.Location = new System.Drawing.Point(734, 8);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.btnUpdate.Size = new System.Drawing.Size(55, 48);
			this.btnUpdate.TabIndex = 16;
			this.btnUpdate.Text = "Update";
			this.btnUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 3000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// groupBoxOverlayedRecorders
			// 
			this.groupBoxOverlayedRecorders.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.groupBoxOverlayedRecorders.BorderColor = System.Drawing.Color.DarkBlue;
			this.groupBoxOverlayedRecorders.Controls.Add(this.comboBoxbRecorders);
			this.groupBoxOverlayedRecorders.Controls.Add(this.buttonAdd);
			this.groupBoxOverlayedRecorders.Controls.Add(this.buttonRemove);
			this.groupBoxOverlayedRecorders.HeaderColor = System.Drawing.Color.DarkBlue;
			this.groupBoxOverlayedRecorders.Location = new System.Drawing.Point(840, 8);
			this.groupBoxOverlayedRecorders.Name = "groupBoxOverlayedRecorders";
			this.groupBoxOverlayedRecorders.Size = new System.Drawing.Size(127, 48);
			this.groupBoxOverlayedRecorders.TabIndex = 15;
			this.groupBoxOverlayedRecorders.TabStop = false;
			this.groupBoxOverlayedRecorders.Text = "Overlayed Recorders";
			// 
			// comboBoxbRecorders
			// 
			this.comboBoxbRecorders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.comboBoxbRecorders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxbRecorders.ForeColor = System.Drawing.Color.MediumBlue;
			this.comboBoxbRecorders.Location = new System.Drawing.Point(8, 16);
			this.comboBoxbRecorders.Name = "comboBoxbRecorders";
			this.comboBoxbRecorders.Size = new System.Drawing.Size(65, 21);
			this.comboBoxbRecorders.TabIndex = 7;
			this.comboBoxbRecorders.SelectedIndexChanged += new System.EventHandler(this.comboBoxbRecorders_SelectedIndexChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonAdd.ForeColor = System.Drawing.Color.MediumBlue;
			this.buttonAdd.Location = new System.Drawing.Point(80, 17);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(18, 18);
			this.buttonAdd.TabIndex = 8;
			this.buttonAdd.Text = "+";
			this.buttonAdd.Click += new System.EventHandler(this.buttonView_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonRemove.ForeColor = System.Drawing.Color.MediumBlue;
			this.buttonRemove.Location = new System.Drawing.Point(103, 17);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(18, 18);
			this.buttonRemove.TabIndex = 9;
			this.buttonRemove.Text = "x";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// TopButtons
			// 
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.groupBoxOverlayedRecorders);
			this.Controls.Add(this.buttonSelectUSDA);
			this.Controls.Add(this.buttonShowAfterStop);
			this.Controls.Add(this.buttonSend);
			this.Controls.Add(this.buttonPrint);
			this.Controls.Add(this.buttonRanges);
			this.Controls.Add(this.buttonTemperature);
			this.Controls.Add(this.buttonView);
			this.Controls.Add(this.buttonDownload);
			this.Name = "TopButtons";
			this.Size = new System.Drawing.Size(975, 64);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.TopButtons_Layout);
			this.groupBoxOverlayedRecorders.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public bool ShowAfterStop
		{
			get { return _showAfterStop; }
		}

		public Button AddButton
		{
			get { return buttonAdd; }
		}

		public Button RemoveButton
		{
			get { return buttonRemove; }
		}

		public ComboBox RecordersComboBox
		{
			get { return comboBoxbRecorders; }
		}

		/// <summary>
		/// Download, View, Temperature, Add and Update are not touched here, so they stay usable
		/// even when everything else is disabled.
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			buttonRanges.Enabled = enabled;
			buttonPrint.Enabled = enabled;
			buttonSend.Enabled = enabled;
			buttonSelectUSDA.Enabled = enabled;
			buttonShowAfterStop.Enabled = enabled;
			buttonRemove.Enabled = enabled;
			comboBoxbRecorders.Enabled = enabled;
		}

		/// <summary>
		/// The temperature and show-after-stop texts come from their helpers, so they match the
		/// current state as well as the language.
		/// </summary>
		public void BindLanguage()
		{
			SetTemperatureLabel();
			buttonDownload.Text = Language.Language.DOWNLOAD;
			buttonView.Text = Language.Language.VIEW_DATA;
			buttonRanges.Text = Language.Language.RANGES;
			buttonPrint.Text = Language.Language.PRINT;
			buttonSend.Text = Language.Language.SEND;
			this.groupBoxOverlayedRecorders.Text = Language.Language.OVERLAYED_RECORDERS_;
			SetShowAfterStopLabel();
		}

		public void ChangeVisibility(bool visible)
		{
			buttonShowAfterStop.Visible = visible;
		}

		/// <summary>
		/// Reads the shared static state, so every other state than Celsius shows the Fahrenheit
		/// label.
		/// </summary>
		public void SetTemperatureLabel()
		{
			if (CustomerClasses.Domain.Temperatures.Temperature.state == CustomerClasses.Domain.Temperatures.TemperatureState.Celsius)
			{
				buttonTemperature.Text = Language.Language.CELSIUS;
			}
			else
			{
				buttonTemperature.Text = Language.Language.FAHRENHEIT;
			}
		}

		/// <summary>
		/// The indexes point into bigImages; index 14 is also the designer's starting image, which
		/// matches the flag's default of false.
		/// </summary>
		public void SetShowAfterStopLabel()
		{
			if (_showAfterStop)
			{
				buttonShowAfterStop.Image = bigImages.Images[13];
				buttonShowAfterStop.Text = Language.Language.HIDE_AFTER_STOP;
			}
			else
			{
				buttonShowAfterStop.Image = bigImages.Images[14];
				buttonShowAfterStop.Text = Language.Language.SHOW_AFTER_STOP;
			}
		}

		/// <summary>
		/// Taking the delegate as a parameter means the null check and the call use the same value;
		/// with no subscribers nothing happens.
		/// </summary>
		private void RaiseEvent(EventHandler raisedEvent)
		{
			if (raisedEvent != null)
			{
				raisedEvent(this, new EventArgs());
			}
		}

		private void buttonTemperature_Click(object sender, System.EventArgs e)
		{
			CustomerClasses.Domain.Temperatures.Temperature.ChangeState();
			SetTemperatureLabel();

			RaiseEvent(BindChanged);
		}

		private void buttonDownload_Click(object sender, System.EventArgs e)
		{
			RaiseEvent(DownloadClick);
		}

		/// <summary>
		/// The "+" button is also wired to this handler, so both buttons raise ViewClick.
		/// </summary>
		private void buttonView_Click(object sender, System.EventArgs e)
		{
			RaiseEvent(ViewClick);
		}

		private void buttonRanges_Click(object sender, System.EventArgs e)
		{
			RaiseEvent(RangesClick);
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			RaiseEvent(PrintClick);
		}

		private void buttonSend_Click(object sender, System.EventArgs e)
		{
			RaiseEvent(SendClick);
		}

		/// <summary>
		/// The flag flips before the event, so handlers reading ShowAfterStop see the new value.
		/// The button label is not refreshed here, so the host must call SetShowAfterStopLabel or
		/// BindLanguage.
		/// </summary>
		private void buttonShowAfterStop_Click(object sender, System.EventArgs e)
		{
			_showAfterStop = !_showAfterStop;
			RaiseEvent(ShowAfterStopClick);
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			RaiseEvent(RemoveDeviceClick);
		}

		private void comboBoxbRecorders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RaiseEvent(RecorderChanged);
		}

		private void buttonSelectUSDA_Click(object sender, EventArgs e)
		{
			RaiseEvent(ChangeUSDARecommendations);
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
			// Calls the static CommonActions method, not the private check below, so the once-only
			// flag does not apply.
			CommonActions.CheckForNewVersion();
		}

		/// <summary>
		/// Every 3000 ms the image is removed, the UI thread sleeps for 500 ms, and the image is
		/// put back, which makes the button blink.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if ((System.Diagnostics.Process.GetCurrentProcess().ProcessName != "devenv") &&(btnUpdate.Visible == true))
			{
				Image im = btnUpdate.Image;
				btnUpdate.Image = null;
				btnUpdate.Refresh();
				Thread.Sleep(500);
				btnUpdate.Image = im;
				btnUpdate.Refresh();
			}
		}

		/// <summary>
		/// Set once and never reset, so each instance checks at most once.
		/// </summary>
		private bool _newVersionAlreadyChecked;

		/// <summary>
		/// Checks for a new version. Method is asynchronious to avoid hangs due to no network connection
		/// </summary>
		private void CheckForNewVersion()
		{
			if (_newVersionAlreadyChecked) //Check for new version only once
				return;
			_newVersionAlreadyChecked = true;
			// Returns a two-element array of availability and location. Only the availability flag
			// is read later.
			CustFunc<object> invoker = () =>
			{
				string newVersionLocation;
				bool isNewVersionAvailable = CommonActions.IsNewVersionIsAvailable(out newVersionLocation);
				return new object[] { isNewVersionAvailable, newVersionLocation };
			};
			// The delegate runs on a pool thread and so does the callback. That is why visibility
			// is set through Invoke, which needs the window handle that the Layout handler waits
			// for.
			invoker.BeginInvoke(ar =>
			{
				var res = ((CustFunc<object>)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar) as object[];
				// If the result is missing or has a different length, the button's visibility is
				// left unchanged.
				if (res != null && res.Length == 2)
				{
					Invoke(new Action(() => btnUpdate.Visible = (bool)res[0]));
				}
			}, new object[] { false, "" });
		}
		
		/// <summary>
		/// Layout fires many times, but CheckForNewVersion starts its check only on the first call
		/// that comes once the window handle exists, so its result can be invoked onto the control.
		/// It is skipped inside the Visual Studio designer and when wedge download is allowed.
		/// </summary>
		private void TopButtons_Layout(object sender, LayoutEventArgs e)
		{
			if (IsHandleCreated && (System.Diagnostics.Process.GetCurrentProcess().ProcessName != "devenv") && (!Settings.Settings.AllowWedgeDownload))
			{
				 CheckForNewVersion();
			}
		}
	}
}
