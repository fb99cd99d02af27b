namespace NewCustomerApplication.Controls
{
    partial class RecorderDataHeader
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelLeftData = new System.Windows.Forms.Panel();
            this.groupBoxDocumentation = new ColoredGroupBox();
            this.lblAcceptShipment = new System.Windows.Forms.Label();
            this.panelHider = new System.Windows.Forms.Panel();
            this.labelCommoditiesValue = new System.Windows.Forms.Label();
            this.buttonAddEditDocumentation = new System.Windows.Forms.Button();
            this.labelShippingLocationTitle = new System.Windows.Forms.Label();
            this.labelShipperTitle = new System.Windows.Forms.Label();
            this.labelDestinationDCTitle = new System.Windows.Forms.Label();
            this.labelCustomerValue = new System.Windows.Forms.Label();
            this.labelShippingLocationValue = new System.Windows.Forms.Label();
            this.labelCustomerTitle = new System.Windows.Forms.Label();
            this.labelDestinationDCValue = new System.Windows.Forms.Label();
            this.labelShipperValue = new System.Windows.Forms.Label();
            this.labelCarrierTitle = new System.Windows.Forms.Label();
            this.labelCommoditiesTitle = new System.Windows.Forms.Label();
            this.labelCarrierValue = new System.Windows.Forms.Label();
            this.panelDocumentationLine = new System.Windows.Forms.Panel();
            this.labelArrivalDateTimeValue = new System.Windows.Forms.Label();
            this.labelPORefNumberValue2 = new System.Windows.Forms.Label();
            this.labelArraivalDateTime = new System.Windows.Forms.Label();
            this.labelPORefNumberTitle2 = new System.Windows.Forms.Label();
            this.groupBoxAlarm = new ColoredGroupBox();
            this.labelAlarmValue = new System.Windows.Forms.Label();
            this.labelAlarmTitle = new System.Windows.Forms.Label();
            this.labelAlarmSettingsTitle = new System.Windows.Forms.Label();
            this.labelAlarmSettingValue = new System.Windows.Forms.Label();
            this.panelTopLeftData = new System.Windows.Forms.Panel();
            this.groupBoxSummaryOfRecordedData = new ColoredGroupBox();
            this.groupPulpTemp = new System.Windows.Forms.GroupBox();
            this.lblPulpRear = new System.Windows.Forms.Label();
            this.lblPulpMiddle = new System.Windows.Forms.Label();
            this.lblPulpFront = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.groupSurfaceTemp = new System.Windows.Forms.GroupBox();
            this.lblSurfaceRear = new System.Windows.Forms.Label();
            this.lblSurfaceMiddle = new System.Windows.Forms.Label();
            this.lblSurfaceFront = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelSummaryOfRecordedDataLine = new System.Windows.Forms.Panel();
            this.buttonShowFullChart = new System.Windows.Forms.Button();
            this.labelFirstPointTitle = new System.Windows.Forms.Label();
            this.labelLastPointValue = new System.Windows.Forms.Label();
            this.labelLastPointTitle = new System.Windows.Forms.Label();
            this.labelFirstPointValue = new System.Windows.Forms.Label();
            this.labelNumberOfSamplesValue = new System.Windows.Forms.Label();
            this.labelNumberOfSamplesTitle = new System.Windows.Forms.Label();
            this.labelTotalTimeValue = new System.Windows.Forms.Label();
            this.labelMeanTitle = new System.Windows.Forms.Label();
            this.labelMeanValue = new System.Windows.Forms.Label();
            this.labelTotalTimeTitle = new System.Windows.Forms.Label();
            this.labelHighTempValue = new System.Windows.Forms.Label();
            this.labelHighTempTitle = new System.Windows.Forms.Label();
            this.labelLowTempValue = new System.Windows.Forms.Label();
            this.labelLowTempTitle = new System.Windows.Forms.Label();
            this.labelStoppedTitle = new System.Windows.Forms.Label();
            this.labelStoppedValue = new System.Windows.Forms.Label();
            this.groupBoxDevice = new ColoredGroupBox();
            this.labelPORefNumberValue1 = new System.Windows.Forms.Label();
            this.labelSerialNumberValue = new System.Windows.Forms.TextBox();
            this.pnlLocation = new System.Windows.Forms.Panel();
            this.lblLocationValue = new System.Windows.Forms.Label();
            this.lblNameValue = new System.Windows.Forms.Label();
            this.lblNameTitle = new System.Windows.Forms.Label();
            this.lblLocationTitle = new System.Windows.Forms.Label();
            this.pnlDoor = new System.Windows.Forms.Panel();
            this.labelDoorNumberValue = new System.Windows.Forms.Label();
            this.labelInspectorValue = new System.Windows.Forms.Label();
            this.labelDeviceValue = new System.Windows.Forms.Label();
            this.labelSelectedRangesValue = new System.Windows.Forms.Label();
            this.labelByFenviTix = new System.Windows.Forms.Label();
            this.labelSelectedRangesTitle = new System.Windows.Forms.Label();
            this.labelDeviceTitle = new System.Windows.Forms.Label();
            this.labelDoorNumberTitle = new System.Windows.Forms.Label();
            this.labelInspectorTitle = new System.Windows.Forms.Label();
            this.labelSerialNumberTitle = new System.Windows.Forms.Label();
            this.labelPORefNumberTitle1 = new System.Windows.Forms.Label();
            this.panelRightData = new System.Windows.Forms.Panel();
            this.groupBoxWorkOrderComments = new ColoredGroupBox();
            this.textBoxWorkOrderComments = new System.Windows.Forms.TextBox();
            this.buttonAddEditComments = new System.Windows.Forms.Button();
            this.panelTrackingCode = new System.Windows.Forms.Panel();
            this.linkLabelCopyPermalink = new System.Windows.Forms.LinkLabel();
            this.labelTrackingCodeValue = new System.Windows.Forms.Label();
            this.labelTrackinCodeTitle = new System.Windows.Forms.Label();
            this.groupBoxExceptions = new ColoredGroupBox();
            this.labelLongestDurationBelowRangeValue = new System.Windows.Forms.Label();
            this.labelTotalTimeAboveRangeValue = new System.Windows.Forms.Label();
            this.labelNumberOfSamplesAboveRangeTitle = new System.Windows.Forms.Label();
            this.labelNumberOfSamplesAboveRangeValue = new System.Windows.Forms.Label();
            this.labelTotalTimeAboveRangeTitle = new System.Windows.Forms.Label();
            this.labelLongestDurationAboveRangeValue = new System.Windows.Forms.Label();
            this.labelTotalTimeBelowRangeValue = new System.Windows.Forms.Label();
            this.labelLongestDurationAboveRangeTitle = new System.Windows.Forms.Label();
            this.labelNumberOfSamplesBelowRangeValue = new System.Windows.Forms.Label();
            this.panelExceptionsLine = new System.Windows.Forms.Panel();
            this.labelNumberOfSamplesBelowRangeTitle = new System.Windows.Forms.Label();
            this.labelTotalTimeBelowRangeTitle = new System.Windows.Forms.Label();
            this.labelLongestDurationBelowRangeTitle = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.panelLeftData.SuspendLayout();
            this.groupBoxDocumentation.SuspendLayout();
            this.panelHider.SuspendLayout();
            this.groupBoxAlarm.SuspendLayout();
            this.panelTopLeftData.SuspendLayout();
            this.groupBoxSummaryOfRecordedData.SuspendLayout();
            this.groupPulpTemp.SuspendLayout();
            this.groupSurfaceTemp.SuspendLayout();
            this.groupBoxDevice.SuspendLayout();
            this.pnlLocation.SuspendLayout();
            this.pnlDoor.SuspendLayout();
            this.panelRightData.SuspendLayout();
            this.groupBoxWorkOrderComments.SuspendLayout();
            this.panelTrackingCode.SuspendLayout();
            this.groupBoxExceptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeftData
            // 
            this.panelLeftData.Controls.Add( this.groupBoxDocumentation );
            this.panelLeftData.Controls.Add( this.groupBoxAlarm );
            this.panelLeftData.Controls.Add( this.panelTopLeftData );
            this.panelLeftData.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeftData.Location = new System.Drawing.Point( 0, 0 );
            this.panelLeftData.Name = "panelLeftData";
            this.panelLeftData.Size = new System.Drawing.Size( 608, 312 );
            this.panelLeftData.TabIndex = 0;
            // 
            // groupBoxDocumentation
            // 
            this.groupBoxDocumentation.BorderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxDocumentation.Controls.Add( this.lblAcceptShipment );
            this.groupBoxDocumentation.Controls.Add( this.panelHider );
            this.groupBoxDocumentation.Controls.Add( this.buttonAddEditDocumentation );
            this.groupBoxDocumentation.Controls.Add( this.labelShippingLocationTitle );
            this.groupBoxDocumentation.Controls.Add( this.labelShipperTitle );
            this.groupBoxDocumentation.Controls.Add( this.labelDestinationDCTitle );
            this.groupBoxDocumentation.Controls.Add( this.labelCustomerValue );
            this.groupBoxDocumentation.Controls.Add( this.labelShippingLocationValue );
            this.groupBoxDocumentation.Controls.Add( this.labelCustomerTitle );
            this.groupBoxDocumentation.Controls.Add( this.labelDestinationDCValue );
            this.groupBoxDocumentation.Controls.Add( this.labelShipperValue );
            this.groupBoxDocumentation.Controls.Add( this.labelCarrierTitle );
            this.groupBoxDocumentation.Controls.Add( this.labelCommoditiesTitle );
            this.groupBoxDocumentation.Controls.Add( this.labelCarrierValue );
            this.groupBoxDocumentation.Controls.Add( this.panelDocumentationLine );
            this.groupBoxDocumentation.Controls.Add( this.labelArrivalDateTimeValue );
            this.groupBoxDocumentation.Controls.Add( this.labelPORefNumberValue2 );
            this.groupBoxDocumentation.Controls.Add( this.labelArraivalDateTime );
            this.groupBoxDocumentation.Controls.Add( this.labelPORefNumberTitle2 );
            this.groupBoxDocumentation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDocumentation.HeaderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxDocumentation.Location = new System.Drawing.Point( 0, 224 );
            this.groupBoxDocumentation.Name = "groupBoxDocumentation";
            this.groupBoxDocumentation.Size = new System.Drawing.Size( 608, 88 );
            this.groupBoxDocumentation.TabIndex = 2;
            this.groupBoxDocumentation.TabStop = false;
            this.groupBoxDocumentation.Text = "Documentation";
            // 
            // lblAcceptShipment
            // 
            this.lblAcceptShipment.AutoSize = true;
            this.lblAcceptShipment.Location = new System.Drawing.Point( 463, 64 );
            this.lblAcceptShipment.Name = "lblAcceptShipment";
            this.lblAcceptShipment.Size = new System.Drawing.Size( 0, 13 );
            this.lblAcceptShipment.TabIndex = 4;
            // 
            // panelHider
            // 
            this.panelHider.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.panelHider.Controls.Add( this.labelCommoditiesValue );
            this.panelHider.Location = new System.Drawing.Point( 351, 32 );
            this.panelHider.Name = "panelHider";
            this.panelHider.Size = new System.Drawing.Size( 133, 16 );
            this.panelHider.TabIndex = 3;
            // 
            // labelCommoditiesValue
            // 
            this.labelCommoditiesValue.AutoSize = true;
            this.labelCommoditiesValue.Location = new System.Drawing.Point( -3, 0 );
            this.labelCommoditiesValue.Name = "labelCommoditiesValue";
            this.labelCommoditiesValue.Size = new System.Drawing.Size( 27, 13 );
            this.labelCommoditiesValue.TabIndex = 0;
            this.labelCommoditiesValue.Text = "N/A";
            // 
            // buttonAddEditDocumentation
            // 
            this.buttonAddEditDocumentation.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonAddEditDocumentation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddEditDocumentation.ForeColor = System.Drawing.Color.MediumBlue;
            this.buttonAddEditDocumentation.Location = new System.Drawing.Point( 504, 16 );
            this.buttonAddEditDocumentation.Name = "buttonAddEditDocumentation";
            this.buttonAddEditDocumentation.Size = new System.Drawing.Size( 96, 32 );
            this.buttonAddEditDocumentation.TabIndex = 1;
            this.buttonAddEditDocumentation.Text = "Add/Edit Documentation";
            this.buttonAddEditDocumentation.Click += new System.EventHandler( this.buttonAddEditDocumentation_Click );
            // 
            // labelShippingLocationTitle
            // 
            this.labelShippingLocationTitle.Location = new System.Drawing.Point( 8, 16 );
            this.labelShippingLocationTitle.Name = "labelShippingLocationTitle";
            this.labelShippingLocationTitle.Size = new System.Drawing.Size( 104, 16 );
            this.labelShippingLocationTitle.TabIndex = 0;
            this.labelShippingLocationTitle.Text = "Shipping Location:";
            // 
            // labelShipperTitle
            // 
            this.labelShipperTitle.Location = new System.Drawing.Point( 8, 32 );
            this.labelShipperTitle.Name = "labelShipperTitle";
            this.labelShipperTitle.Size = new System.Drawing.Size( 104, 16 );
            this.labelShipperTitle.TabIndex = 0;
            this.labelShipperTitle.Text = "Shipper:";
            // 
            // labelDestinationDCTitle
            // 
            this.labelDestinationDCTitle.Location = new System.Drawing.Point( 8, 48 );
            this.labelDestinationDCTitle.Name = "labelDestinationDCTitle";
            this.labelDestinationDCTitle.Size = new System.Drawing.Size( 104, 16 );
            this.labelDestinationDCTitle.TabIndex = 0;
            this.labelDestinationDCTitle.Text = "Destination DC:";
            // 
            // labelCustomerValue
            // 
            this.labelCustomerValue.Location = new System.Drawing.Point( 112, 64 );
            this.labelCustomerValue.Name = "labelCustomerValue";
            this.labelCustomerValue.Size = new System.Drawing.Size( 136, 16 );
            this.labelCustomerValue.TabIndex = 0;
            this.labelCustomerValue.Text = "N/A";
            // 
            // labelShippingLocationValue
            // 
            this.labelShippingLocationValue.Location = new System.Drawing.Point( 112, 16 );
            this.labelShippingLocationValue.Name = "labelShippingLocationValue";
            this.labelShippingLocationValue.Size = new System.Drawing.Size( 136, 16 );
            this.labelShippingLocationValue.TabIndex = 0;
            this.labelShippingLocationValue.Text = "N/A";
            // 
            // labelCustomerTitle
            // 
            this.labelCustomerTitle.Location = new System.Drawing.Point( 8, 64 );
            this.labelCustomerTitle.Name = "labelCustomerTitle";
            this.labelCustomerTitle.Size = new System.Drawing.Size( 104, 16 );
            this.labelCustomerTitle.TabIndex = 0;
            this.labelCustomerTitle.Text = "Customer:";
            // 
            // labelDestinationDCValue
            // 
            this.labelDestinationDCValue.Location = new System.Drawing.Point( 112, 48 );
            this.labelDestinationDCValue.Name = "labelDestinationDCValue";
            this.labelDestinationDCValue.Size = new System.Drawing.Size( 136, 16 );
            this.labelDestinationDCValue.TabIndex = 0;
            this.labelDestinationDCValue.Text = "N/A";
            // 
            // labelShipperValue
            // 
            this.labelShipperValue.Location = new System.Drawing.Point( 112, 32 );
            this.labelShipperValue.Name = "labelShipperValue";
            this.labelShipperValue.Size = new System.Drawing.Size( 136, 16 );
            this.labelShipperValue.TabIndex = 0;
            this.labelShipperValue.Text = "N/A";
            // 
            // labelCarrierTitle
            // 
            this.labelCarrierTitle.Location = new System.Drawing.Point( 256, 16 );
            this.labelCarrierTitle.Name = "labelCarrierTitle";
            this.labelCarrierTitle.Size = new System.Drawing.Size( 80, 16 );
            this.labelCarrierTitle.TabIndex = 0;
            this.labelCarrierTitle.Text = "Carrier:";
            // 
            // labelCommoditiesTitle
            // 
            this.labelCommoditiesTitle.Location = new System.Drawing.Point( 256, 32 );
            this.labelCommoditiesTitle.Name = "labelCommoditiesTitle";
            this.labelCommoditiesTitle.Size = new System.Drawing.Size( 80, 16 );
            this.labelCommoditiesTitle.TabIndex = 0;
            this.labelCommoditiesTitle.Text = "Commodities:";
            // 
            // labelCarrierValue
            // 
            this.labelCarrierValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelCarrierValue.Location = new System.Drawing.Point( 348, 13 );
            this.labelCarrierValue.Name = "labelCarrierValue";
            this.labelCarrierValue.Size = new System.Drawing.Size( 141, 16 );
            this.labelCarrierValue.TabIndex = 0;
            this.labelCarrierValue.Text = "N/A";
            // 
            // panelDocumentationLine
            // 
            this.panelDocumentationLine.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.panelDocumentationLine.BackColor = System.Drawing.Color.DarkBlue;
            this.panelDocumentationLine.Location = new System.Drawing.Point( 248, 16 );
            this.panelDocumentationLine.Name = "panelDocumentationLine";
            this.panelDocumentationLine.Size = new System.Drawing.Size( 1, 64 );
            this.panelDocumentationLine.TabIndex = 2;
            // 
            // labelArrivalDateTimeValue
            // 
            this.labelArrivalDateTimeValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelArrivalDateTimeValue.Location = new System.Drawing.Point( 348, 64 );
            this.labelArrivalDateTimeValue.Name = "labelArrivalDateTimeValue";
            this.labelArrivalDateTimeValue.Size = new System.Drawing.Size( 117, 16 );
            this.labelArrivalDateTimeValue.TabIndex = 0;
            this.labelArrivalDateTimeValue.Text = "N/A";
            // 
            // labelPORefNumberValue2
            // 
            this.labelPORefNumberValue2.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelPORefNumberValue2.Location = new System.Drawing.Point( 348, 48 );
            this.labelPORefNumberValue2.Name = "labelPORefNumberValue2";
            this.labelPORefNumberValue2.Size = new System.Drawing.Size( 141, 16 );
            this.labelPORefNumberValue2.TabIndex = 0;
            this.labelPORefNumberValue2.Text = "N/A";
            // 
            // labelArraivalDateTime
            // 
            this.labelArraivalDateTime.Location = new System.Drawing.Point( 256, 64 );
            this.labelArraivalDateTime.Name = "labelArraivalDateTime";
            this.labelArraivalDateTime.Size = new System.Drawing.Size( 98, 16 );
            this.labelArraivalDateTime.TabIndex = 0;
            this.labelArraivalDateTime.Text = "Arrival Date/Time:";
            // 
            // labelPORefNumberTitle2
            // 
            this.labelPORefNumberTitle2.Location = new System.Drawing.Point( 256, 48 );
            this.labelPORefNumberTitle2.Name = "labelPORefNumberTitle2";
            this.labelPORefNumberTitle2.Size = new System.Drawing.Size( 80, 16 );
            this.labelPORefNumberTitle2.TabIndex = 0;
            this.labelPORefNumberTitle2.Text = "P.O./Ref. #:";
            // 
            // groupBoxAlarm
            // 
            this.groupBoxAlarm.BorderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxAlarm.Controls.Add( this.labelAlarmValue );
            this.groupBoxAlarm.Controls.Add( this.labelAlarmTitle );
            this.groupBoxAlarm.Controls.Add( this.labelAlarmSettingsTitle );
            this.groupBoxAlarm.Controls.Add( this.labelAlarmSettingValue );
            this.groupBoxAlarm.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxAlarm.HeaderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxAlarm.Location = new System.Drawing.Point( 0, 168 );
            this.groupBoxAlarm.Name = "groupBoxAlarm";
            this.groupBoxAlarm.Size = new System.Drawing.Size( 608, 56 );
            this.groupBoxAlarm.TabIndex = 1;
            this.groupBoxAlarm.TabStop = false;
            this.groupBoxAlarm.Text = "Alarm";
            this.groupBoxAlarm.Visible = false;
            // 
            // labelAlarmValue
            // 
            this.labelAlarmValue.Location = new System.Drawing.Point( 96, 16 );
            this.labelAlarmValue.Name = "labelAlarmValue";
            this.labelAlarmValue.Size = new System.Drawing.Size( 88, 16 );
            this.labelAlarmValue.TabIndex = 0;
            this.labelAlarmValue.Text = "N/A";
            // 
            // labelAlarmTitle
            // 
            this.labelAlarmTitle.Location = new System.Drawing.Point( 8, 16 );
            this.labelAlarmTitle.Name = "labelAlarmTitle";
            this.labelAlarmTitle.Size = new System.Drawing.Size( 88, 16 );
            this.labelAlarmTitle.TabIndex = 0;
            this.labelAlarmTitle.Text = "Alarm:";
            // 
            // labelAlarmSettingsTitle
            // 
            this.labelAlarmSettingsTitle.Location = new System.Drawing.Point( 8, 32 );
            this.labelAlarmSettingsTitle.Name = "labelAlarmSettingsTitle";
            this.labelAlarmSettingsTitle.Size = new System.Drawing.Size( 88, 16 );
            this.labelAlarmSettingsTitle.TabIndex = 0;
            this.labelAlarmSettingsTitle.Text = "Alarm Settings:";
            // 
            // labelAlarmSettingValue
            // 
            this.labelAlarmSettingValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelAlarmSettingValue.Location = new System.Drawing.Point( 96, 32 );
            this.labelAlarmSettingValue.Name = "labelAlarmSettingValue";
            this.labelAlarmSettingValue.Size = new System.Drawing.Size( 504, 16 );
            this.labelAlarmSettingValue.TabIndex = 0;
            this.labelAlarmSettingValue.Text = "N/A";
            // 
            // panelTopLeftData
            // 
            this.panelTopLeftData.Controls.Add( this.groupBoxSummaryOfRecordedData );
            this.panelTopLeftData.Controls.Add( this.groupBoxDevice );
            this.panelTopLeftData.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopLeftData.Location = new System.Drawing.Point( 0, 0 );
            this.panelTopLeftData.MinimumSize = new System.Drawing.Size( 608, 168 );
            this.panelTopLeftData.Name = "panelTopLeftData";
            this.panelTopLeftData.Size = new System.Drawing.Size( 608, 168 );
            this.panelTopLeftData.TabIndex = 0;
            // 
            // groupBoxSummaryOfRecordedData
            // 
            this.groupBoxSummaryOfRecordedData.BorderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.groupPulpTemp );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.groupSurfaceTemp );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.panelSummaryOfRecordedDataLine );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.buttonShowFullChart );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelFirstPointTitle );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelLastPointValue );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelLastPointTitle );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelFirstPointValue );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelNumberOfSamplesValue );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelNumberOfSamplesTitle );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelTotalTimeValue );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelMeanTitle );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelMeanValue );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelTotalTimeTitle );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelHighTempValue );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelHighTempTitle );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelLowTempValue );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelLowTempTitle );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelStoppedTitle );
            this.groupBoxSummaryOfRecordedData.Controls.Add( this.labelStoppedValue );
            this.groupBoxSummaryOfRecordedData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSummaryOfRecordedData.HeaderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxSummaryOfRecordedData.Location = new System.Drawing.Point( 216, 0 );
            this.groupBoxSummaryOfRecordedData.MinimumSize = new System.Drawing.Size( 392, 168 );
            this.groupBoxSummaryOfRecordedData.Name = "groupBoxSummaryOfRecordedData";
            this.groupBoxSummaryOfRecordedData.Size = new System.Drawing.Size( 392, 168 );
            this.groupBoxSummaryOfRecordedData.TabIndex = 1;
            this.groupBoxSummaryOfRecordedData.TabStop = false;
            this.groupBoxSummaryOfRecordedData.Text = "Summary of Recorded Data";
            // 
            // groupPulpTemp
            // 
            this.groupPulpTemp.Controls.Add( this.lblPulpRear );
            this.groupPulpTemp.Controls.Add( this.lblPulpMiddle );
            this.groupPulpTemp.Controls.Add( this.lblPulpFront );
            this.groupPulpTemp.Controls.Add( this.label10 );
            this.groupPulpTemp.Controls.Add( this.label11 );
            this.groupPulpTemp.Controls.Add( this.label12 );
            this.groupPulpTemp.Location = new System.Drawing.Point( 199, 99 );
            this.groupPulpTemp.Name = "groupPulpTemp";
            this.groupPulpTemp.Size = new System.Drawing.Size( 178, 66 );
            this.groupPulpTemp.TabIndex = 4;
            this.groupPulpTemp.TabStop = false;
            this.groupPulpTemp.Text = "Pulp Temperatures";
            // 
            // lblPulpRear
            // 
            this.lblPulpRear.Location = new System.Drawing.Point( 51, 46 );
            this.lblPulpRear.Name = "lblPulpRear";
            this.lblPulpRear.Size = new System.Drawing.Size( 112, 16 );
            this.lblPulpRear.TabIndex = 6;
            this.lblPulpRear.Text = "N/A";
            // 
            // lblPulpMiddle
            // 
            this.lblPulpMiddle.Location = new System.Drawing.Point( 51, 33 );
            this.lblPulpMiddle.Name = "lblPulpMiddle";
            this.lblPulpMiddle.Size = new System.Drawing.Size( 112, 16 );
            this.lblPulpMiddle.TabIndex = 5;
            this.lblPulpMiddle.Text = "N/A";
            // 
            // lblPulpFront
            // 
            this.lblPulpFront.Location = new System.Drawing.Point( 51, 20 );
            this.lblPulpFront.Name = "lblPulpFront";
            this.lblPulpFront.Size = new System.Drawing.Size( 112, 16 );
            this.lblPulpFront.TabIndex = 4;
            this.lblPulpFront.Text = "N/A";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point( 7, 46 );
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size( 30, 13 );
            this.label10.TabIndex = 2;
            this.label10.Text = "Rear";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point( 7, 33 );
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size( 38, 13 );
            this.label11.TabIndex = 1;
            this.label11.Text = "Middle";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point( 7, 20 );
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size( 31, 13 );
            this.label12.TabIndex = 0;
            this.label12.Text = "Front";
            // 
            // groupSurfaceTemp
            // 
            this.groupSurfaceTemp.Controls.Add( this.lblSurfaceRear );
            this.groupSurfaceTemp.Controls.Add( this.lblSurfaceMiddle );
            this.groupSurfaceTemp.Controls.Add( this.lblSurfaceFront );
            this.groupSurfaceTemp.Controls.Add( this.label3 );
            this.groupSurfaceTemp.Controls.Add( this.label2 );
            this.groupSurfaceTemp.Controls.Add( this.label1 );
            this.groupSurfaceTemp.Location = new System.Drawing.Point( 6, 99 );
            this.groupSurfaceTemp.Name = "groupSurfaceTemp";
            this.groupSurfaceTemp.Size = new System.Drawing.Size( 178, 66 );
            this.groupSurfaceTemp.TabIndex = 3;
            this.groupSurfaceTemp.TabStop = false;
            this.groupSurfaceTemp.Text = "Surface Temperatures";
            // 
            // lblSurfaceRear
            // 
            this.lblSurfaceRear.Location = new System.Drawing.Point( 51, 46 );
            this.lblSurfaceRear.Name = "lblSurfaceRear";
            this.lblSurfaceRear.Size = new System.Drawing.Size( 112, 16 );
            this.lblSurfaceRear.TabIndex = 6;
            this.lblSurfaceRear.Text = "N/A";
            // 
            // lblSurfaceMiddle
            // 
            this.lblSurfaceMiddle.Location = new System.Drawing.Point( 51, 33 );
            this.lblSurfaceMiddle.Name = "lblSurfaceMiddle";
            this.lblSurfaceMiddle.Size = new System.Drawing.Size( 112, 16 );
            this.lblSurfaceMiddle.TabIndex = 5;
            this.lblSurfaceMiddle.Text = "N/A";
            // 
            // lblSurfaceFront
            // 
            this.lblSurfaceFront.Location = new System.Drawing.Point( 51, 20 );
            this.lblSurfaceFront.Name = "lblSurfaceFront";
            this.lblSurfaceFront.Size = new System.Drawing.Size( 112, 16 );
            this.lblSurfaceFront.TabIndex = 4;
            this.lblSurfaceFront.Text = "N/A";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 7, 46 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 30, 13 );
            this.label3.TabIndex = 2;
            this.label3.Text = "Rear";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 7, 33 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 38, 13 );
            this.label2.TabIndex = 1;
            this.label2.Text = "Middle";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 7, 20 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 31, 13 );
            this.label1.TabIndex = 0;
            this.label1.Text = "Front";
            // 
            // panelSummaryOfRecordedDataLine
            // 
            this.panelSummaryOfRecordedDataLine.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.panelSummaryOfRecordedDataLine.BackColor = System.Drawing.Color.DarkBlue;
            this.panelSummaryOfRecordedDataLine.Location = new System.Drawing.Point( 192, 16 );
            this.panelSummaryOfRecordedDataLine.Name = "panelSummaryOfRecordedDataLine";
            this.panelSummaryOfRecordedDataLine.Size = new System.Drawing.Size( 1, 144 );
            this.panelSummaryOfRecordedDataLine.TabIndex = 2;
            // 
            // buttonShowFullChart
            // 
            this.buttonShowFullChart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonShowFullChart.ForeColor = System.Drawing.Color.MediumBlue;
            this.buttonShowFullChart.Location = new System.Drawing.Point( 8, 72 );
            this.buttonShowFullChart.Name = "buttonShowFullChart";
            this.buttonShowFullChart.Size = new System.Drawing.Size( 176, 23 );
            this.buttonShowFullChart.TabIndex = 1;
            this.buttonShowFullChart.Text = "Show Full Chart";
            this.buttonShowFullChart.Click += new System.EventHandler( this.buttonShowFullChart_Click );
            // 
            // labelFirstPointTitle
            // 
            this.labelFirstPointTitle.Location = new System.Drawing.Point( 8, 16 );
            this.labelFirstPointTitle.Name = "labelFirstPointTitle";
            this.labelFirstPointTitle.Size = new System.Drawing.Size( 72, 16 );
            this.labelFirstPointTitle.TabIndex = 0;
            this.labelFirstPointTitle.Text = "First Point:";
            // 
            // labelLastPointValue
            // 
            this.labelLastPointValue.Location = new System.Drawing.Point( 80, 32 );
            this.labelLastPointValue.Name = "labelLastPointValue";
            this.labelLastPointValue.Size = new System.Drawing.Size( 112, 16 );
            this.labelLastPointValue.TabIndex = 0;
            this.labelLastPointValue.Text = "N/A";
            // 
            // labelLastPointTitle
            // 
            this.labelLastPointTitle.Location = new System.Drawing.Point( 8, 32 );
            this.labelLastPointTitle.Name = "labelLastPointTitle";
            this.labelLastPointTitle.Size = new System.Drawing.Size( 72, 16 );
            this.labelLastPointTitle.TabIndex = 0;
            this.labelLastPointTitle.Text = "Last Point:";
            // 
            // labelFirstPointValue
            // 
            this.labelFirstPointValue.Location = new System.Drawing.Point( 80, 16 );
            this.labelFirstPointValue.Name = "labelFirstPointValue";
            this.labelFirstPointValue.Size = new System.Drawing.Size( 112, 16 );
            this.labelFirstPointValue.TabIndex = 0;
            this.labelFirstPointValue.Text = "N/A";
            // 
            // labelNumberOfSamplesValue
            // 
            this.labelNumberOfSamplesValue.Location = new System.Drawing.Point( 80, 48 );
            this.labelNumberOfSamplesValue.Name = "labelNumberOfSamplesValue";
            this.labelNumberOfSamplesValue.Size = new System.Drawing.Size( 112, 16 );
            this.labelNumberOfSamplesValue.TabIndex = 0;
            this.labelNumberOfSamplesValue.Text = "N/A";
            // 
            // labelNumberOfSamplesTitle
            // 
            this.labelNumberOfSamplesTitle.Location = new System.Drawing.Point( 8, 48 );
            this.labelNumberOfSamplesTitle.Name = "labelNumberOfSamplesTitle";
            this.labelNumberOfSamplesTitle.Size = new System.Drawing.Size( 72, 16 );
            this.labelNumberOfSamplesTitle.TabIndex = 0;
            this.labelNumberOfSamplesTitle.Text = "# of samples:";
            // 
            // labelTotalTimeValue
            // 
            this.labelTotalTimeValue.Location = new System.Drawing.Point( 272, 16 );
            this.labelTotalTimeValue.Name = "labelTotalTimeValue";
            this.labelTotalTimeValue.Size = new System.Drawing.Size( 112, 16 );
            this.labelTotalTimeValue.TabIndex = 0;
            this.labelTotalTimeValue.Text = "N/A";
            // 
            // labelMeanTitle
            // 
            this.labelMeanTitle.Location = new System.Drawing.Point( 200, 48 );
            this.labelMeanTitle.Name = "labelMeanTitle";
            this.labelMeanTitle.Size = new System.Drawing.Size( 72, 16 );
            this.labelMeanTitle.TabIndex = 0;
            this.labelMeanTitle.Text = "Mean:";
            // 
            // labelMeanValue
            // 
            this.labelMeanValue.Location = new System.Drawing.Point( 272, 48 );
            this.labelMeanValue.Name = "labelMeanValue";
            this.labelMeanValue.Size = new System.Drawing.Size( 112, 16 );
            this.labelMeanValue.TabIndex = 0;
            this.labelMeanValue.Text = "N/A";
            // 
            // labelTotalTimeTitle
            // 
            this.labelTotalTimeTitle.Location = new System.Drawing.Point( 200, 16 );
            this.labelTotalTimeTitle.Name = "labelTotalTimeTitle";
            this.labelTotalTimeTitle.Size = new System.Drawing.Size( 72, 16 );
            this.labelTotalTimeTitle.TabIndex = 0;
            this.labelTotalTimeTitle.Text = "Total Time:";
            // 
            // labelHighTempValue
            // 
            this.labelHighTempValue.Location = new System.Drawing.Point( 272, 32 );
            this.labelHighTempValue.Name = "labelHighTempValue";
            this.labelHighTempValue.Size = new System.Drawing.Size( 112, 16 );
            this.labelHighTempValue.TabIndex = 0;
            this.labelHighTempValue.Text = "N/A";
            // 
            // labelHighTempTitle
            // 
            this.labelHighTempTitle.Location = new System.Drawing.Point( 200, 32 );
            this.labelHighTempTitle.Name = "labelHighTempTitle";
            this.labelHighTempTitle.Size = new System.Drawing.Size( 72, 16 );
            this.labelHighTempTitle.TabIndex = 0;
            this.labelHighTempTitle.Text = "High Temp:";
            // 
            // labelLowTempValue
            // 
            this.labelLowTempValue.Location = new System.Drawing.Point( 272, 64 );
            this.labelLowTempValue.Name = "labelLowTempValue";
            this.labelLowTempValue.Size = new System.Drawing.Size( 112, 16 );
            this.labelLowTempValue.TabIndex = 0;
            this.labelLowTempValue.Text = "N/A";
            // 
            // labelLowTempTitle
            // 
            this.labelLowTempTitle.Location = new System.Drawing.Point( 200, 64 );
            this.labelLowTempTitle.Name = "labelLowTempTitle";
            this.labelLowTempTitle.Size = new System.Drawing.Size( 72, 16 );
            this.labelLowTempTitle.TabIndex = 0;
            this.labelLowTempTitle.Text = "Low Temp:";
            // 
            // labelStoppedTitle
            // 
            this.labelStoppedTitle.Location = new System.Drawing.Point( 200, 80 );
            this.labelStoppedTitle.Name = "labelStoppedTitle";
            this.labelStoppedTitle.Size = new System.Drawing.Size( 72, 16 );
            this.labelStoppedTitle.TabIndex = 0;
            this.labelStoppedTitle.Text = "Stopped:";
            // 
            // labelStoppedValue
            // 
            this.labelStoppedValue.Location = new System.Drawing.Point( 272, 80 );
            this.labelStoppedValue.Name = "labelStoppedValue";
            this.labelStoppedValue.Size = new System.Drawing.Size( 112, 16 );
            this.labelStoppedValue.TabIndex = 0;
            this.labelStoppedValue.Text = "N/A";
            // 
            // groupBoxDevice
            // 
            this.groupBoxDevice.BorderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxDevice.Controls.Add( this.labelPORefNumberValue1 );
            this.groupBoxDevice.Controls.Add( this.labelSerialNumberValue );
            this.groupBoxDevice.Controls.Add( this.pnlLocation );
            this.groupBoxDevice.Controls.Add( this.pnlDoor );
            this.groupBoxDevice.Controls.Add( this.labelSerialNumberTitle );
            this.groupBoxDevice.Controls.Add( this.labelPORefNumberTitle1 );
            this.groupBoxDevice.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBoxDevice.HeaderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxDevice.Location = new System.Drawing.Point( 0, 0 );
            this.groupBoxDevice.Name = "groupBoxDevice";
            this.groupBoxDevice.Size = new System.Drawing.Size( 216, 168 );
            this.groupBoxDevice.TabIndex = 0;
            this.groupBoxDevice.TabStop = false;
            this.groupBoxDevice.Text = "Temperature Recorder";
            // 
            // labelPORefNumberValue1
            // 
            this.labelPORefNumberValue1.Location = new System.Drawing.Point( 99, 32 );
            this.labelPORefNumberValue1.Margin = new System.Windows.Forms.Padding( 0 );
            this.labelPORefNumberValue1.Name = "labelPORefNumberValue1";
            this.labelPORefNumberValue1.Size = new System.Drawing.Size( 115, 16 );
            this.labelPORefNumberValue1.TabIndex = 0;
            this.labelPORefNumberValue1.Text = "N/A";
            // 
            // labelSerialNumberValue
            // 
            this.labelSerialNumberValue.BackColor = System.Drawing.SystemColors.Control;
            this.labelSerialNumberValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.labelSerialNumberValue.Location = new System.Drawing.Point( 99, 16 );
            this.labelSerialNumberValue.Margin = new System.Windows.Forms.Padding( 0 );
            this.labelSerialNumberValue.Name = "labelSerialNumberValue";
            this.labelSerialNumberValue.ReadOnly = true;
            this.labelSerialNumberValue.Size = new System.Drawing.Size( 115, 13 );
            this.labelSerialNumberValue.TabIndex = 0;
            this.labelSerialNumberValue.Text = "N/A";
            // 
            // pnlLocation
            // 
            this.pnlLocation.Controls.Add( this.lblLocationValue );
            this.pnlLocation.Controls.Add( this.lblNameValue );
            this.pnlLocation.Controls.Add( this.lblNameTitle );
            this.pnlLocation.Controls.Add( this.lblLocationTitle );
            this.pnlLocation.Location = new System.Drawing.Point( 8, 48 );
            this.pnlLocation.Name = "pnlLocation";
            this.pnlLocation.Size = new System.Drawing.Size( 200, 32 );
            this.pnlLocation.TabIndex = 7;
            // 
            // lblLocationValue
            // 
            this.lblLocationValue.Location = new System.Drawing.Point( 91, 0 );
            this.lblLocationValue.Margin = new System.Windows.Forms.Padding( 0 );
            this.lblLocationValue.Name = "lblLocationValue";
            this.lblLocationValue.Size = new System.Drawing.Size( 115, 16 );
            this.lblLocationValue.TabIndex = 2;
            this.lblLocationValue.Text = "N/A";
            // 
            // lblNameValue
            // 
            this.lblNameValue.Location = new System.Drawing.Point( 91, 16 );
            this.lblNameValue.Margin = new System.Windows.Forms.Padding( 0 );
            this.lblNameValue.Name = "lblNameValue";
            this.lblNameValue.Size = new System.Drawing.Size( 115, 16 );
            this.lblNameValue.TabIndex = 4;
            this.lblNameValue.Text = "N/A";
            // 
            // lblNameTitle
            // 
            this.lblNameTitle.Location = new System.Drawing.Point( 0, 16 );
            this.lblNameTitle.Name = "lblNameTitle";
            this.lblNameTitle.Size = new System.Drawing.Size( 96, 16 );
            this.lblNameTitle.TabIndex = 5;
            this.lblNameTitle.Text = "Name:";
            // 
            // lblLocationTitle
            // 
            this.lblLocationTitle.Location = new System.Drawing.Point( 0, 0 );
            this.lblLocationTitle.Name = "lblLocationTitle";
            this.lblLocationTitle.Size = new System.Drawing.Size( 96, 16 );
            this.lblLocationTitle.TabIndex = 3;
            this.lblLocationTitle.Text = "Location:";
            // 
            // pnlDoor
            // 
            this.pnlDoor.Controls.Add( this.labelDoorNumberValue );
            this.pnlDoor.Controls.Add( this.labelInspectorValue );
            this.pnlDoor.Controls.Add( this.labelDeviceValue );
            this.pnlDoor.Controls.Add( this.labelSelectedRangesValue );
            this.pnlDoor.Controls.Add( this.labelByFenviTix );
            this.pnlDoor.Controls.Add( this.labelSelectedRangesTitle );
            this.pnlDoor.Controls.Add( this.labelDeviceTitle );
            this.pnlDoor.Controls.Add( this.labelDoorNumberTitle );
            this.pnlDoor.Controls.Add( this.labelInspectorTitle );
            this.pnlDoor.Location = new System.Drawing.Point( 8, 80 );
            this.pnlDoor.Name = "pnlDoor";
            this.pnlDoor.Size = new System.Drawing.Size( 200, 80 );
            this.pnlDoor.TabIndex = 6;
            // 
            // labelDoorNumberValue
            // 
            this.labelDoorNumberValue.Location = new System.Drawing.Point( 91, 0 );
            this.labelDoorNumberValue.Margin = new System.Windows.Forms.Padding( 0 );
            this.labelDoorNumberValue.Name = "labelDoorNumberValue";
            this.labelDoorNumberValue.Size = new System.Drawing.Size( 115, 16 );
            this.labelDoorNumberValue.TabIndex = 0;
            this.labelDoorNumberValue.Text = "N/A";
            // 
            // labelInspectorValue
            // 
            this.labelInspectorValue.Location = new System.Drawing.Point( 91, 16 );
            this.labelInspectorValue.Margin = new System.Windows.Forms.Padding( 0 );
            this.labelInspectorValue.Name = "labelInspectorValue";
            this.labelInspectorValue.Size = new System.Drawing.Size( 115, 16 );
            this.labelInspectorValue.TabIndex = 0;
            this.labelInspectorValue.Text = "N/A";
            // 
            // labelDeviceValue
            // 
            this.labelDeviceValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelDeviceValue.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelDeviceValue.Location = new System.Drawing.Point( 91, 48 );
            this.labelDeviceValue.Margin = new System.Windows.Forms.Padding( 0 );
            this.labelDeviceValue.Name = "labelDeviceValue";
            this.labelDeviceValue.Size = new System.Drawing.Size( 115, 16 );
            this.labelDeviceValue.TabIndex = 0;
            this.labelDeviceValue.Text = "N/A";
            // 
            // labelSelectedRangesValue
            // 
            this.labelSelectedRangesValue.Location = new System.Drawing.Point( 91, 32 );
            this.labelSelectedRangesValue.Margin = new System.Windows.Forms.Padding( 0 );
            this.labelSelectedRangesValue.Name = "labelSelectedRangesValue";
            this.labelSelectedRangesValue.Size = new System.Drawing.Size( 115, 16 );
            this.labelSelectedRangesValue.TabIndex = 0;
            this.labelSelectedRangesValue.Text = "N/A";
            // 
            // labelByFenviTix
            // 
            this.labelByFenviTix.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelByFenviTix.Location = new System.Drawing.Point( 0, 64 );
            this.labelByFenviTix.Name = "labelByFenviTix";
            this.labelByFenviTix.Size = new System.Drawing.Size( 200, 16 );
            this.labelByFenviTix.TabIndex = 1;
            this.labelByFenviTix.Text = "By FenviTix";
            // 
            // labelSelectedRangesTitle
            // 
            this.labelSelectedRangesTitle.Location = new System.Drawing.Point( 0, 32 );
            this.labelSelectedRangesTitle.Name = "labelSelectedRangesTitle";
            this.labelSelectedRangesTitle.Size = new System.Drawing.Size( 96, 16 );
            this.labelSelectedRangesTitle.TabIndex = 0;
            this.labelSelectedRangesTitle.Text = "Selected Ranges:";
            // 
            // labelDeviceTitle
            // 
            this.labelDeviceTitle.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelDeviceTitle.Location = new System.Drawing.Point( 0, 48 );
            this.labelDeviceTitle.Name = "labelDeviceTitle";
            this.labelDeviceTitle.Size = new System.Drawing.Size( 96, 16 );
            this.labelDeviceTitle.TabIndex = 0;
            this.labelDeviceTitle.Text = "Type:";
            // 
            // labelDoorNumberTitle
            // 
            this.labelDoorNumberTitle.Location = new System.Drawing.Point( 0, 0 );
            this.labelDoorNumberTitle.Name = "labelDoorNumberTitle";
            this.labelDoorNumberTitle.Size = new System.Drawing.Size( 96, 16 );
            this.labelDoorNumberTitle.TabIndex = 0;
            this.labelDoorNumberTitle.Text = "Door #:";
            // 
            // labelInspectorTitle
            // 
            this.labelInspectorTitle.Location = new System.Drawing.Point( 0, 16 );
            this.labelInspectorTitle.Name = "labelInspectorTitle";
            this.labelInspectorTitle.Size = new System.Drawing.Size( 96, 16 );
            this.labelInspectorTitle.TabIndex = 0;
            this.labelInspectorTitle.Text = "Inspector:";
            // 
            // labelSerialNumberTitle
            // 
            this.labelSerialNumberTitle.Location = new System.Drawing.Point( 8, 16 );
            this.labelSerialNumberTitle.Name = "labelSerialNumberTitle";
            this.labelSerialNumberTitle.Size = new System.Drawing.Size( 96, 16 );
            this.labelSerialNumberTitle.TabIndex = 0;
            this.labelSerialNumberTitle.Text = "Serial Number:";
            // 
            // labelPORefNumberTitle1
            // 
            this.labelPORefNumberTitle1.Location = new System.Drawing.Point( 8, 32 );
            this.labelPORefNumberTitle1.Name = "labelPORefNumberTitle1";
            this.labelPORefNumberTitle1.Size = new System.Drawing.Size( 96, 16 );
            this.labelPORefNumberTitle1.TabIndex = 0;
            this.labelPORefNumberTitle1.Text = "P.O./Ref. #:";
            // 
            // panelRightData
            // 
            this.panelRightData.Controls.Add( this.groupBoxWorkOrderComments );
            this.panelRightData.Controls.Add( this.panelTrackingCode );
            this.panelRightData.Controls.Add( this.groupBoxExceptions );
            this.panelRightData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRightData.Location = new System.Drawing.Point( 608, 0 );
            this.panelRightData.Name = "panelRightData";
            this.panelRightData.Size = new System.Drawing.Size( 222, 312 );
            this.panelRightData.TabIndex = 1;
            // 
            // groupBoxWorkOrderComments
            // 
            this.groupBoxWorkOrderComments.BorderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxWorkOrderComments.Controls.Add( this.textBoxWorkOrderComments );
            this.groupBoxWorkOrderComments.Controls.Add( this.buttonAddEditComments );
            this.groupBoxWorkOrderComments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxWorkOrderComments.HeaderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxWorkOrderComments.Location = new System.Drawing.Point( 0, 128 );
            this.groupBoxWorkOrderComments.Name = "groupBoxWorkOrderComments";
            this.groupBoxWorkOrderComments.Size = new System.Drawing.Size( 222, 160 );
            this.groupBoxWorkOrderComments.TabIndex = 2;
            this.groupBoxWorkOrderComments.TabStop = false;
            this.groupBoxWorkOrderComments.Text = "Work Order/Comments";
            // 
            // textBoxWorkOrderComments
            // 
            this.textBoxWorkOrderComments.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBoxWorkOrderComments.Location = new System.Drawing.Point( 8, 16 );
            this.textBoxWorkOrderComments.Multiline = true;
            this.textBoxWorkOrderComments.Name = "textBoxWorkOrderComments";
            this.textBoxWorkOrderComments.ReadOnly = true;
            this.textBoxWorkOrderComments.Size = new System.Drawing.Size( 120, 136 );
            this.textBoxWorkOrderComments.TabIndex = 1;
            // 
            // buttonAddEditComments
            // 
            this.buttonAddEditComments.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonAddEditComments.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddEditComments.ForeColor = System.Drawing.Color.MediumBlue;
            this.buttonAddEditComments.Location = new System.Drawing.Point( 136, 16 );
            this.buttonAddEditComments.Name = "buttonAddEditComments";
            this.buttonAddEditComments.Size = new System.Drawing.Size( 75, 23 );
            this.buttonAddEditComments.TabIndex = 0;
            this.buttonAddEditComments.Text = "Add/Edit";
            this.buttonAddEditComments.Click += new System.EventHandler( this.buttonAddEditComments_Click );
            // 
            // panelTrackingCode
            // 
            this.panelTrackingCode.Controls.Add( this.linkLabelCopyPermalink );
            this.panelTrackingCode.Controls.Add( this.labelTrackingCodeValue );
            this.panelTrackingCode.Controls.Add( this.labelTrackinCodeTitle );
            this.panelTrackingCode.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelTrackingCode.Location = new System.Drawing.Point( 0, 288 );
            this.panelTrackingCode.Name = "panelTrackingCode";
            this.panelTrackingCode.Size = new System.Drawing.Size( 222, 24 );
            this.panelTrackingCode.TabIndex = 1;
            // 
            // linkLabelCopyPermalink
            // 
            this.linkLabelCopyPermalink.Location = new System.Drawing.Point( 160, 8 );
            this.linkLabelCopyPermalink.Name = "linkLabelCopyPermalink";
            this.linkLabelCopyPermalink.Size = new System.Drawing.Size( 100, 16 );
            this.linkLabelCopyPermalink.TabIndex = 2;
            this.linkLabelCopyPermalink.TabStop = true;
            this.linkLabelCopyPermalink.Text = "Copy Permalink";
            this.linkLabelCopyPermalink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.linkLabelCopyPermalink_LinkClicked );
            // 
            // labelTrackingCodeValue
            // 
            this.labelTrackingCodeValue.Location = new System.Drawing.Point( 96, 8 );
            this.labelTrackingCodeValue.Name = "labelTrackingCodeValue";
            this.labelTrackingCodeValue.Size = new System.Drawing.Size( 64, 16 );
            this.labelTrackingCodeValue.TabIndex = 1;
            this.labelTrackingCodeValue.Text = "N/A";
            // 
            // labelTrackinCodeTitle
            // 
            this.labelTrackinCodeTitle.Location = new System.Drawing.Point( 8, 8 );
            this.labelTrackinCodeTitle.Name = "labelTrackinCodeTitle";
            this.labelTrackinCodeTitle.Size = new System.Drawing.Size( 88, 16 );
            this.labelTrackinCodeTitle.TabIndex = 0;
            this.labelTrackinCodeTitle.Text = "Tracking Code:";
            // 
            // groupBoxExceptions
            // 
            this.groupBoxExceptions.BorderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxExceptions.Controls.Add( this.labelLongestDurationBelowRangeValue );
            this.groupBoxExceptions.Controls.Add( this.labelTotalTimeAboveRangeValue );
            this.groupBoxExceptions.Controls.Add( this.labelNumberOfSamplesAboveRangeTitle );
            this.groupBoxExceptions.Controls.Add( this.labelNumberOfSamplesAboveRangeValue );
            this.groupBoxExceptions.Controls.Add( this.labelTotalTimeAboveRangeTitle );
            this.groupBoxExceptions.Controls.Add( this.labelLongestDurationAboveRangeValue );
            this.groupBoxExceptions.Controls.Add( this.labelTotalTimeBelowRangeValue );
            this.groupBoxExceptions.Controls.Add( this.labelLongestDurationAboveRangeTitle );
            this.groupBoxExceptions.Controls.Add( this.labelNumberOfSamplesBelowRangeValue );
            this.groupBoxExceptions.Controls.Add( this.panelExceptionsLine );
            this.groupBoxExceptions.Controls.Add( this.labelNumberOfSamplesBelowRangeTitle );
            this.groupBoxExceptions.Controls.Add( this.labelTotalTimeBelowRangeTitle );
            this.groupBoxExceptions.Controls.Add( this.labelLongestDurationBelowRangeTitle );
            this.groupBoxExceptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxExceptions.HeaderColor = System.Drawing.Color.DarkBlue;
            this.groupBoxExceptions.Location = new System.Drawing.Point( 0, 0 );
            this.groupBoxExceptions.Name = "groupBoxExceptions";
            this.groupBoxExceptions.Size = new System.Drawing.Size( 222, 128 );
            this.groupBoxExceptions.TabIndex = 0;
            this.groupBoxExceptions.TabStop = false;
            this.groupBoxExceptions.Text = "Exceptions";
            // 
            // labelLongestDurationBelowRangeValue
            // 
            this.labelLongestDurationBelowRangeValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelLongestDurationBelowRangeValue.Location = new System.Drawing.Point( 176, 88 );
            this.labelLongestDurationBelowRangeValue.Name = "labelLongestDurationBelowRangeValue";
            this.labelLongestDurationBelowRangeValue.Size = new System.Drawing.Size( 40, 16 );
            this.labelLongestDurationBelowRangeValue.TabIndex = 0;
            this.labelLongestDurationBelowRangeValue.Text = "N/A";
            // 
            // labelTotalTimeAboveRangeValue
            // 
            this.labelTotalTimeAboveRangeValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelTotalTimeAboveRangeValue.Location = new System.Drawing.Point( 176, 16 );
            this.labelTotalTimeAboveRangeValue.Name = "labelTotalTimeAboveRangeValue";
            this.labelTotalTimeAboveRangeValue.Size = new System.Drawing.Size( 40, 16 );
            this.labelTotalTimeAboveRangeValue.TabIndex = 0;
            this.labelTotalTimeAboveRangeValue.Text = "N/A";
            // 
            // labelNumberOfSamplesAboveRangeTitle
            // 
            this.labelNumberOfSamplesAboveRangeTitle.Location = new System.Drawing.Point( 8, 48 );
            this.labelNumberOfSamplesAboveRangeTitle.Name = "labelNumberOfSamplesAboveRangeTitle";
            this.labelNumberOfSamplesAboveRangeTitle.Size = new System.Drawing.Size( 168, 16 );
            this.labelNumberOfSamplesAboveRangeTitle.TabIndex = 0;
            this.labelNumberOfSamplesAboveRangeTitle.Text = "# of samples above range:";
            // 
            // labelNumberOfSamplesAboveRangeValue
            // 
            this.labelNumberOfSamplesAboveRangeValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelNumberOfSamplesAboveRangeValue.Location = new System.Drawing.Point( 176, 48 );
            this.labelNumberOfSamplesAboveRangeValue.Name = "labelNumberOfSamplesAboveRangeValue";
            this.labelNumberOfSamplesAboveRangeValue.Size = new System.Drawing.Size( 40, 16 );
            this.labelNumberOfSamplesAboveRangeValue.TabIndex = 0;
            this.labelNumberOfSamplesAboveRangeValue.Text = "N/A";
            // 
            // labelTotalTimeAboveRangeTitle
            // 
            this.labelTotalTimeAboveRangeTitle.Location = new System.Drawing.Point( 8, 16 );
            this.labelTotalTimeAboveRangeTitle.Name = "labelTotalTimeAboveRangeTitle";
            this.labelTotalTimeAboveRangeTitle.Size = new System.Drawing.Size( 168, 16 );
            this.labelTotalTimeAboveRangeTitle.TabIndex = 0;
            this.labelTotalTimeAboveRangeTitle.Text = "Total Time above Range:";
            // 
            // labelLongestDurationAboveRangeValue
            // 
            this.labelLongestDurationAboveRangeValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelLongestDurationAboveRangeValue.Location = new System.Drawing.Point( 176, 32 );
            this.labelLongestDurationAboveRangeValue.Name = "labelLongestDurationAboveRangeValue";
            this.labelLongestDurationAboveRangeValue.Size = new System.Drawing.Size( 40, 16 );
            this.labelLongestDurationAboveRangeValue.TabIndex = 0;
            this.labelLongestDurationAboveRangeValue.Text = "N/A";
            // 
            // labelTotalTimeBelowRangeValue
            // 
            this.labelTotalTimeBelowRangeValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelTotalTimeBelowRangeValue.Location = new System.Drawing.Point( 176, 72 );
            this.labelTotalTimeBelowRangeValue.Name = "labelTotalTimeBelowRangeValue";
            this.labelTotalTimeBelowRangeValue.Size = new System.Drawing.Size( 40, 16 );
            this.labelTotalTimeBelowRangeValue.TabIndex = 0;
            this.labelTotalTimeBelowRangeValue.Text = "N/A";
            // 
            // labelLongestDurationAboveRangeTitle
            // 
            this.labelLongestDurationAboveRangeTitle.Location = new System.Drawing.Point( 8, 32 );
            this.labelLongestDurationAboveRangeTitle.Name = "labelLongestDurationAboveRangeTitle";
            this.labelLongestDurationAboveRangeTitle.Size = new System.Drawing.Size( 168, 16 );
            this.labelLongestDurationAboveRangeTitle.TabIndex = 0;
            this.labelLongestDurationAboveRangeTitle.Text = "Longest Duration above Range:";
            // 
            // labelNumberOfSamplesBelowRangeValue
            // 
            this.labelNumberOfSamplesBelowRangeValue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelNumberOfSamplesBelowRangeValue.Location = new System.Drawing.Point( 176, 104 );
            this.labelNumberOfSamplesBelowRangeValue.Name = "labelNumberOfSamplesBelowRangeValue";
            this.labelNumberOfSamplesBelowRangeValue.Size = new System.Drawing.Size( 40, 16 );
            this.labelNumberOfSamplesBelowRangeValue.TabIndex = 0;
            this.labelNumberOfSamplesBelowRangeValue.Text = "N/A";
            // 
            // panelExceptionsLine
            // 
            this.panelExceptionsLine.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.panelExceptionsLine.BackColor = System.Drawing.Color.DarkBlue;
            this.panelExceptionsLine.Location = new System.Drawing.Point( 8, 64 );
            this.panelExceptionsLine.Name = "panelExceptionsLine";
            this.panelExceptionsLine.Size = new System.Drawing.Size( 210, 1 );
            this.panelExceptionsLine.TabIndex = 2;
            // 
            // labelNumberOfSamplesBelowRangeTitle
            // 
            this.labelNumberOfSamplesBelowRangeTitle.Location = new System.Drawing.Point( 8, 104 );
            this.labelNumberOfSamplesBelowRangeTitle.Name = "labelNumberOfSamplesBelowRangeTitle";
            this.labelNumberOfSamplesBelowRangeTitle.Size = new System.Drawing.Size( 168, 16 );
            this.labelNumberOfSamplesBelowRangeTitle.TabIndex = 0;
            this.labelNumberOfSamplesBelowRangeTitle.Text = "# of samples below range:";
            // 
            // labelTotalTimeBelowRangeTitle
            // 
            this.labelTotalTimeBelowRangeTitle.Location = new System.Drawing.Point( 8, 72 );
            this.labelTotalTimeBelowRangeTitle.Name = "labelTotalTimeBelowRangeTitle";
            this.labelTotalTimeBelowRangeTitle.Size = new System.Drawing.Size( 168, 16 );
            this.labelTotalTimeBelowRangeTitle.TabIndex = 0;
            this.labelTotalTimeBelowRangeTitle.Text = "Total Time below Range:";
            // 
            // labelLongestDurationBelowRangeTitle
            // 
            this.labelLongestDurationBelowRangeTitle.Location = new System.Drawing.Point( 8, 88 );
            this.labelLongestDurationBelowRangeTitle.Name = "labelLongestDurationBelowRangeTitle";
            this.labelLongestDurationBelowRangeTitle.Size = new System.Drawing.Size( 168, 16 );
            this.labelLongestDurationBelowRangeTitle.TabIndex = 0;
            this.labelLongestDurationBelowRangeTitle.Text = "Longest Duration below Range:";
            // 
            // RecorderDataHeader
            // 
            this.Controls.Add( this.panelRightData );
            this.Controls.Add( this.panelLeftData );
            this.Name = "RecorderDataHeader";
            this.Size = new System.Drawing.Size( 830, 312 );
            this.panelLeftData.ResumeLayout( false );
            this.groupBoxDocumentation.ResumeLayout( false );
            this.groupBoxDocumentation.PerformLayout();
            this.panelHider.ResumeLayout( false );
            this.panelHider.PerformLayout();
            this.groupBoxAlarm.ResumeLayout( false );
            this.panelTopLeftData.ResumeLayout( false );
            this.groupBoxSummaryOfRecordedData.ResumeLayout( false );
            this.groupPulpTemp.ResumeLayout( false );
            this.groupPulpTemp.PerformLayout();
            this.groupSurfaceTemp.ResumeLayout( false );
            this.groupSurfaceTemp.PerformLayout();
            this.groupBoxDevice.ResumeLayout( false );
            this.groupBoxDevice.PerformLayout();
            this.pnlLocation.ResumeLayout( false );
            this.pnlDoor.ResumeLayout( false );
            this.panelRightData.ResumeLayout( false );
            this.groupBoxWorkOrderComments.ResumeLayout( false );
            this.groupBoxWorkOrderComments.PerformLayout();
            this.panelTrackingCode.ResumeLayout( false );
            this.groupBoxExceptions.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.Panel panelLeftData;
        private System.Windows.Forms.Panel panelRightData;
        private System.Windows.Forms.Panel panelTopLeftData;
        private ColoredGroupBox groupBoxDevice;
        private System.Windows.Forms.Label labelSerialNumberTitle;
        private System.Windows.Forms.Label labelSelectedRangesTitle;
        private System.Windows.Forms.Label labelDeviceTitle;
        private System.Windows.Forms.Label labelSelectedRangesValue;
        private System.Windows.Forms.Label labelDeviceValue;
        private System.Windows.Forms.TextBox labelSerialNumberValue;
        private ColoredGroupBox groupBoxSummaryOfRecordedData;
        private System.Windows.Forms.Label labelFirstPointTitle;
        private System.Windows.Forms.Label labelLastPointTitle;
        private System.Windows.Forms.Label labelNumberOfSamplesTitle;
        private System.Windows.Forms.Label labelLastPointValue;
        private System.Windows.Forms.Label labelFirstPointValue;
        private System.Windows.Forms.Label labelNumberOfSamplesValue;
        private System.Windows.Forms.Button buttonShowFullChart;
        private System.Windows.Forms.Panel panelSummaryOfRecordedDataLine;
        private System.Windows.Forms.Label labelTotalTimeTitle;
        private System.Windows.Forms.Label labelMeanTitle;
        private System.Windows.Forms.Label labelHighTempTitle;
        private System.Windows.Forms.Label labelLowTempTitle;
        private System.Windows.Forms.Label labelStoppedTitle;
        private System.Windows.Forms.Label labelTotalTimeValue;
        private System.Windows.Forms.Label labelMeanValue;
        private System.Windows.Forms.Label labelHighTempValue;
        private System.Windows.Forms.Label labelLowTempValue;
        private System.Windows.Forms.Label labelStoppedValue;
        private ColoredGroupBox groupBoxExceptions;
        private System.Windows.Forms.Panel panelExceptionsLine;
        private System.Windows.Forms.Label labelTotalTimeAboveRangeTitle;
        private System.Windows.Forms.Label labelLongestDurationAboveRangeTitle;
        private System.Windows.Forms.Label labelNumberOfSamplesAboveRangeTitle;
        private System.Windows.Forms.Label labelLongestDurationBelowRangeTitle;
        private System.Windows.Forms.Label labelTotalTimeBelowRangeTitle;
        private System.Windows.Forms.Label labelNumberOfSamplesBelowRangeTitle;
        private System.Windows.Forms.Label labelTotalTimeAboveRangeValue;
        private System.Windows.Forms.Label labelNumberOfSamplesAboveRangeValue;
        private System.Windows.Forms.Label labelLongestDurationAboveRangeValue;
        private System.Windows.Forms.Label labelTotalTimeBelowRangeValue;
        private System.Windows.Forms.Label labelLongestDurationBelowRangeValue;
        private System.Windows.Forms.Label labelNumberOfSamplesBelowRangeValue;
        private System.Windows.Forms.Panel panelTrackingCode;
        private System.Windows.Forms.LinkLabel linkLabelCopyPermalink;
        private System.Windows.Forms.Label labelTrackinCodeTitle;
        private System.Windows.Forms.Label labelTrackingCodeValue;
        private ColoredGroupBox groupBoxWorkOrderComments;
        private System.Windows.Forms.Button buttonAddEditComments;
        private System.Windows.Forms.TextBox textBoxWorkOrderComments;
        private ColoredGroupBox groupBoxAlarm;
        private System.Windows.Forms.Label labelAlarmTitle;
        private System.Windows.Forms.Label labelAlarmSettingsTitle;
        private System.Windows.Forms.Label labelAlarmValue;
        private System.Windows.Forms.Label labelAlarmSettingValue;
        private ColoredGroupBox groupBoxDocumentation;
        private System.Windows.Forms.Label labelShippingLocationTitle;
        private System.Windows.Forms.Label labelShipperTitle;
        private System.Windows.Forms.Label labelDestinationDCTitle;
        private System.Windows.Forms.Label labelCustomerTitle;
        private System.Windows.Forms.Label labelShippingLocationValue;
        private System.Windows.Forms.Label labelShipperValue;
        private System.Windows.Forms.Label labelCustomerValue;
        private System.Windows.Forms.Label labelDestinationDCValue;
        private System.Windows.Forms.Label labelCarrierTitle;
        private System.Windows.Forms.Label labelCommoditiesTitle;
        private System.Windows.Forms.Button buttonAddEditDocumentation;
        private System.Windows.Forms.Panel panelDocumentationLine;
        private System.Windows.Forms.Label labelCarrierValue;
        private System.Windows.Forms.Label labelCommoditiesValue;
        private System.Windows.Forms.Label labelPORefNumberTitle1;
        private System.Windows.Forms.Label labelPORefNumberValue1;
        private System.Windows.Forms.Label labelPORefNumberValue2;
        private System.Windows.Forms.Label labelPORefNumberTitle2;
        private System.Windows.Forms.Label labelByFenviTix;
        private System.Windows.Forms.Panel panelHider;
        private System.Windows.Forms.Label labelDoorNumberValue;
        private System.Windows.Forms.Label labelDoorNumberTitle;
        private System.Windows.Forms.Label labelInspectorValue;
        private System.Windows.Forms.Label labelInspectorTitle;
        private System.Windows.Forms.Label lblLocationTitle;
        private System.Windows.Forms.Label lblLocationValue;
        private System.Windows.Forms.Label lblNameTitle;
        private System.Windows.Forms.Label lblNameValue;
        private System.Windows.Forms.Panel pnlDoor;
        private System.Windows.Forms.Panel pnlLocation;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelArrivalDateTimeValue;
        private System.Windows.Forms.Label labelArraivalDateTime;
        private System.Windows.Forms.Label lblAcceptShipment;
        private System.Windows.Forms.GroupBox groupPulpTemp;
        private System.Windows.Forms.Label lblPulpRear;
        private System.Windows.Forms.Label lblPulpMiddle;
        private System.Windows.Forms.Label lblPulpFront;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupSurfaceTemp;
        private System.Windows.Forms.Label lblSurfaceRear;
        private System.Windows.Forms.Label lblSurfaceMiddle;
        private System.Windows.Forms.Label lblSurfaceFront;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
