/*
 * Shows one downloaded temperature-recorder trip as a header of group boxes: device details,
 * summary statistics, exceptions against a temperature range, alarm settings, documentation and
 * comments. Assigning RecorderData drives all of it. The setter picks the range: the user-selected
 * one when it reports HaveRange, otherwise the trip's own. It then either resets the view or calls
 * FillRecorderData, which chooses the visible boxes and the control height by recorder type and
 * then fills each area in turn. Settings.AllowWedgeDownload switches between vendor captions and
 * values with pulp/surface panels, and shipper/location lookups from the dictionary file. The
 * buttons only raise events for the host to handle; the permalink link copies to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CustomerClasses;
using CustomerClasses.Domain.Ranges;
using System.Collections;
using NewCustomerApplication.Tools.Language;
using NewCustomerApplication.Tools;
using CustomerClasses.Domain.Deviation;
using CustomerClasses.Domain;
using ElneRix.RecorderType;
using CustomerClasses.Domain.Dictionaries;
using NewCustomerApplication.Tools.Settings;
using System.IO;

namespace NewCustomerApplication.Controls
{
    public partial class RecorderDataHeader : UserControl
    {
        #region Fields

        /// <summary>
        /// Height in pixels of pnlLocation's two rows (the designer gives that panel 32). It is
        /// subtracted when the location/name rows are hidden and added back to the control height
        /// when they are shown.
        /// </summary>
        private const int _locationAndNameFieldsHeight = 32;
        /// <summary>
        /// The trip currently displayed; null means the view has been reset to N/A values.
        /// </summary>
        private CustomerClasses.Domain.TripInfo _recorderData;
        private bool _useUserSelectedRange = false;
        /// <summary>
        /// Range that FillExceptionsArea measures against. It is set only in the RecorderData
        /// setter and is null after a reset.
        /// </summary>
        private TemperaturesRange _range;
        /// <summary>
        /// Base height that FillRecorderData adds to or subtracts from for each recorder type.
        /// </summary>
        private int _controlInitialHeight;
        /// <summary>
        /// Captured from the designer layout so HideLocationAndNameFields and
        /// ShowLocationAndNameFields can always return to the same positions rather than shifting
        /// cumulatively.
        /// </summary>
        private int _doorPanelInitialTop;
        private int _panelTopLeftDataInitHeight;

        #endregion

        #region Events

        /// <summary>
        /// Raised by the matching button handlers with this control as sender; the host decides
        /// what happens.
        /// </summary>
        public event EventHandler ShowFullChartPress;
        public event EventHandler AddEditCommentsPress;
        public event EventHandler AddEditDocumentationPress;

        #endregion

        #region Constructors
        
        public RecorderDataHeader()
        {
            InitializeComponent();

            // A fixed literal, not the designer Size height of 312. Every height FillRecorderData
            // computes starts from this value.
            this._controlInitialHeight = 224;
            // These reads must follow InitializeComponent, before any hide or show call moves the
            // panels.
            this._doorPanelInitialTop = pnlDoor.Top;
            this._panelTopLeftDataInitHeight = this.panelTopLeftData.Height;

            // Hide pulp/surface temps if not wedge download
            if ( !Settings.AllowWedgeDownload )
            {
                // Without wedge download, the pulp/surface boxes are hidden. With it, the shipper
                // and shipping-location titles are relabelled for vendor data, which
                // FillDocumentationArea writes into the matching value labels.
                this.groupPulpTemp.Visible = false;
                this.groupSurfaceTemp.Visible = false;
            }
            else
            {
                labelShipperTitle.Text = "Vendor Name:";
                labelShippingLocationTitle.Text = "Vendor #:";
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting this property is the only entry point that repaints the control; there is no
        /// separate refresh method.
        /// </summary>
        public TripInfo RecorderData
        {
            get
            {
                return _recorderData;
            }
            set
            {
                _recorderData = value;

                // The range and the Exceptions caption are derived before filling, because
                // FillExceptionsArea reads _range. A user range counts only when it is non-null
                // and HaveRange is true.
                if( _recorderData != null )
                {
                    //udpate range
                    _range = ( _recorderData.userSelectedRange != null && 
                        _recorderData.userSelectedRange.HaveRange ) ? 
                        _recorderData.userSelectedRange : _recorderData.temperatureRange;

                    groupBoxExceptions.Text = ( _recorderData.userSelectedRange != null && 
                        _recorderData.userSelectedRange.HaveRange ) ? 
                        String.Format( "Exceptions (Range Selected: {0})", 
                        _range.GetAsString() ) : "Exceptions";
                }

                // Reset path: restore the base height and the default box visibility, drop the
                // range, then clear every value label recursively from the control's root.
                if( value == null ) // reset
                {
                    this.groupBoxExceptions.Text = "Exceptions";
                    this.Height = _controlInitialHeight;
                    groupBoxAlarm.Visible = false;
                    groupBoxDocumentation.Visible = true;
                    this.panelTrackingCode.Visible = true;
                    this._range = null;
                    this.ClearRecorderData( this );
                }
                else
                {
                    // FillRecorderData sets box visibility and height itself, so the reset's
                    // visibility choices do not carry over.
                    this.FillRecorderData();
                }
            }
        }

        public bool UseUserSelectedRange
        {
            get
            {
                return _useUserSelectedRange;
            }
            set
            {
                _useUserSelectedRange = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Walks the whole child tree. A Label is reset to Language.NA only if its Name ends in
        /// "Value", so renaming a value label removes it from clearing. lblAcceptShipment and the
        /// lblPulp/lblSurface labels do not match and keep their text. Every TextBox becomes empty,
        /// including the serial-number TextBox and the comments box, so those show "" rather than
        /// N/A.
        /// </summary>
        private void ClearRecorderData( Control parent )
        {
            foreach( Control control in parent.Controls )
            {
                if( control is Label && control.Name.EndsWith( "Value" ) )
                {
                    control.Text = Language.NA;
                }
                else
                {
                    if( control is TextBox )
                    {
                        control.Text = "";
                    }
                }

                if( control.Controls.Count > 0 )
                {
                    this.ClearRecorderData( control );
                }
            }
        }

        /// <summary>
        /// Alarm flags come from alarmParameters_conf: bit value 8 adds "Top Range" and 16 adds
        /// "Bottom Range". The sample count is built from two bytes, e.g. hval 1 and lval 44 give
        /// 1*256+44 = 300. The count is appended only when at least one range flag is set, so an
        /// alarm with neither flag leaves the setting text empty.
        /// </summary>
        private void FillAlarmArea()
        {
            if( this._recorderData.alarm )
            {
                this.labelAlarmValue.Text = Language.YES;
                this.labelAlarmSettingValue.Text = "";
                if( ( this._recorderData.alarmParameters_conf & 8 ) == 8 )
                {
                    this.labelAlarmSettingValue.Text = "Top Range";
                }
                if( ( this._recorderData.alarmParameters_conf & 16 ) == 16 )
                {
                    if( this.labelAlarmSettingValue.Text != "" )
                    {
                        this.labelAlarmSettingValue.Text += ", ";
                    }
                    this.labelAlarmSettingValue.Text += "Bottom Range";
                }
                // Reached with text such as "Top Range, Bottom Range", which then becomes "Top
                // Range, Bottom Range, 300 samples out of range".
                if( this.labelAlarmSettingValue.Text != "" )
                {
                    int samples_outside_limit =
                        _recorderData.alarmParameters_hval * 256 + _recorderData.alarmParameters_lval;

                    this.labelAlarmSettingValue.Text += ", ";
                    this.labelAlarmSettingValue.Text += samples_outside_limit + " samples out of range";
                }
            }
            else
            {
                this.labelAlarmValue.Text = Language.NO;
                this.labelAlarmSettingValue.Text = Language.NA;
            }
        }

        /// <summary>
        /// Fills the documentation area and tracking code. Company, location and commodity names
        /// are resolved from dictionary.dic in the data folder, loaded again on every call. In
        /// wedge mode, vendor number and name come straight from the trip and the shipper lookup is
        /// skipped. Customer, destination and carrier are looked up in both modes.
        /// </summary>
        private void FillDocumentationArea()
        {
            // Hide Wedge specific values if not wedge download
            if ( Settings.AllowWedgeDownload )
            {
                // The "g" format is the general short date plus short time of the current culture.
                labelArrivalDateTimeValue.Text = _recorderData.ArrivalDate.ToString( "g" );

                if ( _recorderData.OutOfRangeFor240Mins )
                {
                    lblAcceptShipment.Text = "Temperatures out of range";
                    lblAcceptShipment.ForeColor = Color.Red;
                }
                else
                {
                    lblAcceptShipment.Text = "Accept shipment";
                    lblAcceptShipment.ForeColor = Color.Green;
                }

                labelShippingLocationValue.Text = _recorderData.VendorNumber; // Replace old shipping location with Vendor #
                labelShipperValue.Text = _recorderData.VendorName; // Replace old shipper with Vendor Name
            }
            
            this.labelPORefNumberValue2.Text = _recorderData.referenceNumber;

            // The file is reloaded each time a trip is assigned, so edits to the dictionary show
            // on the next assignment.
            String dicFile = System.IO.Path.Combine( ApplicationFiles.GetDataFolder(), "dictionary.dic" );
            Dictionary document = Dictionary.LoadFromFile( dicFile );
            document.OptimizeDictionary();

            CompanyItem company;
            LocationItem location;

            company = document.FindCompanyById( this._recorderData.Shipper );
            // The shipper branch runs only without wedge download, so the vendor values written
            // above are never overwritten.
            if ( !Settings.AllowWedgeDownload && company != null )
            {
                this.labelShipperValue.Text = company.CompanyName;
                location = company.FindLocationById( this._recorderData.ShippingLocation );
                if( location != null )
                {
                    this.labelShippingLocationValue.Text = location.LocationName;
                }
                else
                {
                    this.labelShippingLocationValue.Text = Language.NA;
                }
            }
            else if ( !Settings.AllowWedgeDownload )
            {
                this.labelShipperValue.Text = Language.NA;
                this.labelShippingLocationValue.Text = Language.NA;
            }

            // An unknown customer id clears the destination too, since the destination is looked
            // up within that customer's locations.
            company = document.FindCompanyById( this._recorderData.Customer );
            if( company != null )
            {
                this.labelCustomerValue.Text = company.CompanyName;
                location = company.FindLocationById( this._recorderData.DestinationDC );
                if( location != null )
                {
                    this.labelDestinationDCValue.Text = location.LocationName;
                }
                else
                {
                    this.labelDestinationDCValue.Text = Language.NA;
                }
            }
            else
            {
                this.labelCustomerValue.Text = Language.NA;
                this.labelDestinationDCValue.Text = Language.NA;
            }
            
            company = document.FindCompanyById( this._recorderData.Carrier );
            if( company != null )
            {
                this.labelCarrierValue.Text = company.CompanyName;
            }
            else
            {
                this.labelCarrierValue.Text = Language.NA;
            }
            
            // The permalink link is enabled only when both the tracking code and the permalink are
            // non-empty.
            if( this._recorderData.TrackingCode.Length > 0 )
            {
                this.labelTrackingCodeValue.Text = this._recorderData.TrackingCode;
                this.linkLabelCopyPermalink.Enabled =
                    this._recorderData.Permalink.Length > 0;
            }
            else
            {
                this.labelTrackingCodeValue.Text = Language.NA;
                this.linkLabelCopyPermalink.Enabled = false;
            }
                
            StringBuilder str = new StringBuilder();

            // Ids with no dictionary match are skipped. If none match, the label ends up empty
            // rather than "N/A", which is written only when the trip has no commodities at all.
            if( this._recorderData.Commodities.Length > 0 )
            {
                bool isFirst = true;
                foreach( SmallCommodityItem id in this._recorderData.Commodities )
                {
                    CommodityItem commodity = document.FindCommodityById( id );
                    if( commodity != null )
                    {
                        if( isFirst )
                        {
                            isFirst = false;
                        }
                        else
                        {
                            str.Append( ", " );
                        }
                        str.Append( commodity.CommodityName );
                    }
                }
            }
            else
            {
                str.Append( "N/A" );
            }

            this.labelCommoditiesValue.Text = str.ToString();
        }

        /// <summary>
        /// Fills the serial and reference numbers, the wedge temperatures, the location/name
        /// comment strings, door and inspector, the range text and the recorder type.
        /// </summary>
        private void FillDeviceArea()
        {
            this.labelSerialNumberValue.Text = this._recorderData.serialNumber;
            this.labelPORefNumberValue1.Text = this._recorderData.referenceNumber;

            // Pulp and surface values are filled only when a front pulp temperature is present;
            // otherwise those labels keep their earlier text.
            if ( Settings.AllowWedgeDownload && !String.IsNullOrEmpty( _recorderData.PulpTemperatureFront ) )
            {
                lblPulpFront.Text = _recorderData.PulpTemperatureFront;
                lblPulpMiddle.Text = _recorderData.PulpTemperatureMiddle;
                lblPulpRear.Text = _recorderData.PulpTemperatureRear;

                lblSurfaceFront.Text = _recorderData.SurfaceTemperatureFront;
                lblSurfaceMiddle.Text = _recorderData.SurfaceTemperatureMiddle;
                lblSurfaceRear.Text = _recorderData.SurfaceTemperatureRear;
            }

            // The tooltip repeats the full text because the 115-pixel label can cut off long
            // values.
            this.lblLocationValue.Text = _recorderData.dlCommentStr1;
            // Tooltip handling for long names and locations
            toolTip1.SetToolTip( this.lblLocationValue, _recorderData.dlCommentStr1 );
            
            this.lblNameValue.Text = _recorderData.dlCommentStr2;
            toolTip1.SetToolTip( this.lblNameValue, _recorderData.dlCommentStr2 );
            
            this.labelDoorNumberValue.Text = _recorderData.DoorNumber;
            this.labelInspectorValue.Text = _recorderData.Inspector;


            // Chosen by non-null alone, unlike the setter, which also requires HaveRange. A user
            // range without HaveRange is shown here while exceptions use temperatureRange.
            TemperaturesRange range =
                _recorderData.userSelectedRange != null ? _recorderData.userSelectedRange : _recorderData.temperatureRange;

            this.labelSelectedRangesValue.Text = range.GetAsString();

            // Compares the trip's own ToString result against the literal "N/A" to decide whether
            // a type name can be shown.
            if( this._recorderData.ToString() != "N/A" )
            {
                this.labelDeviceValue.Text = this._recorderData.GetRecorderTypeFullName();
            }
            else
            {
                this.labelDeviceValue.Text = "N/A";
            }
        }

        /// <summary>
        /// Writes days only when there is at least one, then hours and minutes, dropping seconds.
        /// For example, 1 day 2 h 5 min gives "1days 2hrs 5min", and 2 h 5 min gives "2hrs 5min".
        /// </summary>
        private void FillDurationLabel( Label label, TimeSpan duration )
        {
            label.Text = "";
            if( duration.Days > 0 )
            {
                label.Text = String.Format( "{0}days ", duration.Days );
            }
            label.Text += String.Format( "{0}hrs {1}min", duration.Hours, duration.Minutes );
        }

        /// <summary>
        /// Needs a start date. First and last point come from the samples dated before the stop; an
        /// empty list clears the whole group instead of indexing it.
        /// </summary>
        private void FillSummaryOfRecordedDataArea()
        {
            if( this._recorderData.isStartDateAvailable )
            {
                ArrayList list = this._recorderData.GetSamplesWithDateBeforeStop();
                if( list.Count == 0 )
                {
                    ClearRecorderData( this.groupBoxSummaryOfRecordedData );
                    return;
                }
                this.labelFirstPointValue.Text = DateFormatter.Format( ( list[ 0 ] as SampleWithDate ).date );
                this.labelLastPointValue.Text = DateFormatter.Format( ( list[ list.Count - 1 ] as SampleWithDate ).date );
                // The count shown is countOfSamples from the trip, not the size of the list used
                // for first/last point.
                this.labelNumberOfSamplesValue.Text = this._recorderData.countOfSamples.ToString();
                if( this._recorderData.isEndDateAvailable )
                {
                    // Total time is the dateRange span and only exists once an end date is known;
                    // "Stopped" mirrors the same flag.
                    FillDurationLabel( this.labelTotalTimeValue, this._recorderData.dateRange.endDate - this._recorderData.dateRange.startDate );
                }
                else
                {
                    this.labelTotalTimeValue.Text = Language.NA;
                }
                // Temperatures pass through float before decimal, so the formatted value carries
                // only float precision.
                this.labelHighTempValue.Text = DecimalFormatter.Format( (decimal)(float)StdDeviation.HighTemperature( this._recorderData ) ); ;
                this.labelMeanValue.Text = DecimalFormatter.Format( (decimal)(float)StdDeviation.AverageTemperature( this._recorderData ) );
                this.labelLowTempValue.Text = DecimalFormatter.Format( (decimal)(float)StdDeviation.LowTemperature( this._recorderData ) ); ;
                this.labelStoppedValue.Text = this._recorderData.isEndDateAvailable ? Language.YES : Language.NO;
            }
            else
            {
                ClearRecorderData( this.groupBoxSummaryOfRecordedData );
            }
        }

        /// <summary>
        /// Uses _range from the RecorderData setter, so the user range applies here only when it
        /// reports HaveRange. Without a start date, the group is reset to N/A.
        /// </summary>
        private void FillExceptionsArea()
        {
            if( this._recorderData.isStartDateAvailable )
            {
                FillDurationLabel( this.labelTotalTimeAboveRangeValue,  StdDeviation.TotalTimeAboveRange( this._recorderData, this._range ) );
                FillDurationLabel( this.labelLongestDurationAboveRangeValue,  StdDeviation.LongestDurationAboveRange( this._recorderData, this._range ) );
                this.labelNumberOfSamplesAboveRangeValue.Text =  StdDeviation.NumberOfSamplesAboveRange( this._recorderData, this._range ).ToString();
                FillDurationLabel( this.labelTotalTimeBelowRangeValue,  StdDeviation.TotalTimeBelowRange( this._recorderData, this._range ) );
                FillDurationLabel( this.labelLongestDurationBelowRangeValue,  StdDeviation.LongestDurationBelowRange( this._recorderData, this._range ) );
                this.labelNumberOfSamplesBelowRangeValue.Text =  StdDeviation.NumberOfSamplesBelowRange( this._recorderData, this._range ).ToString();
            }
            else
            {
                ClearRecorderData( this.groupBoxExceptions );
            }
        }

        /// <summary>
        /// Moves the door panel up by the location rows' height, e.g. from its designer top of 80
        /// to 48, and shrinks the top-left panel by the same amount.
        /// </summary>
        private void HideLocationAndNameFields()
        {
            this.pnlLocation.Visible = false;
            this.pnlDoor.Top = _doorPanelInitialTop - RecorderDataHeader._locationAndNameFieldsHeight;
            this.panelTopLeftData.Height = _panelTopLeftDataInitHeight - RecorderDataHeader._locationAndNameFieldsHeight;
        }

        /// <summary>
        /// Restores the captured positions before making the location rows visible.
        /// </summary>
        private void ShowLocationAndNameFields()
        {
            this.pnlDoor.Top = _doorPanelInitialTop;
            this.panelTopLeftData.Height = _panelTopLeftDataInitHeight;
            this.pnlLocation.Visible = true;
        }

        /// <summary>
        /// Always hides the location rows first, then re-shows them only for ChL, RYL_HALO and
        /// reusable recorders.
        /// </summary>
        private void FillRecorderData()
        {
            HideLocationAndNameFields();

            // CS, CRF and ChL show the alarm box and hide documentation, and FillDocumentationArea
            // is not called for them. RYL_HALO gets both boxes. Every other type gets
            // documentation, plus alarm when reusable.
            if( this._recorderData.recorderShortTypeName == "CS" ||
                this._recorderData.recorderShortTypeName == "CRF" ||
                this._recorderData.recorderShortTypeName == "ChL" ||
                this._recorderData.RecorderType == ElneRix.RecorderType.RecorderType.RYL_HALO )
            {
                if( this._recorderData.recorderShortTypeName == "ChL" )
                {
                    // With the designer's 24-pixel tracking panel, the ChL height is 224 - 24 + 32
                    // = 232.
                    this.Height = this._controlInitialHeight - this.panelTrackingCode.Height + RecorderDataHeader._locationAndNameFieldsHeight;
                    ShowLocationAndNameFields();
                }
                else
                    if( this._recorderData.RecorderType == ElneRix.RecorderType.RecorderType.RYL_HALO )
                    {
                        // Force to use HALO report visualization - with Documentation and Temperature ranges but without extra details group boxes
                        this.Height = this._controlInitialHeight + RecorderDataHeader._locationAndNameFieldsHeight + groupBoxAlarm.Height;
                        ShowLocationAndNameFields();
                        groupBoxAlarm.Visible = true;
                        groupBoxDocumentation.Visible = true;
                        FillDocumentationArea();
                        FillAlarmArea();
                    }
                    else
                    {
                        // CS and CRF: 224 - 24 = 200.
                        this.Height = this._controlInitialHeight - this.panelTrackingCode.Height;
                    }
                // Shared by CS, CRF and ChL; the HALO branch above already set its own boxes.
                if( this._recorderData.RecorderType != ElneRix.RecorderType.RecorderType.RYL_HALO )
                {
                    this.groupBoxAlarm.Visible = true;
                    this.groupBoxDocumentation.Visible = false;
                    this.FillAlarmArea();
                }
            }
            else
            {
                if( _recorderData.IsReusable )
                {
                    ShowLocationAndNameFields();

                    this.groupBoxAlarm.Visible = true;
                    // Reusable recorders get the location rows and the alarm box: 224 + 32 + 56 =
                    // 312 with the designer's alarm height.
                    this.Height = this._controlInitialHeight + RecorderDataHeader._locationAndNameFieldsHeight + groupBoxAlarm.Height;
                    this.FillAlarmArea();
                }
                else
                {
                    this.Height = this._controlInitialHeight;
                    this.groupBoxAlarm.Visible = false;
                }
                this.groupBoxDocumentation.Visible = true;
                this.panelTrackingCode.Visible = true;
                this.FillDocumentationArea();
            }
            // These areas are filled for every recorder type, after the layout choices above.
            this.FillDeviceArea();
            this.FillSummaryOfRecordedDataArea();
            this.FillExceptionsArea();
            this.textBoxWorkOrderComments.Text = this._recorderData.comment;
        }

        /// <summary>
        /// The one-pixel divider panels are plain panels, so they are recoloured here to match the
        /// enabled or disabled look of the group boxes.
        /// </summary>
        protected override void OnEnabledChanged( EventArgs e )
        {
            base.OnEnabledChanged( e );
            if( base.Enabled )
            {
                this.panelSummaryOfRecordedDataLine.BackColor = Color.DarkBlue;
                this.panelExceptionsLine.BackColor = Color.DarkBlue;
                this.panelDocumentationLine.BackColor = Color.DarkBlue;
            }
            else
            {
                this.panelSummaryOfRecordedDataLine.BackColor = SystemColors.InactiveBorder;
                this.panelExceptionsLine.BackColor = SystemColors.InactiveBorder;
                this.panelDocumentationLine.BackColor = SystemColors.InactiveBorder;
            }
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Forwards the click with this control as sender; with no subscriber, nothing happens.
        /// </summary>
        private void buttonShowFullChart_Click( object sender, EventArgs e )
        {
            if( ShowFullChartPress != null )
            {
                ShowFullChartPress( this, e );
            }
        }

        private void buttonAddEditComments_Click( object sender, EventArgs e )
        {
            if( AddEditCommentsPress != null )
            {
                AddEditCommentsPress( this, e );
            }
        }

        private void buttonAddEditDocumentation_Click( object sender, EventArgs e )
        {
            if( AddEditDocumentationPress != null )
            {
                AddEditDocumentationPress( this, e );
            }
        }

        /// <summary>
        /// Copies the trip's permalink; passing true keeps the data on the clipboard after the
        /// application exits.
        /// </summary>
        private void linkLabelCopyPermalink_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            Clipboard.SetDataObject( this._recorderData.Permalink, true );

            MessageBox.Show( this, "Permalink was copied to your clipboard" );
        }

        #endregion

        #region Language functions

        /// <summary>
        /// Replaces the designer title texts with localized ones. It does not touch the shipper or
        /// shipping-location titles, so the wedge-mode vendor captions set in the constructor
        /// remain.
        /// </summary>
        public void BindLanguage()
        {
            this.labelSerialNumberTitle.Text = Language.SERIAL_N_;
            this.labelSelectedRangesTitle.Text = Language.SELECTED_RANGES_;
            // Temperature recorder location and name
            this.lblLocationTitle.Text = Language.TEMPER_REC_LOCATION_;
            this.lblNameTitle.Text = Language.TEMPER_REC_NAME_;
            this.labelTotalTimeTitle.Text = Language.TOTAL_TIME_;
            this.labelHighTempTitle.Text = Language.HIGH_TEMPERATURE_;
            this.labelLowTempTitle.Text = Language.LOW_TEMPERATURE_;
            this.labelPORefNumberTitle1.Text = Language.REFERENCE_NUMBER_;
            this.labelPORefNumberTitle2.Text = Language.REFERENCE_NUMBER_;
            this.labelFirstPointTitle.Text = Language.FIRST_POINT_;
            this.labelLastPointTitle.Text = Language.LAST_POINT_;
            this.labelNumberOfSamplesTitle.Text = Language.N_OF_SAMPLES_;
            this.labelMeanTitle.Text = Language.MEAN_ST__DEV__;
            this.labelStoppedTitle.Text = Language.STOPPED_ON_;
            this.labelAlarmTitle.Text = Language.ALARM__;
            // The group caption reuses the alarm title text with trailing colons trimmed.
            this.groupBoxAlarm.Text = Language.ALARM__.TrimEnd( new char[] { ':' } ); 
        }

        #endregion
    }
}
