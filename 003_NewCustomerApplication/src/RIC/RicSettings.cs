/*
 * A dialog for editing three settings per recorder: the product type, whether the starting
 * temperature is hot, and the first and last sample. The constructor builds one RI_Settings from
 * each device's RI and puts it in ar_RI, in the same order as the cbRecorders items, so one combo
 * index picks both a TripInfo and its settings. BindTripInfo loads the selected settings into the
 * controls, and SaveRI writes the controls back into the settings last bound. Switching recorders
 * saves and then rebinds, and OK saves the current recorder before closing. Cancel skips that last
 * save, but any changes already saved by switching recorders stay in ar_RI.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using NewCustomerApplication.Tools;

namespace NewCustomerApplication.RIC
{
	public class RicSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rbRecovered;
		private System.Windows.Forms.RadioButton rbOffal;
		private System.Windows.Forms.RadioButton rbPrimalFat;
		private System.Windows.Forms.RadioButton rbPrimalLean;
		private System.Windows.Forms.RadioButton rbBoxed;
		private System.Windows.Forms.RadioButton rbCarcase;
		private System.Windows.Forms.RadioButton rbNo;
		private System.Windows.Forms.RadioButton rbYes;
		private System.Windows.Forms.GroupBox gbOverlayedRecorders;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label2;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds one RI_Settings per device, index-aligned with cbRecorders; it is public and keeps
		/// the edited values after the dialog closes.
		/// </summary>
		public System.Collections.ArrayList ar_RI;
		private ComboBox cbRecorders;
		private ComboBox cbFirstSample;
		private ComboBox cbLastSample;
		/// <summary>
		/// The settings object the controls currently show; SaveRI writes only here, and
		/// BindTripInfo compares against it to skip rebinding.
		/// </summary>
		private CustomerClasses.Domain.RI_Settings BindedRI = null;
		
		public RicSettings(MainForm mainForm)
		{
			//
			// Required for Windows Form Designer support
			//
			ar_RI = new ArrayList( mainForm.devicesList.devices.Count );
			InitializeComponent();
			
			TripInfoWithFileName ti;
			
			foreach( object oti in mainForm.devicesList.devices )
			{
				ti = oti as TripInfoWithFileName;
				cbRecorders.Items.Add( ti.tripInfo );
				ar_RI.Add( new CustomerClasses.Domain.RI_Settings( ti.tripInfo.RI ) );
			}
			// Assigning SelectedIndex can raise cbRecorders_SelectedIndexChanged, which binds this
			// recorder; in that case the BindTripInfo call below returns early at the BindedRI
			// check.
			cbRecorders.SelectedIndex = mainForm.SelectedRecorderIndex;
			
			BindTripInfo();
		}
		
		private CustomerClasses.Domain.RI_Settings GetCurrentRI()
		{
			return ar_RI[cbRecorders.SelectedIndex] as CustomerClasses.Domain.RI_Settings;
		}
		
		private CustomerClasses.Domain.TripInfo GetCurrentTI()
		{
			return cbRecorders.SelectedItem as CustomerClasses.Domain.TripInfo;
		}
		
		private void BindTripInfo()
		{
			CustomerClasses.Domain.RI_Settings ri = GetCurrentRI();
			CustomerClasses.Domain.TripInfo ti = GetCurrentTI();
			
			// A reference comparison: rebinding the same settings would clear both sample lists
			// and reset the user's selections.
			if( BindedRI == ri )
				return;
			
			BindedRI = ri;
			
			// The radio buttons' Tags hold the product type ids "1" to "6" as strings, e.g.
			// ProductTypeId 4 becomes "4" and checks rbPrimalFat; any id with no match falls back
			// to Carcase.
			string prodTypeId = ri.ProductTypeId.ToString();
			
			if( prodTypeId == (string)rbCarcase.Tag )
				rbCarcase.Checked = true;
			else
				if( prodTypeId == (string)rbBoxed.Tag )
					rbBoxed.Checked = true;
				else
					if( prodTypeId == (string)rbPrimalLean.Tag )
						rbPrimalLean.Checked = true;
					else
						if( prodTypeId == (string)rbPrimalFat.Tag )
							rbPrimalFat.Checked = true;
						else
							if( prodTypeId == (string)rbOffal.Tag )
								rbOffal.Checked = true;
							else
								if( prodTypeId == (string)rbRecovered.Tag )
									rbRecovered.Checked = true;
								else
									rbCarcase.Checked = true;
			
			if( ri.IsStartingTemperatureHot )
				rbYes.Checked = true;
			else
				rbNo.Checked = true;
			
			cbFirstSample.Items.Clear();
			cbLastSample.Items.Clear();
			// Each label is the 1-based position plus the time startDate + i*interval, e.g. the
			// third sample shows "3. " and the start time plus two intervals.
			DateTime curTime = ti.dateRange.startDate;
			for( int i=0; i<ti.countOfSamples; i++ )
			{
				var temperature = ti.samples[i] as CustomerClasses.Domain.Temperatures.Temperature;
				SampleWithName temperatureWithName = new SampleWithName( temperature, (i+1) + ". " + curTime.ToString("MMM-dd, hh:mm tt") );
				cbFirstSample.Items.Add( temperatureWithName );
				cbLastSample.Items.Add( temperatureWithName );
				curTime += ti.interval;
			}
			
			// A stored index outside the list, such as -1, falls back to the full range: the first
			// item for the first sample and the final item for the last, and the last sample must
			// also not precede the first.
			if( ri.FirstSample >= 0 && ri.FirstSample < cbFirstSample.Items.Count )
				cbFirstSample.SelectedIndex = ri.FirstSample;
			else
				cbFirstSample.SelectedIndex = 0;
			if( ri.LastSample >= cbFirstSample.SelectedIndex && ri.LastSample < cbLastSample.Items.Count )
				cbLastSample.SelectedIndex = ri.LastSample;
			else
				cbLastSample.SelectedIndex = cbLastSample.Items.Count - 1;
		}
		
		/// <summary>
		/// Writes only into BindedRI, so it must run before BindTripInfo moves the binding to
		/// another recorder.
		/// </summary>
		private void SaveRI()
		{
			if( BindedRI != null )
			{
				BindedRI.IsStartingTemperatureHot = rbYes.Checked;
				BindedRI.ProductTypeId = this.GetProdTypeID();
				BindedRI.FirstSample = cbFirstSample.SelectedIndex;
				BindedRI.LastSample = cbLastSample.SelectedIndex;
			}
		}
		
		/// <summary>
		/// Returns the checked product button's Tag as an int, or 0 when none is checked.
		/// </summary>
		public int GetProdTypeID()
		{
			if( rbCarcase.Checked )
				return Convert.ToInt32( rbCarcase.Tag );
			else
				if( rbBoxed.Checked )
					return Convert.ToInt32( rbBoxed.Tag );
				else
					if( rbPrimalLean.Checked )
						return Convert.ToInt32( rbPrimalLean.Tag );
					else
						if( rbPrimalFat.Checked )
							return Convert.ToInt32( rbPrimalFat.Tag );
						else
							if( rbOffal.Checked )
								return Convert.ToInt32( rbOffal.Tag );
							else
								if( rbRecovered.Checked )
									return Convert.ToInt32( rbRecovered.Tag );
			return 0;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbRecovered = new System.Windows.Forms.RadioButton();
			this.rbOffal = new System.Windows.Forms.RadioButton();
			this.rbPrimalFat = new System.Windows.Forms.RadioButton();
			this.rbPrimalLean = new System.Windows.Forms.RadioButton();
			this.rbBoxed = new System.Windows.Forms.RadioButton();
			this.rbCarcase = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbNo = new System.Windows.Forms.RadioButton();
			this.rbYes = new System.Windows.Forms.RadioButton();
			this.gbOverlayedRecorders = new System.Windows.Forms.GroupBox();
			this.cbRecorders = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbFirstSample = new System.Windows.Forms.ComboBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbLastSample = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.gbOverlayedRecorders.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnOK.Location = new System.Drawing.Point(248, 408);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(344, 408);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbRecovered);
			this.groupBox1.Controls.Add(this.rbOffal);
			this.groupBox1.Controls.Add(this.rbPrimalFat);
			this.groupBox1.Controls.Add(this.rbPrimalLean);
			this.groupBox1.Controls.Add(this.rbBoxed);
			this.groupBox1.Controls.Add(this.rbCarcase);
			this.groupBox1.Location = new System.Drawing.Point(8, 64);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(424, 168);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select the product type:";
			// 
			// rbRecovered
			// 
			this.rbRecovered.Location = new System.Drawing.Point(8, 136);
			this.rbRecovered.Name = "rbRecovered";
			this.rbRecovered.Size = new System.Drawing.Size(408, 24);
			this.rbRecovered.TabIndex = 6;
			this.rbRecovered.Tag = "6";
			this.rbRecovered.Text = "Recovered meat products";
			// 
			// rbOffal
			// 
			this.rbOffal.Location = new System.Drawing.Point(8, 112);
			this.rbOffal.Name = "rbOffal";
			this.rbOffal.Size = new System.Drawing.Size(408, 24);
			this.rbOffal.TabIndex = 5;
			this.rbOffal.Tag = "5";
			this.rbOffal.Text = "Offal";
			// 
			// rbPrimalFat
			// 
			this.rbPrimalFat.Location = new System.Drawing.Point(8, 88);
			this.rbPrimalFat.Name = "rbPrimalFat";
			this.rbPrimalFat.Size = new System.Drawing.Size(412, 24);
			this.rbPrimalFat.TabIndex = 4;
			this.rbPrimalFat.Tag = "4";
			this.rbPrimalFat.Text = "Primal where the slowest cooling point  is fat  OR mixture OR you\'re not sure";
			// 
			// rbPrimalLean
			// 
			this.rbPrimalLean.Location = new System.Drawing.Point(8, 64);
			this.rbPrimalLean.Name = "rbPrimalLean";
			this.rbPrimalLean.Size = new System.Drawing.Size(408, 24);
			this.rbPrimalLean.TabIndex = 3;
			this.rbPrimalLean.Tag = "3";
			this.rbPrimalLean.Text = "Primal where the slowest cooling point  is lean";
			// 
			// rbBoxed
			// 
			this.rbBoxed.Location = new System.Drawing.Point(8, 40);
			this.rbBoxed.Name = "rbBoxed";
			this.rbBoxed.Size = new System.Drawing.Size(408, 24);
			this.rbBoxed.TabIndex = 2;
			this.rbBoxed.Tag = "2";
			this.rbBoxed.Text = "Boxed Trim";
			// 
			// rbCarcase
			// 
			this.rbCarcase.Location = new System.Drawing.Point(8, 16);
			this.rbCarcase.Name = "rbCarcase";
			this.rbCarcase.Size = new System.Drawing.Size(408, 24);
			this.rbCarcase.TabIndex = 1;
			this.rbCarcase.Tag = "1";
			this.rbCarcase.Text = "Carcase";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rbNo);
			this.groupBox2.Controls.Add(this.rbYes);
			this.groupBox2.Location = new System.Drawing.Point(8, 232);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(424, 72);
			this.groupBox2.TabIndex = 13;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "The starting temperature is hot (as for initial cooling of a carcase)";
			// 
			// rbNo
			// 
			this.rbNo.Location = new System.Drawing.Point(4, 40);
			this.rbNo.Name = "rbNo";
			this.rbNo.Size = new System.Drawing.Size(408, 24);
			this.rbNo.TabIndex = 9;
			this.rbNo.Tag = "False";
			this.rbNo.Text = "No";
			// 
			// rbYes
			// 
			this.rbYes.Location = new System.Drawing.Point(4, 16);
			this.rbYes.Name = "rbYes";
			this.rbYes.Size = new System.Drawing.Size(408, 24);
			this.rbYes.TabIndex = 8;
			this.rbYes.Tag = "True";
			this.rbYes.Text = "Yes";
			// 
			// gbOverlayedRecorders
			// 
			this.gbOverlayedRecorders.Controls.Add(this.cbRecorders);
			this.gbOverlayedRecorders.Location = new System.Drawing.Point(8, 4);
			this.gbOverlayedRecorders.Name = "gbOverlayedRecorders";
			this.gbOverlayedRecorders.Size = new System.Drawing.Size(424, 48);
			this.gbOverlayedRecorders.TabIndex = 15;
			this.gbOverlayedRecorders.TabStop = false;
			this.gbOverlayedRecorders.Text = "Overlayed Recorders";
			// 
			// cbRecorders
			// 
			this.cbRecorders.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.cbRecorders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRecorders.Location = new System.Drawing.Point(8, 16);
			this.cbRecorders.Name = "cbRecorders";
			this.cbRecorders.Size = new System.Drawing.Size(400, 21);
			this.cbRecorders.TabIndex = 7;
			this.cbRecorders.SelectedIndexChanged += new System.EventHandler(this.cbRecorders_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.TabIndex = 16;
			this.label1.Text = "First sample:";
			// 
			// cbFirstSample
			// 
			this.cbFirstSample.Location = new System.Drawing.Point(136, 24);
			this.cbFirstSample.Name = "cbFirstSample";
			this.cbFirstSample.Size = new System.Drawing.Size(272, 21);
			this.cbFirstSample.TabIndex = 17;
			this.cbFirstSample.SelectedIndexChanged += new System.EventHandler(this.cbFirstSample_SelectedIndexChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.cbLastSample);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.cbFirstSample);
			this.groupBox3.Location = new System.Drawing.Point(8, 312);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(424, 88);
			this.groupBox3.TabIndex = 18;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Date and time ranges";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.TabIndex = 18;
			this.label2.Text = "Last sample:";
			// 
			// cbLastSample
			// 
			this.cbLastSample.Location = new System.Drawing.Point(136, 56);
			this.cbLastSample.Name = "cbLastSample";
			this.cbLastSample.Size = new System.Drawing.Size(272, 21);
			this.cbLastSample.TabIndex = 19;
			this.cbLastSample.SelectedIndexChanged += new System.EventHandler(this.cbLastSample_SelectedIndexChanged);
			// 
			// RicSettings
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(442, 439);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.gbOverlayedRecorders);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RicSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select product type for RIC";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.gbOverlayedRecorders.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.SaveRI();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// When this runs, SelectedIndex already points at the new recorder while BindedRI still
		/// holds the previous one, so saving first keeps the edits with the recorder they were made
		/// on.
		/// </summary>
		private void cbRecorders_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveRI();
			BindTripInfo();
		}

		/// <summary>
		/// Keeps last &gt;= first by moving the last sample along; that assignment raises the
		/// handler below, which finds the order valid and does nothing.
		/// </summary>
		private void cbFirstSample_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbLastSample.SelectedIndex < cbFirstSample.SelectedIndex)
				cbLastSample.SelectedIndex = cbFirstSample.SelectedIndex;
		}

		private void cbLastSample_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbFirstSample.SelectedIndex > cbLastSample.SelectedIndex)
				cbFirstSample.SelectedIndex = cbLastSample.SelectedIndex;
		}
	}

	/// <summary>
	/// Temperature with Name for ComboBox display
	/// </summary>
	public class SampleWithName
	{
		/// <summary>
		/// ComboBox items display through ToString, so the label is shown, and the same instance is
		/// added to both sample lists.
		/// </summary>
		public CustomerClasses.Domain.Temperatures.Temperature temperature;
		public string name;
		
		public SampleWithName(CustomerClasses.Domain.Temperatures.Temperature temperature, string name)
		{
			this.temperature = temperature;
			this.name = name;
		}
		
		public override string ToString()
		{
			return this.name;
		}
	}
}
