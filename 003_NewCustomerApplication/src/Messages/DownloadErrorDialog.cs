/*
 * Shows a download error read-only in a fixed dialog, with a link that opens the troubleshooting
 * guide through CommonActions and an OK button that closes it.
 */
namespace NewCustomerApplication.Controls.Messages
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using NewCustomerApplication.Tools;

	/// <summary>
	/// Shows a download error with a link to the troubleshooting guide.
	/// </summary>
	public class DownloadErrorDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtError;
		private System.Windows.Forms.LinkLabel lnkTroubleshooting;
		private System.Windows.Forms.Button btnOK;

		public DownloadErrorDialog(string errorText)
		{
			InitializeComponent();
			txtError.Text = errorText;
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.txtError = new System.Windows.Forms.TextBox();
			this.lnkTroubleshooting = new System.Windows.Forms.LinkLabel();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtError
			// 
			this.txtError.Location = new System.Drawing.Point(8, 8);
			this.txtError.Multiline = true;
			this.txtError.Name = "txtError";
			this.txtError.ReadOnly = true;
			this.txtError.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtError.Size = new System.Drawing.Size(376, 96);
			this.txtError.TabIndex = 0;
			// 
			// lnkTroubleshooting
			// 
			this.lnkTroubleshooting.Location = new System.Drawing.Point(8, 116);
			this.lnkTroubleshooting.Name = "lnkTroubleshooting";
			this.lnkTroubleshooting.Size = new System.Drawing.Size(280, 16);
			this.lnkTroubleshooting.TabIndex = 1;
			this.lnkTroubleshooting.TabStop = true;
			this.lnkTroubleshooting.Text = "Open the Troubleshooting Guide";
			this.lnkTroubleshooting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTroubleshooting_LinkClicked);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(304, 112);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// DownloadErrorDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 144);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lnkTroubleshooting);
			this.Controls.Add(this.txtError);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DownloadErrorDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Download error";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void lnkTroubleshooting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// A failure to open the guide is shown in a message box, and the dialog stays open.
			try
			{
				CommonActions.OpenTroubleshooting();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Troubleshooting Guide", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
