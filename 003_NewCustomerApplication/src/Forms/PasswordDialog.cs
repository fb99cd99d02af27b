/*
 * Collects a password typed twice and exposes it in the public password field, which holds it only
 * after the user confirms with OK; the caller reads the field once ShowDialog returns OK.
 */
namespace NewCustomerApplication
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Asks for the password that protects a file about to be sent; it is typed twice. An empty
	/// password sends the file unprotected.
	/// </summary>
	public class PasswordDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays empty unless OK succeeds, so a cancelled dialog leaves no password behind.
		/// </summary>
		public string password = "";

		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblConfirm;
		private System.Windows.Forms.TextBox txtConfirm;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public PasswordDialog()
		{
			InitializeComponent();
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblConfirm = new System.Windows.Forms.Label();
			this.txtConfirm = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(8, 12);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(100, 16);
			this.lblPassword.TabIndex = 0;
			this.lblPassword.Text = "Password:";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(112, 8);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(168, 20);
			this.txtPassword.TabIndex = 1;
			// 
			// lblConfirm
			// 
			this.lblConfirm.Location = new System.Drawing.Point(8, 40);
			this.lblConfirm.Name = "lblConfirm";
			this.lblConfirm.Size = new System.Drawing.Size(100, 16);
			this.lblConfirm.TabIndex = 2;
			this.lblConfirm.Text = "Confirm:";
			// 
			// txtConfirm
			// 
			this.txtConfirm.Location = new System.Drawing.Point(112, 36);
			this.txtConfirm.Name = "txtConfirm";
			this.txtConfirm.PasswordChar = '*';
			this.txtConfirm.Size = new System.Drawing.Size(168, 20);
			this.txtConfirm.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(112, 68);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(200, 68);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// PasswordDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(288, 100);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtConfirm);
			this.Controls.Add(this.lblConfirm);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.lblPassword);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "File password";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void btnOK_Click(object sender, EventArgs e)
		{
			// On a mismatch the dialog stays open with DialogResult unset, so the user can retype.
			if (txtPassword.Text != txtConfirm.Text)
			{
				MessageBox.Show(this, "The passwords do not match.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			password = txtPassword.Text;
			// btnOK has no DialogResult of its own, so this assignment is the only way the dialog
			// closes with OK.
			DialogResult = DialogResult.OK;
		}
	}
}
