/*
 * Lists the trips already online for a recorder so the user can choose one to upload into.
 * SetExistRecorders fills the single-select list and preselects its first row. OK, Enter or a
 * double-click copies the selected row's tracking code into SelectedRecorder and closes the dialog
 * with OK. Cancel or Escape closes it with Cancel and leaves SelectedRecorder empty.
 */
namespace NewCustomerApplication.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using CustomerClasses.Domain.Dictionaries;

	/// <summary>
	/// Lets the user pick the trip already on the server that an upload is merged into; on OK
	/// SelectedRecorder holds its tracking code.
	/// </summary>
	public class SelectRecorderOrTripForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.ListView lvTrips;
		private System.Windows.Forms.ColumnHeader colTrackingCode;
		private System.Windows.Forms.ColumnHeader colPO;
		private System.Windows.Forms.ColumnHeader colDestination;
		private System.Windows.Forms.ColumnHeader colIMATTrip;
		private System.Windows.Forms.ColumnHeader colSerialNumber;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Stays "" unless OK is accepted with a row selected, so a cancelled dialog returns an
		/// empty code.
		/// </summary>
		private string _selectedRecorder = "";

		public SelectRecorderOrTripForm()
		{
			InitializeComponent();
		}

		public string SelectedRecorder
		{
			get { return _selectedRecorder; }
		}

		public void SetExistRecorders(ExistingRecorderDataItem[] recorders)
		{
			lvTrips.Items.Clear();
			foreach (ExistingRecorderDataItem recorder in recorders)
			{
				ListViewItem item = new ListViewItem(new string[] {
					recorder.TrackingCode,
					recorder.PO,
					recorder.Destination,
					recorder.IsIMATTrip ? "Yes" : "No",
					recorder.SerialNumber.ToString() });
				// Tag carries the tracking code that btnOK_Click returns, so the column layout
				// does not matter.
				item.Tag = recorder.TrackingCode;
				lvTrips.Items.Add(item);
			}
			// Preselecting the first row lets Enter accept at once; an empty array leaves nothing
			// selected.
			if (lvTrips.Items.Count > 0)
				lvTrips.Items[0].Selected = true;
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.lblPrompt = new System.Windows.Forms.Label();
			this.lvTrips = new System.Windows.Forms.ListView();
			this.colTrackingCode = new System.Windows.Forms.ColumnHeader();
			this.colPO = new System.Windows.Forms.ColumnHeader();
			this.colDestination = new System.Windows.Forms.ColumnHeader();
			this.colIMATTrip = new System.Windows.Forms.ColumnHeader();
			this.colSerialNumber = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.Location = new System.Drawing.Point(8, 8);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(464, 16);
			this.lblPrompt.TabIndex = 0;
			this.lblPrompt.Text = "Data for this recorder already exists online. Select the trip to upload into:";
			// 
			// lvTrips
			// 
			this.lvTrips.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colTrackingCode,
				this.colPO,
				this.colDestination,
				this.colIMATTrip,
				this.colSerialNumber});
			this.lvTrips.FullRowSelect = true;
			this.lvTrips.HideSelection = false;
			this.lvTrips.Location = new System.Drawing.Point(8, 28);
			this.lvTrips.MultiSelect = false;
			this.lvTrips.Name = "lvTrips";
			this.lvTrips.Size = new System.Drawing.Size(464, 160);
			this.lvTrips.TabIndex = 1;
			this.lvTrips.View = System.Windows.Forms.View.Details;
			this.lvTrips.DoubleClick += new System.EventHandler(this.btnOK_Click);
			// 
			// colTrackingCode
			// 
			this.colTrackingCode.Text = "Tracking Code";
			this.colTrackingCode.Width = 110;
			// 
			// colPO
			// 
			this.colPO.Text = "PO";
			this.colPO.Width = 90;
			// 
			// colDestination
			// 
			this.colDestination.Text = "Destination";
			this.colDestination.Width = 110;
			// 
			// colIMATTrip
			// 
			this.colIMATTrip.Text = "IMAT Trip";
			this.colIMATTrip.Width = 60;
			// 
			// colSerialNumber
			// 
			this.colSerialNumber.Text = "Serial Number";
			this.colSerialNumber.Width = 90;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(304, 196);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(392, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// SelectRecorderOrTripForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 228);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lvTrips);
			this.Controls.Add(this.lblPrompt);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectRecorderOrTripForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Trip";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, EventArgs e)
		{
			// With no row selected, OK sets no DialogResult, so the dialog stays open.
			if (lvTrips.SelectedItems.Count == 0)
				return;
			_selectedRecorder = (string)lvTrips.SelectedItems[0].Tag;
			DialogResult = DialogResult.OK;
		}
	}
}
