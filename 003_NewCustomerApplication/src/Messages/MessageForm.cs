/*
 * A fixed-size topmost form with no control box or taskbar entry, filled by one bordered, centred
 * label that callers write through the public lblMessage field.
 */
namespace NewCustomerApplication.Controls.Messages
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Borderless 200 x 50 "please wait" popup shared by AppMessages; it is shown and hidden again,
	/// never closed.
	/// </summary>
	public class MessageForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label lblMessage;

		public MessageForm()
		{
			InitializeComponent();
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblMessage.Location = new System.Drawing.Point(0, 0);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(200, 50);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MessageForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(200, 50);
			this.ControlBox = false;
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MessageForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
