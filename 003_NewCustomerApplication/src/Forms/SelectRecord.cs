/*
 * Fills a details list from the data folder's list.lst, one row per file description, with the
 * trimmed file name in each row's Tag. Clicking a column installs a RecordComparer for that column
 * and order. OK or a double-click turns the selected rows into full paths under the data folder.
 * The multiSelect flag is applied in Load.
 */
namespace NewCustomerApplication
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Windows.Forms;
	using NewCustomerApplication.Controls.Comparers;
	using NewCustomerApplication.PELVAVIOFiles;
	using NewCustomerApplication.Tools;

	/// <summary>
	/// Lists the saved trips of the data folder's list.lst; a column click sorts by that column.
	/// On OK selectedFileNames holds the full paths of the chosen data files.
	/// </summary>
	public class SelectRecord : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read only in Load, so a change after the form is shown has no effect.
		/// </summary>
		public bool multiSelect;
		/// <summary>
		/// Stays an empty array, not null, when the dialog is cancelled.
		/// </summary>
		public string[] selectedFileNames = new string[0];

		private System.Windows.Forms.ListView lvRecords;
		private System.Windows.Forms.ColumnHeader colSerial;
		private System.Windows.Forms.ColumnHeader colReference;
		private System.Windows.Forms.ColumnHeader colType;
		private System.Windows.Forms.ColumnHeader colStarted;
		private System.Windows.Forms.ColumnHeader colDownloaded;
		private System.Windows.Forms.ColumnHeader colFile;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// -1 means nothing is sorted yet, so the first click on any column sorts ascending.
		/// </summary>
		private int _sortColumn = -1;
		private SortOrder _sortOrder = SortOrder.Ascending;

		public SelectRecord(bool multiSelect)
		{
			InitializeComponent();
			this.multiSelect = multiSelect;
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.lvRecords = new System.Windows.Forms.ListView();
			this.colSerial = new System.Windows.Forms.ColumnHeader();
			this.colReference = new System.Windows.Forms.ColumnHeader();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colStarted = new System.Windows.Forms.ColumnHeader();
			this.colDownloaded = new System.Windows.Forms.ColumnHeader();
			this.colFile = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvRecords
			// 
			this.lvRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvRecords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colSerial,
				this.colReference,
				this.colType,
				this.colStarted,
				this.colDownloaded,
				this.colFile});
			this.lvRecords.FullRowSelect = true;
			this.lvRecords.HideSelection = false;
			this.lvRecords.Location = new System.Drawing.Point(8, 8);
			this.lvRecords.Name = "lvRecords";
			this.lvRecords.Size = new System.Drawing.Size(616, 296);
			this.lvRecords.TabIndex = 0;
			this.lvRecords.View = System.Windows.Forms.View.Details;
			this.lvRecords.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvRecords_ColumnClick);
			this.lvRecords.DoubleClick += new System.EventHandler(this.btnOK_Click);
			// 
			// colSerial
			// 
			this.colSerial.Text = "Serial Number";
			this.colSerial.Width = 100;
			// 
			// colReference
			// 
			this.colReference.Text = "Reference Number";
			this.colReference.Width = 120;
			// 
			// colType
			// 
			this.colType.Text = "Type";
			this.colType.Width = 50;
			// 
			// colStarted
			// 
			this.colStarted.Text = "Started";
			this.colStarted.Width = 110;
			// 
			// colDownloaded
			// 
			this.colDownloaded.Text = "Downloaded";
			this.colDownloaded.Width = 110;
			// 
			// colFile
			// 
			this.colFile.Text = "File";
			this.colFile.Width = 120;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(456, 312);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(544, 312);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// SelectRecord
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(632, 344);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lvRecords);
			this.MinimizeBox = false;
			this.Name = "SelectRecord";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Record";
			this.Load += new System.EventHandler(this.SelectRecord_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private static string FormatDate(DateTime date)
		{
			// A default DateTime means no date and shows as a blank cell, which the comparer then
			// orders as text.
			if (date == new DateTime())
				return "";
			return DateFormatter.ShortFormat(date) + " " + DateFormatter.HoursFormat(date);
		}

		private void SelectRecord_Load(object sender, EventArgs e)
		{
			lvRecords.MultiSelect = multiSelect;
			PELVAVIOFileList fileList = PELVAVIOFileList.LoadFilesDescription(Path.Combine(ApplicationFiles.GetDataFolder(), "list.lst"));
			lvRecords.BeginUpdate();
			foreach (PELVAVIOFileDescription description in fileList.fileListArr)
			{
				ListViewItem item = new ListViewItem(new string[] {
					description.serialNumber,
					description.referenceNumber,
					description.deviceType,
					FormatDate(description.startDateTime),
					FormatDate(description.DownloadedDate),
					description.fileName });
				// The Tag holds the trimmed name used to build the path; the File column shows the
				// name untrimmed.
				item.Tag = description.fileName.Trim();
				lvRecords.Items.Add(item);
			}
			lvRecords.EndUpdate();
		}

		private void lvRecords_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// A second click on the same column reverses the order.
			_sortOrder = (e.Column == _sortColumn && _sortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			_sortColumn = e.Column;
			// A new comparer is made on every click because the column and order are fixed when it
			// is constructed.
			lvRecords.ListViewItemSorter = new RecordComparer(e.Column, _sortOrder);
			lvRecords.Sort();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// A double-click on empty space, or OK with no selection, leaves the dialog open.
			if (lvRecords.SelectedItems.Count == 0)
				return;
			ArrayList names = new ArrayList();
			foreach (ListViewItem item in lvRecords.SelectedItems)
				names.Add(Path.Combine(ApplicationFiles.GetDataFolder(), (string)item.Tag));
			selectedFileNames = (string[])names.ToArray(typeof(string));
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Sorts numbers by value and the date columns by date; other texts alphabetically.
		/// </summary>
		private class RecordComparer : ListViewItemComparer
		{
			public RecordComparer(int column, SortOrder order) : base(column, order)
			{
			}

			public override int DoCompare(string x, string y)
			{
				// Both cells must match the date format for a date comparison; a date paired with
				// a blank falls through to the number and text checks.
				string dateFormat = DateFormatter.DateFormatString + " " + DateFormatter.HoursFormatString;
				DateTime dateX, dateY;
				if (DateTime.TryParseExact(x, dateFormat, new DateTimeFormatInfo(), DateTimeStyles.None, out dateX)
					&& DateTime.TryParseExact(y, dateFormat, new DateTimeFormatInfo(), DateTimeStyles.None, out dateY))
					return DateTime.Compare(dateX, dateY);
				decimal numberX, numberY;
				// Only when both cells parse as invariant numbers, such as "12" and "3", is the
				// base comparer used; "12" against "A" is compared as text.
				if (decimal.TryParse(x, NumberStyles.Number, CultureInfo.InvariantCulture, out numberX)
					&& decimal.TryParse(y, NumberStyles.Number, CultureInfo.InvariantCulture, out numberY))
					return base.DoCompare(x, y);
				// The text comparison is case-insensitive under the current culture.
				return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
			}
		}
	}
}
