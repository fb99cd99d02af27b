namespace NewCustomerApplication
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Shows a message, runs the given action on the UI thread once the dialog is on screen (so
	/// the action may own message boxes by this dialog) and closes itself when the action returns.
	/// </summary>
	public class PleaseWaitDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private Action _action;

		public PleaseWaitDialog()
		{
			InitializeComponent();
		}

		public void Init(string message, Action action)
		{
			lblMessage.Text = message;
			_action = action;
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblMessage.Location = new System.Drawing.Point(0, 0);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(240, 56);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "Please wait...";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PleaseWaitDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 56);
			this.ControlBox = false;
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PleaseWaitDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Please wait";
			this.Shown += new System.EventHandler(this.PleaseWaitDialog_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		private void PleaseWaitDialog_Shown(object sender, EventArgs e)
		{
			// Lets the message paint before the action blocks the UI thread.
			Refresh();
			try
			{
				if (_action != null)
					_action();
			}
			finally
			{
				Close();
			}
		}
	}
}
