using System;
using System.Resources;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using NewCustomerApplication.RecorderUploaderService;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Dictionaries;
using NewCustomerApplication.Tools;
using NewCustomerApplication.Tools.Common;
using NewCustomerApplication.Tools.Settings;
using NewCustomerApplication.Tools.Language;
using log4net;

namespace NewCustomerApplication.Controls
{
    partial class RecorderDataEditor
    {
        private System.Windows.Forms.Panel leftPartPanel;
        private System.Windows.Forms.Panel leftValuesPanel;
        private System.Windows.Forms.ComboBox shipperCompanyValueComboBox;
        private System.Windows.Forms.ComboBox customerCompanyValueComboBox;
        private System.Windows.Forms.Label preRegisteredDateValueLabel;
        private System.Windows.Forms.TextBox recorderNumberValuelabel;
        private System.Windows.Forms.ComboBox shippingLocationValueComboBox;
        private System.Windows.Forms.ComboBox carrierCompanyValueComboBox;
        private System.Windows.Forms.Panel leftCaptionsPanel;
        private System.Windows.Forms.Label carrierCompanyCaptionLabel;
        private System.Windows.Forms.Label shippingLocationCaptionLabel;
        private System.Windows.Forms.Label shipperCompanyCaptionLabel;
        private System.Windows.Forms.Label customerCompanyCaptionLabel;
        private System.Windows.Forms.Label preRegisteredDateCaptionLabel;
        private System.Windows.Forms.Label recorderNumberCaptionLabel;
        private System.Windows.Forms.Panel checkBoxesPanel;
        private System.Windows.Forms.Panel rightPartPanel;
        private System.Windows.Forms.Panel rightValuesPanel;
        private System.Windows.Forms.TextBox commentsValueTextBox;
        private System.Windows.Forms.TextBox poRefferenceNumberValueTextBox;
        private System.Windows.Forms.ComboBox destinationDCValueComboBox;
        private System.Windows.Forms.ListBox commoditiesListListBox;
        private System.Windows.Forms.ComboBox commodityValueComboBox;
        private System.Windows.Forms.Panel rightCaptionsPanel;
        private System.Windows.Forms.Label destinationDCCaptionLabel;
        private System.Windows.Forms.Label commodityCaptionLabel;
        private System.Windows.Forms.Label poRefferenceNumberCaptionLabel;
        private System.Windows.Forms.Label commentsCaptionLabel;
        private System.Windows.Forms.ProgressBar actionProgressBar;
        private Logger logger;
        private Panel bottomButtonsPanel;
        private System.Timers.Timer timer;
        private Panel panelTopDocumentation;
        private Panel panelRightButtons;
        private Button buttonAddToCommoditiesList;
        private Button buttonDeleteFromCommoditiesList;
        private Button buttonAddCustomerToDictionary;
        private Label labelEnterDocumentationLabel;
        private Button buttonRemoveCustomerFromDictionary;
        private Button buttonRemoveShipperFromDictionary;
        private Button buttonAddShipperToDictionary;
        private Button buttonRemoveCarrierFromDictionary;
        private Button buttonAddCarrierToDictionary;
        private Button buttonRemoveDestinationDCFromDictionary;
        private Button buttonAddDestinationDCToDictionary;
        private Button buttonRemoveShippingLocationFromDictionary;
        private Button buttonAddShippingLocationToDictionary;
        private Button addCommodityToDictionaryButton;
        private Button removeCommodityFromDictionaryButton;
        private Label labelArrow;
        private Label labelDocumentationLine11;
        private Label lblUplinkDescription;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #region Events

        public event EventHandler DictionaryLoaded;

        public event EventHandler DictionaryUploaded;

        public event EventHandler RecorderDataUploaded;

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The timer is not in components, so it is stopped and released here.
                timer.Dispose();
                if (_remoteActions != null)
                    _remoteActions.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecorderDataEditor));
            this.leftPartPanel = new System.Windows.Forms.Panel();
            this.leftValuesPanel = new System.Windows.Forms.Panel();
            this.shipperCompanyValueComboBox = new System.Windows.Forms.ComboBox();
            this.customerCompanyValueComboBox = new System.Windows.Forms.ComboBox();
            this.preRegisteredDateValueLabel = new System.Windows.Forms.Label();
            this.recorderNumberValuelabel = new System.Windows.Forms.TextBox();
            this.shippingLocationValueComboBox = new System.Windows.Forms.ComboBox();
            this.carrierCompanyValueComboBox = new System.Windows.Forms.ComboBox();
            this.buttonRemoveCustomerFromDictionary = new System.Windows.Forms.Button();
            this.buttonAddCustomerToDictionary = new System.Windows.Forms.Button();
            this.buttonRemoveShipperFromDictionary = new System.Windows.Forms.Button();
            this.buttonAddShipperToDictionary = new System.Windows.Forms.Button();
            this.buttonRemoveShippingLocationFromDictionary = new System.Windows.Forms.Button();
            this.buttonAddShippingLocationToDictionary = new System.Windows.Forms.Button();
            this.buttonRemoveCarrierFromDictionary = new System.Windows.Forms.Button();
            this.buttonAddCarrierToDictionary = new System.Windows.Forms.Button();
            this.leftCaptionsPanel = new System.Windows.Forms.Panel();
            this.carrierCompanyCaptionLabel = new System.Windows.Forms.Label();
            this.shippingLocationCaptionLabel = new System.Windows.Forms.Label();
            this.shipperCompanyCaptionLabel = new System.Windows.Forms.Label();
            this.customerCompanyCaptionLabel = new System.Windows.Forms.Label();
            this.preRegisteredDateCaptionLabel = new System.Windows.Forms.Label();
            this.recorderNumberCaptionLabel = new System.Windows.Forms.Label();
            this.logger = new NewCustomerApplication.Logger();
            this.checkBoxesPanel = new System.Windows.Forms.Panel();
            this.labelEnterDocumentationLabel = new System.Windows.Forms.Label();
            this.rightPartPanel = new System.Windows.Forms.Panel();
            this.rightValuesPanel = new System.Windows.Forms.Panel();
            this.commentsValueTextBox = new System.Windows.Forms.TextBox();
            this.poRefferenceNumberValueTextBox = new System.Windows.Forms.TextBox();
            this.destinationDCValueComboBox = new System.Windows.Forms.ComboBox();
            this.commoditiesListListBox = new System.Windows.Forms.ListBox();
            this.addCommodityToDictionaryButton = new System.Windows.Forms.Button();
            this.commodityValueComboBox = new System.Windows.Forms.ComboBox();
            this.removeCommodityFromDictionaryButton = new System.Windows.Forms.Button();
            this.buttonRemoveDestinationDCFromDictionary = new System.Windows.Forms.Button();
            this.buttonAddDestinationDCToDictionary = new System.Windows.Forms.Button();
            this.panelRightButtons = new System.Windows.Forms.Panel();
            this.buttonAddToCommoditiesList = new System.Windows.Forms.Button();
            this.buttonDeleteFromCommoditiesList = new System.Windows.Forms.Button();
            this.rightCaptionsPanel = new System.Windows.Forms.Panel();
            this.destinationDCCaptionLabel = new System.Windows.Forms.Label();
            this.commodityCaptionLabel = new System.Windows.Forms.Label();
            this.poRefferenceNumberCaptionLabel = new System.Windows.Forms.Label();
            this.commentsCaptionLabel = new System.Windows.Forms.Label();
            this.bottomButtonsPanel = new System.Windows.Forms.Panel();
            this.actionProgressBar = new System.Windows.Forms.ProgressBar();
            this.timer = new System.Timers.Timer();
            this.panelTopDocumentation = new System.Windows.Forms.Panel();
            this.lblUplinkDescription = new System.Windows.Forms.Label();
            this.labelDocumentationLine11 = new System.Windows.Forms.Label();
            this.labelArrow = new System.Windows.Forms.Label();
            this.leftPartPanel.SuspendLayout();
            this.leftValuesPanel.SuspendLayout();
            this.leftCaptionsPanel.SuspendLayout();
            this.rightPartPanel.SuspendLayout();
            this.rightValuesPanel.SuspendLayout();
            this.panelRightButtons.SuspendLayout();
            this.rightCaptionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timer)).BeginInit();
            this.panelTopDocumentation.SuspendLayout();
            this.SuspendLayout();
            // 
            // leftPartPanel
            // 
            this.leftPartPanel.Controls.Add(this.leftValuesPanel);
            this.leftPartPanel.Controls.Add(this.leftCaptionsPanel);
            this.leftPartPanel.Controls.Add(this.logger);
            this.leftPartPanel.Controls.Add(this.checkBoxesPanel);
            this.leftPartPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPartPanel.Location = new System.Drawing.Point(0, 149);
            this.leftPartPanel.Name = "leftPartPanel";
            this.leftPartPanel.Size = new System.Drawing.Size(320, 251);
            this.leftPartPanel.TabIndex = 1;
            // 
            // leftValuesPanel
            // 
            this.leftValuesPanel.Controls.Add(this.shipperCompanyValueComboBox);
            this.leftValuesPanel.Controls.Add(this.customerCompanyValueComboBox);
            this.leftValuesPanel.Controls.Add(this.preRegisteredDateValueLabel);
            this.leftValuesPanel.Controls.Add(this.recorderNumberValuelabel);
            this.leftValuesPanel.Controls.Add(this.shippingLocationValueComboBox);
            this.leftValuesPanel.Controls.Add(this.carrierCompanyValueComboBox);
            this.leftValuesPanel.Controls.Add(this.buttonRemoveCustomerFromDictionary);
            this.leftValuesPanel.Controls.Add(this.buttonAddCustomerToDictionary);
            this.leftValuesPanel.Controls.Add(this.buttonRemoveShipperFromDictionary);
            this.leftValuesPanel.Controls.Add(this.buttonAddShipperToDictionary);
            this.leftValuesPanel.Controls.Add(this.buttonRemoveShippingLocationFromDictionary);
            this.leftValuesPanel.Controls.Add(this.buttonAddShippingLocationToDictionary);
            this.leftValuesPanel.Controls.Add(this.buttonRemoveCarrierFromDictionary);
            this.leftValuesPanel.Controls.Add(this.buttonAddCarrierToDictionary);
            this.leftValuesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftValuesPanel.Location = new System.Drawing.Point(96, 64);
            this.leftValuesPanel.Name = "leftValuesPanel";
            this.leftValuesPanel.Size = new System.Drawing.Size(224, 159);
            this.leftValuesPanel.TabIndex = 0;
            // 
            // shipperCompanyValueComboBox
            // 
            this.shipperCompanyValueComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.shipperCompanyValueComboBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.shipperCompanyValueComboBox.Location = new System.Drawing.Point(8, 72);
            this.shipperCompanyValueComboBox.MaxLength = 99;
            this.shipperCompanyValueComboBox.Name = "shipperCompanyValueComboBox";
            this.shipperCompanyValueComboBox.Size = new System.Drawing.Size(160, 21);
            this.shipperCompanyValueComboBox.Sorted = true;
            this.shipperCompanyValueComboBox.TabIndex = 3;
            this.shipperCompanyValueComboBox.Tag = "2";
            this.shipperCompanyValueComboBox.TextChanged += new System.EventHandler(this.RefilterCompany);
            // 
            // customerCompanyValueComboBox
            // 
            this.customerCompanyValueComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.customerCompanyValueComboBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.customerCompanyValueComboBox.Location = new System.Drawing.Point(8, 48);
            this.customerCompanyValueComboBox.MaxLength = 99;
            this.customerCompanyValueComboBox.Name = "customerCompanyValueComboBox";
            this.customerCompanyValueComboBox.Size = new System.Drawing.Size(160, 21);
            this.customerCompanyValueComboBox.Sorted = true;
            this.customerCompanyValueComboBox.TabIndex = 2;
            this.customerCompanyValueComboBox.Tag = "1";
            this.customerCompanyValueComboBox.TextChanged += new System.EventHandler(this.RefilterCompany);
            // 
            // preRegisteredDateValueLabel
            // 
            this.preRegisteredDateValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.preRegisteredDateValueLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.preRegisteredDateValueLabel.Location = new System.Drawing.Point(8, 24);
            this.preRegisteredDateValueLabel.Name = "preRegisteredDateValueLabel";
            this.preRegisteredDateValueLabel.Size = new System.Drawing.Size(208, 16);
            this.preRegisteredDateValueLabel.TabIndex = 1;
            // 
            // recorderNumberValuelabel
            // 
            this.recorderNumberValuelabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.recorderNumberValuelabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.recorderNumberValuelabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.recorderNumberValuelabel.Location = new System.Drawing.Point(8, 0);
            this.recorderNumberValuelabel.Name = "recorderNumberValuelabel";
            this.recorderNumberValuelabel.ReadOnly = true;
            this.recorderNumberValuelabel.Size = new System.Drawing.Size(208, 13);
            this.recorderNumberValuelabel.TabIndex = 0;
            // 
            // shippingLocationValueComboBox
            // 
            this.shippingLocationValueComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.shippingLocationValueComboBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.shippingLocationValueComboBox.Location = new System.Drawing.Point(8, 96);
            this.shippingLocationValueComboBox.MaxLength = 99;
            this.shippingLocationValueComboBox.Name = "shippingLocationValueComboBox";
            this.shippingLocationValueComboBox.Size = new System.Drawing.Size(160, 21);
            this.shippingLocationValueComboBox.Sorted = true;
            this.shippingLocationValueComboBox.TabIndex = 4;
            this.shippingLocationValueComboBox.Tag = "2";
            this.shippingLocationValueComboBox.TextChanged += new System.EventHandler(this.RefilterLocation);
            // 
            // carrierCompanyValueComboBox
            // 
            this.carrierCompanyValueComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.carrierCompanyValueComboBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.carrierCompanyValueComboBox.Location = new System.Drawing.Point(8, 120);
            this.carrierCompanyValueComboBox.MaxLength = 99;
            this.carrierCompanyValueComboBox.Name = "carrierCompanyValueComboBox";
            this.carrierCompanyValueComboBox.Size = new System.Drawing.Size(160, 21);
            this.carrierCompanyValueComboBox.Sorted = true;
            this.carrierCompanyValueComboBox.TabIndex = 5;
            this.carrierCompanyValueComboBox.Tag = "3";
            this.carrierCompanyValueComboBox.TextChanged += new System.EventHandler(this.RefilterCompany);
            // 
            // buttonRemoveCustomerFromDictionary
            // 
            this.buttonRemoveCustomerFromDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveCustomerFromDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveCustomerFromDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonRemoveCustomerFromDictionary.Location = new System.Drawing.Point(192, 48);
            this.buttonRemoveCustomerFromDictionary.Name = "buttonRemoveCustomerFromDictionary";
            this.buttonRemoveCustomerFromDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonRemoveCustomerFromDictionary.TabIndex = 1;
            this.buttonRemoveCustomerFromDictionary.Text = "-";
            this.buttonRemoveCustomerFromDictionary.Click += new System.EventHandler(this.RemoveCompanyFromDictionary_Click);
            // 
            // buttonAddCustomerToDictionary
            // 
            this.buttonAddCustomerToDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddCustomerToDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddCustomerToDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonAddCustomerToDictionary.Location = new System.Drawing.Point(168, 48);
            this.buttonAddCustomerToDictionary.Name = "buttonAddCustomerToDictionary";
            this.buttonAddCustomerToDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonAddCustomerToDictionary.TabIndex = 1;
            this.buttonAddCustomerToDictionary.Text = "+";
            this.buttonAddCustomerToDictionary.Click += new System.EventHandler(this.AddCompanyToDictionary_Click);
            // 
            // buttonRemoveShipperFromDictionary
            // 
            this.buttonRemoveShipperFromDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveShipperFromDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveShipperFromDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonRemoveShipperFromDictionary.Location = new System.Drawing.Point(192, 72);
            this.buttonRemoveShipperFromDictionary.Name = "buttonRemoveShipperFromDictionary";
            this.buttonRemoveShipperFromDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonRemoveShipperFromDictionary.TabIndex = 1;
            this.buttonRemoveShipperFromDictionary.Text = "-";
            this.buttonRemoveShipperFromDictionary.Click += new System.EventHandler(this.RemoveCompanyFromDictionary_Click);
            // 
            // buttonAddShipperToDictionary
            // 
            this.buttonAddShipperToDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddShipperToDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddShipperToDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonAddShipperToDictionary.Location = new System.Drawing.Point(168, 72);
            this.buttonAddShipperToDictionary.Name = "buttonAddShipperToDictionary";
            this.buttonAddShipperToDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonAddShipperToDictionary.TabIndex = 1;
            this.buttonAddShipperToDictionary.Text = "+";
            this.buttonAddShipperToDictionary.Click += new System.EventHandler(this.AddCompanyToDictionary_Click);
            // 
            // buttonRemoveShippingLocationFromDictionary
            // 
            this.buttonRemoveShippingLocationFromDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveShippingLocationFromDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveShippingLocationFromDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonRemoveShippingLocationFromDictionary.Location = new System.Drawing.Point(192, 96);
            this.buttonRemoveShippingLocationFromDictionary.Name = "buttonRemoveShippingLocationFromDictionary";
            this.buttonRemoveShippingLocationFromDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonRemoveShippingLocationFromDictionary.TabIndex = 1;
            this.buttonRemoveShippingLocationFromDictionary.Text = "-";
            this.buttonRemoveShippingLocationFromDictionary.Click += new System.EventHandler(this.RemoveLocationFromDictionary_Click);
            // 
            // buttonAddShippingLocationToDictionary
            // 
            this.buttonAddShippingLocationToDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddShippingLocationToDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddShippingLocationToDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonAddShippingLocationToDictionary.Location = new System.Drawing.Point(168, 96);
            this.buttonAddShippingLocationToDictionary.Name = "buttonAddShippingLocationToDictionary";
            this.buttonAddShippingLocationToDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonAddShippingLocationToDictionary.TabIndex = 1;
            this.buttonAddShippingLocationToDictionary.Text = "+";
            this.buttonAddShippingLocationToDictionary.Click += new System.EventHandler(this.AddLocationToDictionary_Click);
            // 
            // buttonRemoveCarrierFromDictionary
            // 
            this.buttonRemoveCarrierFromDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveCarrierFromDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveCarrierFromDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonRemoveCarrierFromDictionary.Location = new System.Drawing.Point(192, 120);
            this.buttonRemoveCarrierFromDictionary.Name = "buttonRemoveCarrierFromDictionary";
            this.buttonRemoveCarrierFromDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonRemoveCarrierFromDictionary.TabIndex = 1;
            this.buttonRemoveCarrierFromDictionary.Text = "-";
            this.buttonRemoveCarrierFromDictionary.Click += new System.EventHandler(this.RemoveCompanyFromDictionary_Click);
            // 
            // buttonAddCarrierToDictionary
            // 
            this.buttonAddCarrierToDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddCarrierToDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddCarrierToDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonAddCarrierToDictionary.Location = new System.Drawing.Point(168, 120);
            this.buttonAddCarrierToDictionary.Name = "buttonAddCarrierToDictionary";
            this.buttonAddCarrierToDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonAddCarrierToDictionary.TabIndex = 1;
            this.buttonAddCarrierToDictionary.Text = "+";
            this.buttonAddCarrierToDictionary.Click += new System.EventHandler(this.AddCompanyToDictionary_Click);
            // 
            // leftCaptionsPanel
            // 
            this.leftCaptionsPanel.Controls.Add(this.carrierCompanyCaptionLabel);
            this.leftCaptionsPanel.Controls.Add(this.shippingLocationCaptionLabel);
            this.leftCaptionsPanel.Controls.Add(this.shipperCompanyCaptionLabel);
            this.leftCaptionsPanel.Controls.Add(this.customerCompanyCaptionLabel);
            this.leftCaptionsPanel.Controls.Add(this.preRegisteredDateCaptionLabel);
            this.leftCaptionsPanel.Controls.Add(this.recorderNumberCaptionLabel);
            this.leftCaptionsPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftCaptionsPanel.Location = new System.Drawing.Point(0, 64);
            this.leftCaptionsPanel.Name = "leftCaptionsPanel";
            this.leftCaptionsPanel.Size = new System.Drawing.Size(96, 159);
            this.leftCaptionsPanel.TabIndex = 2;
            // 
            // carrierCompanyCaptionLabel
            // 
            this.carrierCompanyCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.carrierCompanyCaptionLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.carrierCompanyCaptionLabel.Location = new System.Drawing.Point(0, 120);
            this.carrierCompanyCaptionLabel.Name = "carrierCompanyCaptionLabel";
            this.carrierCompanyCaptionLabel.Size = new System.Drawing.Size(96, 16);
            this.carrierCompanyCaptionLabel.TabIndex = 5;
            this.carrierCompanyCaptionLabel.Text = "Carrier";
            this.carrierCompanyCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // shippingLocationCaptionLabel
            // 
            this.shippingLocationCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.shippingLocationCaptionLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.shippingLocationCaptionLabel.Location = new System.Drawing.Point(0, 96);
            this.shippingLocationCaptionLabel.Name = "shippingLocationCaptionLabel";
            this.shippingLocationCaptionLabel.Size = new System.Drawing.Size(96, 16);
            this.shippingLocationCaptionLabel.TabIndex = 4;
            this.shippingLocationCaptionLabel.Text = "Shipping Location";
            this.shippingLocationCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // shipperCompanyCaptionLabel
            // 
            this.shipperCompanyCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.shipperCompanyCaptionLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.shipperCompanyCaptionLabel.Location = new System.Drawing.Point(0, 72);
            this.shipperCompanyCaptionLabel.Name = "shipperCompanyCaptionLabel";
            this.shipperCompanyCaptionLabel.Size = new System.Drawing.Size(96, 16);
            this.shipperCompanyCaptionLabel.TabIndex = 3;
            this.shipperCompanyCaptionLabel.Text = "Shipper";
            this.shipperCompanyCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // customerCompanyCaptionLabel
            // 
            this.customerCompanyCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.customerCompanyCaptionLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.customerCompanyCaptionLabel.Location = new System.Drawing.Point(0, 48);
            this.customerCompanyCaptionLabel.Name = "customerCompanyCaptionLabel";
            this.customerCompanyCaptionLabel.Size = new System.Drawing.Size(96, 16);
            this.customerCompanyCaptionLabel.TabIndex = 2;
            this.customerCompanyCaptionLabel.Text = "Customer";
            this.customerCompanyCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // preRegisteredDateCaptionLabel
            // 
            this.preRegisteredDateCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.preRegisteredDateCaptionLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.preRegisteredDateCaptionLabel.Location = new System.Drawing.Point(0, 24);
            this.preRegisteredDateCaptionLabel.Name = "preRegisteredDateCaptionLabel";
            this.preRegisteredDateCaptionLabel.Size = new System.Drawing.Size(96, 16);
            this.preRegisteredDateCaptionLabel.TabIndex = 1;
            this.preRegisteredDateCaptionLabel.Text = "Pre-registered";
            this.preRegisteredDateCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // recorderNumberCaptionLabel
            // 
            this.recorderNumberCaptionLabel.AllowDrop = true;
            this.recorderNumberCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.recorderNumberCaptionLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.recorderNumberCaptionLabel.Location = new System.Drawing.Point(0, 0);
            this.recorderNumberCaptionLabel.Name = "recorderNumberCaptionLabel";
            this.recorderNumberCaptionLabel.Size = new System.Drawing.Size(96, 16);
            this.recorderNumberCaptionLabel.TabIndex = 0;
            this.recorderNumberCaptionLabel.Text = "Serial #";
            this.recorderNumberCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // logger
            // 
            this.logger.Dock = System.Windows.Forms.DockStyle.Top;
            this.logger.Location = new System.Drawing.Point(0, 0);
            this.logger.Name = "logger";
            this.logger.Padding = new System.Windows.Forms.Padding(8);
            this.logger.SelectedIndex = -1;
            this.logger.Size = new System.Drawing.Size(320, 64);
            this.logger.TabIndex = 3;
            // 
            // checkBoxesPanel
            // 
            this.checkBoxesPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBoxesPanel.Location = new System.Drawing.Point(0, 223);
            this.checkBoxesPanel.Name = "checkBoxesPanel";
            this.checkBoxesPanel.Size = new System.Drawing.Size(320, 28);
            this.checkBoxesPanel.TabIndex = 1;
            // 
            // labelEnterDocumentationLabel
            // 
            this.labelEnterDocumentationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelEnterDocumentationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelEnterDocumentationLabel.Location = new System.Drawing.Point(176, 378);
            this.labelEnterDocumentationLabel.Name = "labelEnterDocumentationLabel";
            this.labelEnterDocumentationLabel.Size = new System.Drawing.Size(344, 16);
            this.labelEnterDocumentationLabel.TabIndex = 0;
            this.labelEnterDocumentationLabel.Text = "Enter documentation as needed or bypass && press “Save” button";
            // 
            // rightPartPanel
            // 
            this.rightPartPanel.Controls.Add(this.rightValuesPanel);
            this.rightPartPanel.Controls.Add(this.panelRightButtons);
            this.rightPartPanel.Controls.Add(this.rightCaptionsPanel);
            this.rightPartPanel.Controls.Add(this.bottomButtonsPanel);
            this.rightPartPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightPartPanel.Location = new System.Drawing.Point(320, 149);
            this.rightPartPanel.Name = "rightPartPanel";
            this.rightPartPanel.Size = new System.Drawing.Size(368, 251);
            this.rightPartPanel.TabIndex = 2;
            // 
            // rightValuesPanel
            // 
            this.rightValuesPanel.Controls.Add(this.commentsValueTextBox);
            this.rightValuesPanel.Controls.Add(this.poRefferenceNumberValueTextBox);
            this.rightValuesPanel.Controls.Add(this.destinationDCValueComboBox);
            this.rightValuesPanel.Controls.Add(this.commoditiesListListBox);
            this.rightValuesPanel.Controls.Add(this.addCommodityToDictionaryButton);
            this.rightValuesPanel.Controls.Add(this.commodityValueComboBox);
            this.rightValuesPanel.Controls.Add(this.removeCommodityFromDictionaryButton);
            this.rightValuesPanel.Controls.Add(this.buttonRemoveDestinationDCFromDictionary);
            this.rightValuesPanel.Controls.Add(this.buttonAddDestinationDCToDictionary);
            this.rightValuesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightValuesPanel.Location = new System.Drawing.Point(88, 0);
            this.rightValuesPanel.Name = "rightValuesPanel";
            this.rightValuesPanel.Size = new System.Drawing.Size(216, 226);
            this.rightValuesPanel.TabIndex = 2;
            // 
            // commentsValueTextBox
            // 
            this.commentsValueTextBox.AcceptsReturn = true;
            this.commentsValueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commentsValueTextBox.ForeColor = System.Drawing.Color.DarkGreen;
            this.commentsValueTextBox.Location = new System.Drawing.Point(8, 152);
            this.commentsValueTextBox.Multiline = true;
            this.commentsValueTextBox.Name = "commentsValueTextBox";
            this.commentsValueTextBox.Size = new System.Drawing.Size(202, 66);
            this.commentsValueTextBox.TabIndex = 5;
            // 
            // poRefferenceNumberValueTextBox
            // 
            this.poRefferenceNumberValueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.poRefferenceNumberValueTextBox.ForeColor = System.Drawing.Color.DarkGreen;
            this.poRefferenceNumberValueTextBox.Location = new System.Drawing.Point(8, 136);
            this.poRefferenceNumberValueTextBox.MaxLength = 99;
            this.poRefferenceNumberValueTextBox.Name = "poRefferenceNumberValueTextBox";
            this.poRefferenceNumberValueTextBox.Size = new System.Drawing.Size(202, 20);
            this.poRefferenceNumberValueTextBox.TabIndex = 4;
            // 
            // destinationDCValueComboBox
            // 
            this.destinationDCValueComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.destinationDCValueComboBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.destinationDCValueComboBox.Location = new System.Drawing.Point(8, 112);
            this.destinationDCValueComboBox.MaxLength = 99;
            this.destinationDCValueComboBox.Name = "destinationDCValueComboBox";
            this.destinationDCValueComboBox.Size = new System.Drawing.Size(148, 21);
            this.destinationDCValueComboBox.Sorted = true;
            this.destinationDCValueComboBox.TabIndex = 3;
            this.destinationDCValueComboBox.Tag = "1";
            this.destinationDCValueComboBox.TextChanged += new System.EventHandler(this.RefilterLocation);
            // 
            // commoditiesListListBox
            // 
            this.commoditiesListListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.commoditiesListListBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.commoditiesListListBox.IntegralHeight = false;
            this.commoditiesListListBox.Location = new System.Drawing.Point(8, 32);
            this.commoditiesListListBox.Name = "commoditiesListListBox";
            this.commoditiesListListBox.Size = new System.Drawing.Size(200, 80);
            this.commoditiesListListBox.Sorted = true;
            this.commoditiesListListBox.TabIndex = 2;
            // 
            // addCommodityToDictionaryButton
            // 
            this.addCommodityToDictionaryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addCommodityToDictionaryButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addCommodityToDictionaryButton.ForeColor = System.Drawing.Color.DarkBlue;
            this.addCommodityToDictionaryButton.Location = new System.Drawing.Point(160, 8);
            this.addCommodityToDictionaryButton.Name = "addCommodityToDictionaryButton";
            this.addCommodityToDictionaryButton.Size = new System.Drawing.Size(24, 21);
            this.addCommodityToDictionaryButton.TabIndex = 1;
            this.addCommodityToDictionaryButton.Text = "+";
            this.addCommodityToDictionaryButton.Click += new System.EventHandler(this.addCommodityToDictionaryButton_Click);
            // 
            // commodityValueComboBox
            // 
            this.commodityValueComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.commodityValueComboBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.commodityValueComboBox.Location = new System.Drawing.Point(8, 8);
            this.commodityValueComboBox.MaxLength = 99;
            this.commodityValueComboBox.Name = "commodityValueComboBox";
            this.commodityValueComboBox.Size = new System.Drawing.Size(148, 21);
            this.commodityValueComboBox.Sorted = true;
            this.commodityValueComboBox.TabIndex = 0;
            this.commodityValueComboBox.TextChanged += new System.EventHandler(this.commodityValueComboBox_TextChanged);
            // 
            // removeCommodityFromDictionaryButton
            // 
            this.removeCommodityFromDictionaryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removeCommodityFromDictionaryButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.removeCommodityFromDictionaryButton.ForeColor = System.Drawing.Color.DarkBlue;
            this.removeCommodityFromDictionaryButton.Location = new System.Drawing.Point(184, 8);
            this.removeCommodityFromDictionaryButton.Name = "removeCommodityFromDictionaryButton";
            this.removeCommodityFromDictionaryButton.Size = new System.Drawing.Size(24, 21);
            this.removeCommodityFromDictionaryButton.TabIndex = 1;
            this.removeCommodityFromDictionaryButton.Text = "-";
            this.removeCommodityFromDictionaryButton.Click += new System.EventHandler(this.removeCommodityFromDictionaryButton_Click);
            // 
            // buttonRemoveDestinationDCFromDictionary
            // 
            this.buttonRemoveDestinationDCFromDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveDestinationDCFromDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveDestinationDCFromDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonRemoveDestinationDCFromDictionary.Location = new System.Drawing.Point(184, 112);
            this.buttonRemoveDestinationDCFromDictionary.Name = "buttonRemoveDestinationDCFromDictionary";
            this.buttonRemoveDestinationDCFromDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonRemoveDestinationDCFromDictionary.TabIndex = 1;
            this.buttonRemoveDestinationDCFromDictionary.Text = "-";
            this.buttonRemoveDestinationDCFromDictionary.Click += new System.EventHandler(this.RemoveLocationFromDictionary_Click);
            // 
            // buttonAddDestinationDCToDictionary
            // 
            this.buttonAddDestinationDCToDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddDestinationDCToDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddDestinationDCToDictionary.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonAddDestinationDCToDictionary.Location = new System.Drawing.Point(160, 112);
            this.buttonAddDestinationDCToDictionary.Name = "buttonAddDestinationDCToDictionary";
            this.buttonAddDestinationDCToDictionary.Size = new System.Drawing.Size(24, 21);
            this.buttonAddDestinationDCToDictionary.TabIndex = 1;
            this.buttonAddDestinationDCToDictionary.Text = "+";
            this.buttonAddDestinationDCToDictionary.Click += new System.EventHandler(this.AddLocationToDictionary_Click);
            // 
            // panelRightButtons
            // 
            this.panelRightButtons.Controls.Add(this.buttonAddToCommoditiesList);
            this.panelRightButtons.Controls.Add(this.buttonDeleteFromCommoditiesList);
            this.panelRightButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRightButtons.Location = new System.Drawing.Point(304, 0);
            this.panelRightButtons.Name = "panelRightButtons";
            this.panelRightButtons.Size = new System.Drawing.Size(64, 226);
            this.panelRightButtons.TabIndex = 3;
            // 
            // buttonAddToCommoditiesList
            // 
            this.buttonAddToCommoditiesList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddToCommoditiesList.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonAddToCommoditiesList.Location = new System.Drawing.Point(0, 32);
            this.buttonAddToCommoditiesList.Name = "buttonAddToCommoditiesList";
            this.buttonAddToCommoditiesList.Size = new System.Drawing.Size(60, 23);
            this.buttonAddToCommoditiesList.TabIndex = 0;
            this.buttonAddToCommoditiesList.Text = "Add";
            this.buttonAddToCommoditiesList.Click += new System.EventHandler(this.addCommodityToListButton_Click);
            // 
            // buttonDeleteFromCommoditiesList
            // 
            this.buttonDeleteFromCommoditiesList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeleteFromCommoditiesList.ForeColor = System.Drawing.Color.DarkBlue;
            this.buttonDeleteFromCommoditiesList.Location = new System.Drawing.Point(0, 56);
            this.buttonDeleteFromCommoditiesList.Name = "buttonDeleteFromCommoditiesList";
            this.buttonDeleteFromCommoditiesList.Size = new System.Drawing.Size(60, 23);
            this.buttonDeleteFromCommoditiesList.TabIndex = 0;
            this.buttonDeleteFromCommoditiesList.Text = "Remove";
            this.buttonDeleteFromCommoditiesList.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // rightCaptionsPanel
            // 
            this.rightCaptionsPanel.Controls.Add(this.destinationDCCaptionLabel);
            this.rightCaptionsPanel.Controls.Add(this.commodityCaptionLabel);
            this.rightCaptionsPanel.Controls.Add(this.poRefferenceNumberCaptionLabel);
            this.rightCaptionsPanel.Controls.Add(this.commentsCaptionLabel);
            this.rightCaptionsPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.rightCaptionsPanel.Location = new System.Drawing.Point(0, 0);
            this.rightCaptionsPanel.Name = "rightCaptionsPanel";
            this.rightCaptionsPanel.Size = new System.Drawing.Size(88, 226);
            this.rightCaptionsPanel.TabIndex = 1;
            // 
            // destinationDCCaptionLabel
            // 
            this.destinationDCCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.destinationDCCaptionLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.destinationDCCaptionLabel.Location = new System.Drawing.Point(0, 112);
            this.destinationDCCaptionLabel.Name = "destinationDCCaptionLabel";
            this.destinationDCCaptionLabel.Size = new System.Drawing.Size(88, 16);
            this.destinationDCCaptionLabel.TabIndex = 1;
            this.destinationDCCaptionLabel.Text = "Destination DC";
            this.destinationDCCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // commodityCaptionLabel
            // 
            this.commodityCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.commodityCaptionLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.commodityCaptionLabel.Location = new System.Drawing.Point(0, 8);
            this.commodityCaptionLabel.Name = "commodityCaptionLabel";
            this.commodityCaptionLabel.Size = new System.Drawing.Size(88, 16);
            this.commodityCaptionLabel.TabIndex = 0;
            this.commodityCaptionLabel.Text = "Commodity";
            this.commodityCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // poRefferenceNumberCaptionLabel
            // 
            this.poRefferenceNumberCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.poRefferenceNumberCaptionLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.poRefferenceNumberCaptionLabel.Location = new System.Drawing.Point(0, 136);
            this.poRefferenceNumberCaptionLabel.Name = "poRefferenceNumberCaptionLabel";
            this.poRefferenceNumberCaptionLabel.Size = new System.Drawing.Size(88, 16);
            this.poRefferenceNumberCaptionLabel.TabIndex = 1;
            this.poRefferenceNumberCaptionLabel.Text = "P.O./Ref. #";
            this.poRefferenceNumberCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // commentsCaptionLabel
            // 
            this.commentsCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.commentsCaptionLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.commentsCaptionLabel.Location = new System.Drawing.Point(0, 160);
            this.commentsCaptionLabel.Name = "commentsCaptionLabel";
            this.commentsCaptionLabel.Size = new System.Drawing.Size(88, 16);
            this.commentsCaptionLabel.TabIndex = 1;
            this.commentsCaptionLabel.Text = "Comments";
            this.commentsCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bottomButtonsPanel
            // 
            this.bottomButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomButtonsPanel.Location = new System.Drawing.Point(0, 226);
            this.bottomButtonsPanel.Name = "bottomButtonsPanel";
            this.bottomButtonsPanel.Size = new System.Drawing.Size(368, 25);
            this.bottomButtonsPanel.TabIndex = 2;
            // 
            // actionProgressBar
            // 
            this.actionProgressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.actionProgressBar.Location = new System.Drawing.Point(0, 0);
            this.actionProgressBar.Name = "actionProgressBar";
            this.actionProgressBar.Size = new System.Drawing.Size(688, 16);
            this.actionProgressBar.TabIndex = 3;
            // 
            // timer
            // 
            this.timer.SynchronizingObject = this;
            this.timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
            // 
            // panelTopDocumentation
            // 
            this.panelTopDocumentation.Controls.Add(this.lblUplinkDescription);
            this.panelTopDocumentation.Controls.Add(this.labelDocumentationLine11);
            this.panelTopDocumentation.Controls.Add(this.labelArrow);
            this.panelTopDocumentation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopDocumentation.Location = new System.Drawing.Point(0, 16);
            this.panelTopDocumentation.Name = "panelTopDocumentation";
            this.panelTopDocumentation.Size = new System.Drawing.Size(688, 133);
            this.panelTopDocumentation.TabIndex = 4;
            this.panelTopDocumentation.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTopDocumentation_Paint);
            // 
            // lblUplinkDescription
            // 
            this.lblUplinkDescription.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblUplinkDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUplinkDescription.Location = new System.Drawing.Point(9, 82);
            this.lblUplinkDescription.Name = "lblUplinkDescription";
            this.lblUplinkDescription.Size = new System.Drawing.Size(670, 51);
            this.lblUplinkDescription.TabIndex = 2;
            this.lblUplinkDescription.Text = resources.GetString("lblUplinkDescription.Text");
            this.lblUplinkDescription.Visible = false;
            // 
            // labelDocumentationLine11
            // 
            this.labelDocumentationLine11.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelDocumentationLine11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDocumentationLine11.Location = new System.Drawing.Point(8, 5);
            this.labelDocumentationLine11.Name = "labelDocumentationLine11";
            this.labelDocumentationLine11.Size = new System.Drawing.Size(670, 75);
            this.labelDocumentationLine11.TabIndex = 0;
            this.labelDocumentationLine11.Text = resources.GetString("labelDocumentationLine11.Text");
            // 
            // labelArrow
            // 
            this.labelArrow.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelArrow.AutoSize = true;
            this.labelArrow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelArrow.Location = new System.Drawing.Point(296, 8);
            this.labelArrow.Name = "labelArrow";
            this.labelArrow.Size = new System.Drawing.Size(0, 14);
            this.labelArrow.TabIndex = 1;
            // 
            // RecorderDataEditor
            // 
            this.Controls.Add(this.labelEnterDocumentationLabel);
            this.Controls.Add(this.rightPartPanel);
            this.Controls.Add(this.leftPartPanel);
            this.Controls.Add(this.panelTopDocumentation);
            this.Controls.Add(this.actionProgressBar);
            this.Name = "RecorderDataEditor";
            this.Size = new System.Drawing.Size(688, 400);
            this.leftPartPanel.ResumeLayout(false);
            this.leftValuesPanel.ResumeLayout(false);
            this.leftValuesPanel.PerformLayout();
            this.leftCaptionsPanel.ResumeLayout(false);
            this.rightPartPanel.ResumeLayout(false);
            this.rightValuesPanel.ResumeLayout(false);
            this.rightValuesPanel.PerformLayout();
            this.panelRightButtons.ResumeLayout(false);
            this.rightCaptionsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timer)).EndInit();
            this.panelTopDocumentation.ResumeLayout(false);
            this.panelTopDocumentation.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties

        public Logger Logger
        {
            get { return this.logger; }
        }

        public TripInfo RecorderData
        {
            get { return this._recorderData; }
            set { this._recorderData = value; }
        }

        public ProgressBar ProgressBar
        {
            get { return this.actionProgressBar; }
        }

        public Boolean ShowProgressBar { get; set; }

        public Panel CheckBoxesPanel
        {
            get{ return this.checkBoxesPanel; }
        }
        public Panel ButtonsPanel
        {
            get { return this.bottomButtonsPanel; }
        }

        #endregion

        #region Methods

        private string GetDictionaryFileName()
        {
            return Path.Combine(Tools.ApplicationFiles.GetDataFolder(), "dictionary.dic");
        }

        private void InitializeRemoteActions()
        {
            this._remoteActions.LocalDictionaryMerged += new EventHandlerWithException(_remoteActions_LocalDictionaryMerged);
            this._remoteActions.PreRegisteredRecorderGot += new GetPreRegisteredRecorderEventHandler(_remoteActions_PreRegisteredRecorderGot);
            this._remoteActions.RemoteDictionaryMerged += new EventHandlerWithException(_remoteActions_RemoteDictionaryMerged);
            this._remoteActions.ExistingTripsGot += new ExistingTripsEventHandler(_remoteActions_ExistingTripsGot);
            this._remoteActions.RecorderUploaded += new UploadRecorderEventHandler(_remoteActions_RecorderUploaded);
        }

        #region Binding Language

        private void BindLanguage()
        {
            this.labelArrow.Text = "▼";
            this.commentsCaptionLabel.Text = Language.COMMENT;
            this.recorderNumberCaptionLabel.Text = Language.SERIAL_N_.TrimEnd(':');
            this.poRefferenceNumberCaptionLabel.Text = Language.REFERENCE_NUMBER;
            this.buttonAddToCommoditiesList.Text = Language.ADD;
        }

        #endregion

        public RecorderDataEditor()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Binding UI language
            BindLanguage();

            // Initialize buttons
            this.buttonAddCustomerToDictionary.Tag = this.customerCompanyValueComboBox;
            this.buttonRemoveCustomerFromDictionary.Tag = this.customerCompanyValueComboBox;
            this.buttonAddShipperToDictionary.Tag = this.shipperCompanyValueComboBox;
            this.buttonRemoveShipperFromDictionary.Tag = this.shipperCompanyValueComboBox;
            this.buttonAddCarrierToDictionary.Tag = this.carrierCompanyValueComboBox;
            this.buttonRemoveCarrierFromDictionary.Tag = this.carrierCompanyValueComboBox;
            this.buttonAddDestinationDCToDictionary.Tag = this.destinationDCValueComboBox;
            this.buttonRemoveDestinationDCFromDictionary.Tag = this.destinationDCValueComboBox;
            this.buttonAddShippingLocationToDictionary.Tag = this.shippingLocationValueComboBox;
            this.buttonRemoveShippingLocationFromDictionary.Tag = this.shippingLocationValueComboBox;

            Form.CheckForIllegalCrossThreadCalls = false;
            ProgressBar.Visible = ShowProgressBar;
        }
        /// <summary>
        /// settings for transmission
        /// </summary>
        public NetworkSettings Settings
        {
            get { return this._settings; }
            set
            {
                this._settings = value;
                // reinitilize transmission object
                if (this._remoteActions != null)
                {
                    this._remoteActions.Dispose();
                }
                this._remoteActions = new RemoteActions(this._settings, false, false);
            }
        }
        #region Threading

        public void PrintStatus(String message)
        {
           _logger.Info(message);


            ThreadStart threadStart = delegate
            {
                this.logger.Log.Add(message);
                this.logger.SelectedIndex = this.Logger.Log.Count - 1;
            };
            if ((this.logger.IsHandleCreated))
                this.logger.Invoke(threadStart);
        }

        // action, what merge current dictionary with web dictionary
        public void GetDictionaries()
        {
            InitializeRemoteActions();
            PrintStatus("Loading local dictionaries...");
            if (this._settings.AuthIMATUpload){
                timer.Start();
            };
            this._dictionary = Dictionary.LoadFromFile(Path.GetFullPath(GetDictionaryFileName()));
            this._dictionary.OptimizeDictionary();
            if (this._shippingData.LoadDictionaryFromServer){
                PrintStatus("Downloading dictionaries...");
                this._remoteActions.StartMergeDictionary(this._dictionary);
            }else
            {
                long recorderSN = long.Parse(_recorderData.serialNumber);
                PrintStatus("Downloading dictionaries...");
                this._remoteActions.StartMergeDictionaryForRecorder(_dictionary, recorderSN, _recorderData.dateRange.startDate);
            }
        }

        private void BindCompany(ComboBox names, int type, string defaultValue)
        {
            if (this._updating)
                return;

            if (this._dictionary.FindCompanyByName(names.Text, type) != null || names.Text == "" || names.Text == defaultValue)
                names.DroppedDown = false;

            CompanyItem[] comps = names.Text == defaultValue ? _dictionary.FilterCompanies("", type) : _dictionary.FilterCompanies(names.Text, type);
            string prevText = names.Text;
            int selectionStart = names.SelectionStart;
            int selectionLength = names.SelectionLength;
            this._updating = true;
            names.BeginUpdate();
            names.Items.Clear();
            foreach (CompanyItem comp in comps)
            {
                if (!names.Items.Contains(comp.CompanyName))
                {
                    names.Items.Add(comp.CompanyName);
                }
            }
            names.Text = prevText;
            names.EndUpdate();
            _updating = false;
            names.Select(selectionStart, selectionLength);
        }

        private void BindLocations(ComboBox names, string companyName, int type, string defaultValue)
        {
            if (this._updating)
                return;
            string prevText = names.Text;
            int selectionStart = names.SelectionStart;
            int selectionLength = names.SelectionLength;
            this._updating = true;
            names.BeginUpdate();
            names.Items.Clear();

            CompanyItem company = this._dictionary.FindCompanyByName(companyName, type);
            if (company == null)
            {
                names.Text = prevText;
                names.EndUpdate();
                this._updating = false;
                names.Select(selectionStart, selectionLength);
                return;
            }

            if (company.FindLocationByName(names.Text) != null || names.Text == "" || names.Text == defaultValue)
                names.DroppedDown = false;

            LocationItem[] locations = names.Text == defaultValue ? company.FilterLocations("") : company.FilterLocations(names.Text);
            foreach (LocationItem location in locations)
            {
                if (!names.Items.Contains(location.LocationName))
                {
                    names.Items.Add(location.LocationName);
                }
            }
            names.Text = prevText;
            names.EndUpdate();
            this._updating = false;
            names.Select(selectionStart, selectionLength);
        }

        private void BindCommodities(ComboBox names)
        {
            if (this._updating)
                return;

            if (this._dictionary.FindCommodityByName(names.Text) != null || names.Text == "")
                names.DroppedDown = false;

            CommodityItem[] comps = _dictionary.FilterCommodities(names.Text);
            string prevText = names.Text;
            int selectionStart = names.SelectionStart;
            int selectionLength = names.SelectionLength;
            this._updating = true;
            names.BeginUpdate();
            names.Items.Clear();
            foreach (CommodityItem comp in comps)
            {
                if (!names.Items.Contains(comp.CommodityName))
                {
                    names.Items.Add(comp.CommodityName);
                }
            }
            names.Text = prevText;
            names.EndUpdate();
            _updating = false;
            names.Select(selectionStart, selectionLength);
        }

        private void BindDefaultShippingData()
        {
           
            this.customerCompanyValueComboBox.Text = NewCustomerApplication.Tools.Settings.Settings.CompanyName;
            this.commoditiesListListBox.Items.Clear();
        }

        private void BindData()
        {
            ThreadStart threadStart = delegate
            {
                this.recorderNumberValuelabel.Text = _recorderData.serialNumber;

                if (_recorderData.IsReusable)
                    lblUplinkDescription.Text = "    Any documentation added below can be viewed under \"View Data/Create Report\" Tab";

                lblUplinkDescription.Visible = true;

                BindCompany(this.customerCompanyValueComboBox, (int)EnumCompanyTypes.Customer, "");
                BindCompany(this.shipperCompanyValueComboBox, (int)EnumCompanyTypes.Shipper, "");
                BindCompany(this.carrierCompanyValueComboBox, (int)EnumCompanyTypes.Carrier, "");
                BindLocations(this.destinationDCValueComboBox, this.customerCompanyValueComboBox.Text, (int)EnumCompanyTypes.Customer, "");
                BindLocations(this.shippingLocationValueComboBox, this.shipperCompanyValueComboBox.Text, (int)EnumCompanyTypes.Shipper, "");
                BindCommodities(this.commodityValueComboBox);

                BindDefaultShippingData();
                BindPreregisteredData();
            };
            if (this.IsHandleCreated)
                this.Invoke(threadStart);
        }

        private void BindPreregisteredData()
        {
            long recorderSN = long.Parse(_recorderData.serialNumber);
            DateTime startDateTime = _recorderData.dateRange.startDate;

            if (this._settings.AuthIMATUpload)
            {
                timer.Start();
            };
            this._remoteActions.StartDownloadPreRegisteredData(recorderSN, startDateTime);
        }
        
        //
        // start saving
        //
        public void PrepareDictionaries()
        {
            PrintStatus("Updating dictionaries on the server...");
            MergeCompanies();
            if (this.commodityValueComboBox.Text.Trim().Length > 0 && !this.commoditiesListListBox.Items.Contains(this.commodityValueComboBox.Text.Trim()))
                this.commoditiesListListBox.Items.Add(this.commodityValueComboBox.Text.Trim());
            // always add commodities
            foreach (String commodity in this.commoditiesListListBox.Items)
            {
                this._dictionary.AddCommodity(commodity);
            }
            // save the local copy
            this._dictionary.SaveToFile(Path.GetFullPath(GetDictionaryFileName()));
            if ((this._settings.AuthIMATUpload) && (this._shippingData.Autosynchronyze) && (this.Validate()))
            {
                timer.Start();
                this._remoteActions.StartMergeRemoteDictionary(this._dictionary);
            }else{
                FillDownloadedRecorderData();
                if (this.DictionaryUploaded != null){
                    this.DictionaryUploaded(this, new EventArgs());
                }
            }
        }

        #region Fill Recorder

        private void MergeCompanies()
        {
            if (this.customerCompanyValueComboBox.Text.Length > 0)
            {
                CompanyItem company = _dictionary.AddCompany(this.customerCompanyValueComboBox.Text, EnumCompanyTypes.Customer);
                if (this.destinationDCValueComboBox.Text.Length > 0)
                {
                    company.AddLocation(this.destinationDCValueComboBox.Text);
                }
            }
            if (this.shipperCompanyValueComboBox.Text.Length > 0)
            {
                CompanyItem company = _dictionary.AddCompany(this.shipperCompanyValueComboBox.Text, EnumCompanyTypes.Shipper);
                if (this.shippingLocationValueComboBox.Text.Length > 0)
                {
                    company.AddLocation(this.shippingLocationValueComboBox.Text);
                }
            }
            if (this.carrierCompanyValueComboBox.Text.Length > 0)
            {
                _dictionary.AddCompany(this.carrierCompanyValueComboBox.Text, EnumCompanyTypes.Carrier);
            }
        }

        private void FillCompanyAndLocation(SmallItem companyData, SmallItem locationData, String companyName, String locationName, int type)
        {
            CompanyItem Company = _dictionary.FindCompanyByName(companyName, type);
            if (Company == null)
                return;
            companyData.Id = Company.CompanyId.ToString();
            companyData.Name = Company.CompanyName;
            companyData.Type = Company.CompanyType;
            companyData.IsRegistered = Company.IsRegistered;
            if (locationData != null)
            {
                LocationItem Location = Company.FindLocationByName(locationName);
                if (Location == null)
                    return;
                locationData.Id = Location.LocationId;
                locationData.Name = Location.LocationName;
                locationData.IsRegistered = Location.IsRegistered;
            }
        }

        private void FillCommodities()
        {
            ArrayList aCommodities = new ArrayList();
            foreach (String text in this.commoditiesListListBox.Items)
            {
                SmallCommodityItem SDItem = new SmallCommodityItem() ;
                CommodityItem Commodity = _dictionary.FindCommodityByName(text);
                SDItem.Id = Commodity.CommodityId;
                SDItem.Type = Commodity.CommodityType;
                SDItem.Name = text;
                aCommodities.Add(SDItem);
            }
            _recorderData.Commodities  = (SmallCommodityItem[])(aCommodities.ToArray(typeof(SmallCommodityItem)));
        }

        private void FillDownloadedRecorderData()
        {
            _recorderData.referenceNumber = poRefferenceNumberValueTextBox.Text;
            this._recorderData.Customer = new SmallItem();
            this._recorderData.DestinationDC = new SmallItem();
            FillCompanyAndLocation(_recorderData.Customer, _recorderData.DestinationDC, 
                this.customerCompanyValueComboBox.Text, this.destinationDCValueComboBox.Text, (int)EnumCompanyTypes.Customer);

            this._recorderData.Shipper = new SmallItem();
            this._recorderData.ShippingLocation = new SmallItem();
            FillCompanyAndLocation(_recorderData.Shipper, _recorderData.ShippingLocation,
                this.shipperCompanyValueComboBox.Text, this.shippingLocationValueComboBox.Text, (int)EnumCompanyTypes.Shipper);

            this._recorderData.Carrier = new SmallItem();
            FillCompanyAndLocation(_recorderData.Carrier, null,
                this.carrierCompanyValueComboBox.Text, null, (int)EnumCompanyTypes.Carrier);
            
            _recorderData.comment = commentsValueTextBox.Text;
            FillCommodities();
        }
        #endregion

        #region Filters
        private void RefilterCompany(Object sender, EventArgs e)
        {
            int type = Convert.ToInt32((sender as ComboBox).Tag);
            BindCompany(sender as ComboBox, type, "");
            if (type == (int)EnumCompanyTypes.Customer)
            {
                this.BindLocations(this.destinationDCValueComboBox, (sender as ComboBox).Text, type, "Some Destination DC");
            }
            else
            {
                if (type == (int)EnumCompanyTypes.Shipper)
                {
                    this.BindLocations(this.shippingLocationValueComboBox, (sender as ComboBox).Text, type, "Some Shipping Location");
                }
            }
        }

        private void RefilterLocation(Object sender, EventArgs e)
        {
            int type = Convert.ToInt32((sender as ComboBox).Tag);
            if (type == (int)EnumCompanyTypes.Customer)
            {
                this.BindLocations(sender as ComboBox,  this.customerCompanyValueComboBox.Text, type, "Some Destination DC");
            }
            else
            {
                if (type == (int)EnumCompanyTypes.Shipper)
                {
                    this.BindLocations(sender as ComboBox,  this.shipperCompanyValueComboBox.Text, type, "Some Shipping Location");
                }
            }
        }

        private void commodityValueComboBox_TextChanged(object sender, EventArgs e)
        {
            this.BindCommodities(sender as ComboBox);
        }

        private void addCommodityToListButton_Click(object sender, EventArgs e)
        {
            if (!this.commoditiesListListBox.Items.Contains(this.commodityValueComboBox.Text) && this.commodityValueComboBox.Text.Length > 0)
            {
                this.commoditiesListListBox.Items.Add(this.commodityValueComboBox.Text);
            }
            this.commodityValueComboBox.Text = "";
        }

        #endregion

        public Boolean Validate()
        {
            if (!base.Validate())
            {
                return false;
            }
            return (this.customerCompanyValueComboBox.Text.Length > 0 && 
                this.shipperCompanyValueComboBox.Text.Length > 0 &&  this.carrierCompanyValueComboBox.Text.Length > 0 && 
                this.destinationDCValueComboBox.Text.Length > 0 && this.shippingLocationValueComboBox.Text.Length > 0);
        }

        public void SetEnabledControls(Boolean enabled)
        {
            this.leftValuesPanel.Enabled = enabled;
            this.checkBoxesPanel.Enabled = enabled;
            this.rightValuesPanel.Enabled = enabled;
        }

        public void UploadRecorder()
        {
            long recorderSN = long.Parse(this._recorderData.serialNumber);
            DateTime startDateTime = this._recorderData.dateRange.startDate;
            if (this._settings.AuthIMATUpload)
            {
                timer.Start();
            };
            if (this._settings.AnonymousUpload)
            {
                Boolean result = CommonActions.UploadRecorder(_recorderData, base.ParentForm, false, true);
                this._remoteActions_RecorderUploaded(null, new UploadRecorderEventArgs("", "", result, "", null, true));
            }
            else
            {
                this._remoteActions.StartGetExistingTrips(recorderSN, startDateTime);
            }
        }

        #region Logic from "remote actions"

        private void _remoteActions_LocalDictionaryMerged(object sender, EventArgsWithException e)
        {
            timer.Stop();
            if (e.Exception != null)
            {
                MessageBox.Show(e.Exception.Message);
                return;
            }
            this._dictionary.OptimizeDictionary();
            this._dictionary.SaveToFile(Path.GetFullPath(GetDictionaryFileName()));
            this.PrintStatus("Downloading success...");
            BindData();
        }

        private void _remoteActions_RemoteDictionaryMerged(object sender, EventArgsWithException e)
        {
            timer.Stop();
            if (e.Exception != null)
            {
                MessageBox.Show(e.Exception.Message);
                return;
            }
            this._dictionary.SaveToFile(Path.GetFullPath(GetDictionaryFileName()));
            FillDownloadedRecorderData();
            if (this.DictionaryUploaded != null)
            {
                this.DictionaryUploaded(this, new EventArgs());
            }
        }

        private void _remoteActions_ExistingTripsGot(Object sender, ExistingTripsEventArgs e)
        {
            timer.Stop();
            if (e.Exception != null)
            {
                MessageBox.Show(e.Exception.Message);
                return;
            }
            Boolean IsMerge = true;
            if ((e.RecorderData.Length > 1) || ((e.RecorderData.Length == 1) && (_trackingCode != e.RecorderData[0].TrackingCode)))
            {
                SelectRecorderOrTripForm f = new SelectRecorderOrTripForm();
                f.SetExistRecorders(e.RecorderData);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    _trackingCode = f.SelectedRecorder;
                }
                else
                {
                    IsMerge = false;
                }
                f.Dispose();
            }
            if (IsMerge)
            {
                this.PrintStatus("Start uploading recorder data..");
                if (this._settings.AuthIMATUpload)
                {
                    timer.Start();
                };
                if (this._settings.AnonymousUpload)
                {
                    Boolean result = CommonActions.UploadRecorder(_recorderData, base.ParentForm, false, true);
                    this._remoteActions_RecorderUploaded(null, new UploadRecorderEventArgs("", "", result, "", null, true));
                }
                else
                {
                    this._remoteActions.StartUploadRecorderData(this._recorderData, _trackingCode);
                }
            }
            else
            {
                this.PrintStatus("Uploading recorder data canceled..");
                RecorderDataUploaded(this, new EventArgs());
            }
        }

        private void _remoteActions_RecorderUploaded(Object sender, UploadRecorderEventArgs e)
        {
            timer.Stop();
            if (e.Exception != null)
            {
                MessageBox.Show(e.Exception.Message);
                return;
            }
            if (e.Success)
            {
                this.PrintStatus("Uploading recorder data success..");
                string serverMsg = "";
                if (!String.IsNullOrEmpty(e.TrackingCode))
                {
                    this._recorderData.TrackingCode = e.TrackingCode;
                    serverMsg = string.Format("Uploaded recorder with tracking code: {0}", e.TrackingCode);
                }
                else
                {
                    serverMsg = string.Format("Recorder with serial number {0} was successfully uploaded to the Online Database", _recorderData.serialNumber);
                }
                if (!String.IsNullOrEmpty(e.Permalink))
                {
                    this._recorderData.Permalink = e.Permalink;
                }
                this._recorderData.UploadToSiteDate = DateTime.Now;
                if (!e.SilentMode)
                {
                    MessageBox.Show(serverMsg);
                }
            }
            else
            {
                MessageBox.Show(e.ErrorMessage);
            }
            RecorderDataUploaded(this, new EventArgs());
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            RecorderUploadState state = this._remoteActions.GetState();
            if (state == null)
                return;
            actionProgressBar.Value = 0;
            actionProgressBar.Maximum = (state.TotalSteps > 0) ? state.TotalSteps : 100;
            actionProgressBar.Value = (state.CurrentStep < actionProgressBar.Maximum) ? state.CurrentStep : actionProgressBar.Maximum;
            string lastLog = this.Logger.Log[this.Logger.Log.Count - 1] as string;
            if ((!String.IsNullOrEmpty(state.Log)) && (!lastLog.Equals(state.Log)))
            {
                this.PrintStatus(state.Log);
            }
        }
        #endregion

        #region GetPreRegistered Recorder continue
        private void BindPreregisteredInformation(PreRegisteredRecorder recorder)
        {
            _trackingCode = recorder.TrackingCode;
            this.preRegisteredDateValueLabel.Text = (recorder.PreRegisteredDate.ToOADate() == 0) ? "N/A" : recorder.PreRegisteredDate.ToString();
            _recorderData.PreRegisteredDate = recorder.PreRegisteredDate;
            poRefferenceNumberValueTextBox.Text = recorder.PO;
            commentsValueTextBox.Text = recorder.Comments;
            CompanyItem Comp;
            LocationItem Loc;

            if ((recorder.Customer != null) && (!String.IsNullOrEmpty(recorder.Customer.Name)))
            {
                Comp = _dictionary.FindCompanyByName(recorder.Customer.Name, (int)EnumCompanyTypes.Customer);
                if (Comp != null)
                {
                    this.customerCompanyValueComboBox.Text = Comp.CompanyName;
                    Loc = Comp.FindLocationById(recorder.DestinationDC);
                    if (Loc != null)
                    {
                        this.destinationDCValueComboBox.Text = Loc.LocationName;
                    };
                }
            }
            if (( recorder.Shipper != null ) && (!String.IsNullOrEmpty(recorder.Shipper.Name)))
            {
                // A shipper may be pre-registered without a shipping location; only the company is
                // filled in then.
                Comp = _dictionary.FindCompanyByNameAndLocation(recorder.Shipper.Name, (int)EnumCompanyTypes.Shipper, recorder.ShippingLocation != null ? recorder.ShippingLocation.Name : "");
                if (Comp != null)
                {
                    this.shipperCompanyValueComboBox.Text = Comp.CompanyName;
                    if (recorder.ShippingLocation != null)
                    {
                        Loc = Comp.FindLocationByName(recorder.ShippingLocation.Name);
                        if (Loc == null)
                        {
                            Loc = Comp.AddLocation(recorder.ShippingLocation.Name);
                            this.shippingLocationValueComboBox.Text = Loc.LocationName;
                        }
                        this.shippingLocationValueComboBox.Text = Loc.LocationName;
                    }
                }
            }
            if ((recorder.Carrier != null) && (!String.IsNullOrEmpty(recorder.Carrier.Name)))
            {
                Comp = _dictionary.FindCompanyByName(recorder.Carrier.Name, (int)EnumCompanyTypes.Carrier);
                if (Comp != null)
                {
                    this.carrierCompanyValueComboBox.Text = Comp.CompanyName;
                }
            }
            commoditiesListListBox.Items.Clear();
            if (recorder.Commodities != null)
            {
                CommodityItem Commodity;
                foreach (SmallCommodityItem sdi in recorder.Commodities)
                {
                    Commodity = _dictionary.FindCommodityById(sdi);
                    if (Commodity != null)
                    {
                        commoditiesListListBox.Items.Add(Commodity.CommodityName);
                    }
                }
            }
        }

        public void SetRefNumber(string value)
        {
            poRefferenceNumberValueTextBox.Text = value;
        }        
        
        private void BindSavedRecorder()
        {
            if ((_recorderData.referenceNumber != null) && (_recorderData.referenceNumber.Length > 0) && (!_recorderData.referenceNumber.ToLower().Equals("n/a")))
                poRefferenceNumberValueTextBox.Text = _recorderData.referenceNumber;
            if ((_recorderData.comment != null) && (_recorderData.comment.Length > 0))
                commentsValueTextBox.Text = _recorderData.comment;
            CompanyItem Comp;
            LocationItem Loc;
            Comp = _dictionary.FindCompanyById(_recorderData.Customer);
            if (Comp != null)
            {
                customerCompanyValueComboBox.Text = Comp.CompanyName;
                Loc = Comp.FindLocationById(_recorderData.DestinationDC);
                if (Loc != null)
                {
                    destinationDCValueComboBox.Text = Loc.LocationName;
                }
            }
            Comp = _dictionary.FindCompanyById(_recorderData.Shipper);
            if (Comp != null)
            {
                shipperCompanyValueComboBox.Text = Comp.CompanyName;
                Loc = Comp.FindLocationById(_recorderData.ShippingLocation);
                if (Loc != null)
                {
                    shippingLocationValueComboBox.Text = Loc.LocationName;
                }
            }
            Comp = _dictionary.FindCompanyById(_recorderData.Carrier);
            if (Comp != null)
            {
                carrierCompanyValueComboBox.Text = Comp.CompanyName;
            }
            if ((_recorderData.Commodities != null) && (_recorderData.Commodities.Length > 0))
            {
                commoditiesListListBox.Items.Clear();
                CommodityItem Commodity;
                foreach (SmallCommodityItem sdi in _recorderData.Commodities)
                {
                    Commodity = _dictionary.FindCommodityById(sdi);
                    if (Commodity != null)
                    {
                        commoditiesListListBox.Items.Add(Commodity.CommodityName);
                    }
                }
            }
        }
        #endregion

        private void _remoteActions_PreRegisteredRecorderGot(Object sender, GetPreRegisteredRecorderEventArgs e)
        {
            ThreadStart threadStart = delegate
            {
                timer.Stop();
                if (e.Exception != null)
                {
                    MessageBox.Show(e.Exception.Message);
                    return;
                }
                BindPreregisteredInformation(e.Recorder);
                BindSavedRecorder();
                this.DictionaryLoaded(this, new EventArgs());
            };
            if (this.IsHandleCreated)
                this.Invoke(threadStart);
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            if (this.commoditiesListListBox.SelectedIndex >= 0)
            {
                this.commoditiesListListBox.Items.RemoveAt(this.commoditiesListListBox.SelectedIndex);
            }
        }

        private void AddCompanyToDictionary_Click(object sender, EventArgs e)
        {
            ComboBox taggedObject = (sender as Control).Tag as ComboBox;
            if (taggedObject == null || taggedObject.Text == "")
                return;
            int type = Convert.ToInt32(taggedObject.Tag);
            _dictionary.AddCompany(taggedObject.Text, (EnumCompanyTypes)type);
            _dictionary.SaveToFile(Path.Combine(Tools.ApplicationFiles.GetDataFolder(), "dictionary.dic"));
            BindCompany(taggedObject, type, "");
        }

        private void RemoveCompanyFromDictionary_Click(object sender, EventArgs e)
        {
            ComboBox taggedObject = (sender as Control).Tag as ComboBox;
            if (taggedObject == null || taggedObject.Text == "")
                return;
            int type = Convert.ToInt32(taggedObject.Tag);
            CompanyItem item = _dictionary.FindCompanyByName(taggedObject.Text, type);
            if (item != null) 
            {
                item.LocalyDeleted = true;
            }
            _dictionary.SaveToFile(Path.Combine(Tools.ApplicationFiles.GetDataFolder(), "dictionary.dic"));
            taggedObject.Text = "";
        }

        private void AddLocationToDictionary_Click(object sender, EventArgs e)
        {
            ComboBox taggedObject = (sender as Control).Tag as ComboBox;
            if (taggedObject == null || taggedObject.Text == "")
                return;
            int type = Convert.ToInt32(taggedObject.Tag);
            CompanyItem companyItem = null;
            if (type == (int)EnumCompanyTypes.Customer)
            {
                companyItem = _dictionary.FindCompanyByName(this.customerCompanyValueComboBox.Text, (int)EnumCompanyTypes.Customer);
            }
            else
            {
                if (type == (int)EnumCompanyTypes.Shipper)
                {
                    companyItem = _dictionary.FindCompanyByName(this.shipperCompanyValueComboBox.Text, (int)EnumCompanyTypes.Shipper);
                }
            }
            if (companyItem == null)
                return;
            companyItem.AddLocation(taggedObject.Text);
            BindLocations(taggedObject, companyItem.CompanyName, type, "");
        }

        private void RemoveLocationFromDictionary_Click(object sender, EventArgs e)
        {
            ComboBox taggedObject = (sender as Control).Tag as ComboBox;
            if (taggedObject == null || taggedObject.Text == "")
                return;
            int type = Convert.ToInt32(taggedObject.Tag);
            CompanyItem companyItem = null;
            if (type == (int)EnumCompanyTypes.Customer)
            {
                companyItem = _dictionary.FindCompanyByName(this.customerCompanyValueComboBox.Text, (int)EnumCompanyTypes.Customer);
            }
            else
            {
                if (type == (int)EnumCompanyTypes.Shipper)
                {
                    companyItem = _dictionary.FindCompanyByName(this.shipperCompanyValueComboBox.Text, (int)EnumCompanyTypes.Shipper);
                }
            }
            if (companyItem == null)
                return;
            LocationItem locationItem = companyItem.FindLocationByName(taggedObject.Text);
            if (locationItem != null)
            {
                locationItem.LocalyDeleted = true;
            }
            _dictionary.SaveToFile(Path.Combine(Tools.ApplicationFiles.GetDataFolder(), "dictionary.dic"));
            taggedObject.Text = "";
        }

        private void addCommodityToDictionaryButton_Click(object sender, EventArgs e)
        {
            if (this.commodityValueComboBox.Text == "")
                return;
            _dictionary.AddCommodity(this.commodityValueComboBox.Text);
            _dictionary.SaveToFile(Path.Combine(Tools.ApplicationFiles.GetDataFolder(), "dictionary.dic"));
            BindCommodities(this.commodityValueComboBox);
        }

        private void removeCommodityFromDictionaryButton_Click(object sender, EventArgs e)
        {
            if (this.commodityValueComboBox.Text == "")
                return;

            if (this.commoditiesListListBox.Items.Contains(this.commodityValueComboBox.Text))
            {
                this.commoditiesListListBox.Items.Remove(this.commodityValueComboBox.Text);
            }
            CommodityItem com = _dictionary.FindCommodityByName(this.commodityValueComboBox.Text);
            if (com != null)
            {
                com.LocalyDeleted = true;
            }
            _dictionary.SaveToFile(Path.Combine(Tools.ApplicationFiles.GetDataFolder(), "dictionary.dic"));
            this.commodityValueComboBox.Text = "";
        }

        #endregion

        #endregion


        private void panelTopDocumentation_Paint(object sender, PaintEventArgs e)
        {

        }

        private void lblCargoTempLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.recorders.example");
        }



    
    }
}
