/*
 * A fixed-size dialog with a progress bar and a status label that reports on work done by an
 * IRunnable. When the form loads it passes itself to that runnable's StartAction, so the work can
 * call back through the progress and status interfaces. The public methods run their updates on
 * the form's thread through Invoke and do nothing until the window handle exists. Hide closes the
 * dialog instead of hiding it.
 */
namespace NewCustomerApplication.Tools.UniversalProgress
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using ElneRix;

	public class UniversalProgress : System.Windows.Forms.Form, 
		ElneRix.IProgressable.IProgressable, ElneRix.IStatusable.IStatusable
	{
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ProgressBar prgStatus;
        /// <summary>
        /// Started from the Load handler with this form as its progress and status target.
        /// </summary>
        private IRunnable _progressProcess = null;

		public UniversalProgress()
		{
			InitializeComponent();
		}

        public UniversalProgress(IRunnable process) : this ()
        {
            _progressProcess = process;
        }

		#region Clear up Code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer Code
		private void InitializeComponent()
		{
			this.prgStatus = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// prgStatus
			// 
			this.prgStatus.Dock = System.Windows.Forms.DockStyle.Top;
			this.prgStatus.Location = new System.Drawing.Point(0, 0);
			this.prgStatus.Name = "prgStatus";
			this.prgStatus.Size = new System.Drawing.Size(314, 16);
			this.prgStatus.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 1;
			// 
			// UniversalProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(314, 39);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.prgStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UniversalProgress";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Progress";
			this.Load += new System.EventHandler(this.UniversalProgress_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Implementation of IProgressable

		delegate void ProgressDelegate (int value);
        private void _AddValue(int value)
        {
            // An increment that would pass Maximum fills the bar. With Maximum 100 and Value 95,
            // adding 10 gives 100.
            prgStatus.Value = Math.Min(prgStatus.Value + value, prgStatus.Maximum);
        }

        delegate void StatusDelegate (string message);
        private void _ShowStatus(string message)
        {
            label1.Text = message;
        }

		private void _SetMaximum (int value) {
			prgStatus.Maximum = value;
		}
		private delegate void VoidDelegate ();
		private void _Clear () {
			prgStatus.Value = 0;	
		}

		public void Hide () {
			Close ();
		}

        /// <summary>
        /// Runs once the form is being shown, so the window handle already exists when the work
        /// starts reporting.
        /// </summary>
        private void UniversalProgress_Load(object sender, EventArgs e)
        {
            _progressProcess.StartAction(this);
        }

        public void AddValue(int value)
        {
            // Invoke blocks the calling thread until the UI thread has applied the change; calls
            // made before the handle exists, or after it is destroyed on close, are dropped.
            if (this.IsHandleCreated)
                Invoke(new ProgressDelegate(_AddValue), new object[]{value});
        }
    
		public void SetMaximum (int value) {
            if (this.IsHandleCreated)
                Invoke(new ProgressDelegate(_SetMaximum), new object[]{value});
		}
		public void Clear ()
		{
			if (this.IsHandleCreated)
                Invoke(new VoidDelegate(_Clear));

		}
		public void ShowStatus (string message) 
		{
            if (this. IsHandleCreated)
                Invoke(new StatusDelegate(_ShowStatus), new object[]{message});
		}
		#endregion
	}
}
