/*
 * Hosts the main window over a list of downloaded or opened trips held in devicesList, whose
 * currentDevice is the trip shown. Downloads, file opens and selection dialogs all feed AddTrips
 * or OpenFile, which add to devicesList and call BindDevices; BindDevices refills the recorder box
 * and leaves the drawing of the header, chart and pie to BindCurrentTrip. Every change to the
 * shown trip, such as comments, a commodity, a range or documentation, marks or saves it and then
 * calls BindCurrentTrip again. Menu items and button events route to CommonActions for device
 * work, reports and saving, and unsaved trips are handed to SaveUnsaved when the form closes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Ranges;
using CustomerClasses.Domain.Temperatures;
using CustomerClasses.PELVAVIOFile;
using log4net;
using NewCustomerApplication.Controls;
using NewCustomerApplication.Messages;
using NewCustomerApplication.PDFs;
using NewCustomerApplication.PELVAVIOFiles;
using NewCustomerApplication.RIC;
using NewCustomerApplication.Tools;
using NewCustomerApplication.Tools.Settings;

namespace NewCustomerApplication
{
	/// <summary>
	/// The main window: the buttons, the header and the chart of the overlaid trips, and the
	/// documentation panel of the shown trip. A menu reaches the jobs no button reaches.
	/// </summary>
	public class MainForm : Form
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(MainForm));

		/// <summary>
		/// Shared state of the whole form: devices holds every shown trip in recorder-box order and
		/// currentDevice the one drawn; most handlers read or change it, so its order must stay in
		/// step with RecordersComboBox.
		/// </summary>
		public DevicesList devicesList = new DevicesList();
		private CommonActions commonActions = new CommonActions();
		/// <summary>
		/// Set by the "+" click and read by ViewTrips, which runs later through BeginInvoke; true
		/// keeps the shown trips and allows one file, false replaces them and allows several.
		/// </summary>
		private bool _addToOverlay;

		private TopButtons topButtons;
		private RecorderDataHeader recorderDataHeader;
		private ChartUC chartUC;
		private PieChartUC pieChartUC;
		private RecorderDataEditor recorderDataEditor;
		private TabControl tabControl;
		private TabPage tabPageChart;
		private TabPage tabPageDocumentation;
		private Panel panelChart;
		private Button buttonSaveDocumentation;
		private Button buttonUploadDocumentation;
		private MenuStrip menuStrip;

		public MainForm()
		{
			InitializeComponent();
			topButtons.BindLanguage();
			recorderDataHeader.BindLanguage();
			// With an empty list this leaves the buttons and the header disabled until a trip is
			// added.
			BindDevices();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Controls added later to a Controls collection dock first, so menuStrip takes the top,
		/// then topButtons, and tabControl fills the rest; the documentation editor and its Save
		/// and Upload buttons start disabled and are enabled only by
		/// recorderDataEditor_DictionaryLoaded.
		/// </summary>
		private void InitializeComponent()
		{
			this.topButtons = new TopButtons();
			this.recorderDataHeader = new RecorderDataHeader();
			this.chartUC = new ChartUC();
			this.pieChartUC = new PieChartUC();
			this.recorderDataEditor = new RecorderDataEditor();
			this.tabControl = new TabControl();
			this.tabPageChart = new TabPage();
			this.tabPageDocumentation = new TabPage();
			this.panelChart = new Panel();
			this.buttonSaveDocumentation = new Button();
			this.buttonUploadDocumentation = new Button();
			this.menuStrip = new MenuStrip();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.Items.Add(CreateMenu("&File",
				CreateMenuItem("&Open trip file...", menuOpen_Click),
				CreateMenuItem("E&xit", delegate { Close(); })));
			this.menuStrip.Items.Add(CreateMenu("&Reports",
				CreateMenuItem("&Full report...", menuFullReport_Click),
				CreateMenuItem("&Chart of each trip...", menuPrintCharts_Click),
				CreateMenuItem("&Data report...", menuDataReport_Click),
				CreateMenuItem("&Send report...", menuSendReport_Click)));
			this.menuStrip.Items.Add(CreateMenu("&Chart",
				CreateMenuItem("&Align trips", menuAlign_Click),
				CreateMenuItem("&Selected range...", menuSelectedRange_Click)));
			this.menuStrip.Items.Add(CreateMenu("&Tools",
				CreateMenuItem("&Find device...", delegate { commonActions.FindDevice(); }),
				CreateMenuItem("Setup &data logger...", delegate { commonActions.SetupDataLogger(); }),
				CreateMenuItem("Set &printer time", delegate { commonActions.SetPrinterTime(); }),
				CreateMenuItem("&Clear handheld log", delegate { commonActions.ClearHHLog(); }),
				CreateMenuItem("&EEPROM dump...", delegate { commonActions.DumpEEProm(); }),
				CreateMenuItem("Send data &file...", delegate { commonActions.SendDataFile(); }),
				CreateMenuItem("&Associate data files", delegate { commonActions.AssociateExtension(); }),
				CreateMenuItem("&RIC settings...", menuRicSettings_Click),
				CreateMenuItem("&Options...", menuOptions_Click)));
			this.menuStrip.Items.Add(CreateMenu("&Help",
				CreateMenuItem("&Troubleshooting guide", delegate { CommonActions.OpenTroubleshooting(); }),
				CreateMenuItem("&Check for update", delegate { CommonActions.CheckForNewVersion(); })));
			this.menuStrip.Name = "menuStrip";
			// 
			// topButtons
			// 
			this.topButtons.Dock = DockStyle.Top;
			this.topButtons.Name = "topButtons";
			this.topButtons.BindChanged += new EventHandler(this.topButtons_BindChanged);
			this.topButtons.DownloadClick += new EventHandler(this.topButtons_DownloadClick);
			this.topButtons.ViewClick += new EventHandler(this.topButtons_ViewClick);
			this.topButtons.AddButton.Click += new EventHandler(this.topButtons_AddClick);
			this.topButtons.RangesClick += new EventHandler(this.topButtons_RangesClick);
			this.topButtons.PrintClick += new EventHandler(this.topButtons_PrintClick);
			this.topButtons.SendClick += new EventHandler(this.topButtons_SendClick);
			this.topButtons.ShowAfterStopClick += new EventHandler(this.topButtons_ShowAfterStopClick);
			this.topButtons.RemoveDeviceClick += new EventHandler(this.topButtons_RemoveDeviceClick);
			this.topButtons.RecorderChanged += new EventHandler(this.topButtons_RecorderChanged);
			this.topButtons.ChangeUSDARecommendations += new EventHandler(this.topButtons_ChangeUSDARecommendations);
			// 
			// recorderDataHeader
			// 
			this.recorderDataHeader.Dock = DockStyle.Top;
			this.recorderDataHeader.Name = "recorderDataHeader";
			this.recorderDataHeader.ShowFullChartPress += new EventHandler(this.recorderDataHeader_ShowFullChartPress);
			this.recorderDataHeader.AddEditCommentsPress += new EventHandler(this.recorderDataHeader_AddEditCommentsPress);
			this.recorderDataHeader.AddEditDocumentationPress += new EventHandler(this.recorderDataHeader_AddEditDocumentationPress);
			// 
			// chartUC
			// 
			this.chartUC.Dock = DockStyle.Fill;
			this.chartUC.Name = "chartUC";
			// 
			// pieChartUC
			// 
			this.pieChartUC.Dock = DockStyle.Right;
			this.pieChartUC.Name = "pieChartUC";
			this.pieChartUC.Width = 330;
			// 
			// panelChart
			// 
			this.panelChart.Controls.Add(this.chartUC);
			this.panelChart.Controls.Add(this.pieChartUC);
			this.panelChart.Dock = DockStyle.Fill;
			this.panelChart.Name = "panelChart";
			// 
			// recorderDataEditor
			// 
			this.recorderDataEditor.Dock = DockStyle.Fill;
			this.recorderDataEditor.Name = "recorderDataEditor";
			this.recorderDataEditor.DictionaryLoaded += new EventHandler(this.recorderDataEditor_DictionaryLoaded);
			this.recorderDataEditor.DictionaryUploaded += new EventHandler(this.recorderDataEditor_DictionaryUploaded);
			this.recorderDataEditor.RecorderDataUploaded += new EventHandler(this.recorderDataEditor_RecorderDataUploaded);
			// 
			// buttonSaveDocumentation
			// 
			this.buttonSaveDocumentation.Dock = DockStyle.Right;
			this.buttonSaveDocumentation.Name = "buttonSaveDocumentation";
			this.buttonSaveDocumentation.Text = "Save";
			this.buttonSaveDocumentation.Click += new EventHandler(this.buttonSaveDocumentation_Click);
			// 
			// buttonUploadDocumentation
			// 
			this.buttonUploadDocumentation.Dock = DockStyle.Right;
			this.buttonUploadDocumentation.Name = "buttonUploadDocumentation";
			this.buttonUploadDocumentation.Text = "Upload";
			this.buttonUploadDocumentation.Click += new EventHandler(this.buttonUploadDocumentation_Click);
			this.recorderDataEditor.ButtonsPanel.Controls.Add(this.buttonSaveDocumentation);
			this.recorderDataEditor.ButtonsPanel.Controls.Add(this.buttonUploadDocumentation);
			this.recorderDataEditor.ButtonsPanel.Enabled = false;
			this.recorderDataEditor.SetEnabledControls(false);
			// 
			// tabPageChart
			// 
			this.tabPageChart.Controls.Add(this.panelChart);
			this.tabPageChart.Controls.Add(this.recorderDataHeader);
			this.tabPageChart.Name = "tabPageChart";
			this.tabPageChart.Text = "View Data/Create Report";
			// 
			// tabPageDocumentation
			// 
			this.tabPageDocumentation.Controls.Add(this.recorderDataEditor);
			this.tabPageDocumentation.Name = "tabPageDocumentation";
			this.tabPageDocumentation.Text = "Documentation";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageChart);
			this.tabControl.Controls.Add(this.tabPageDocumentation);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			// 
			// MainForm
			// 
			this.ClientSize = new Size(1000, 740);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.topButtons);
			this.Controls.Add(this.menuStrip);
			this.MainMenuStrip = this.menuStrip;
			this.Name = "MainForm";
			this.Text = "Recorder Data";
			this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private static ToolStripMenuItem CreateMenu(string text, params ToolStripItem[] items)
		{
			ToolStripMenuItem menu = new ToolStripMenuItem(text);
			menu.DropDownItems.AddRange(items);
			return menu;
		}

		private static ToolStripMenuItem CreateMenuItem(string text, EventHandler click)
		{
			// The null is the item's image.
			return new ToolStripMenuItem(text, null, click);
		}

		public int SelectedRecorderIndex
		{
			// -1 when the list is empty or currentDevice is not in it.
			get { return devicesList.devices.IndexOf(devicesList.currentDevice); }
		}

		private TripInfo CurrentTrip
		{
			// Null only when no trip is shown; several handlers below use it without a null check
			// and are reached through buttons and a header that BindDevices disables on an empty
			// list.
			get { return devicesList.devices.Count > 0 ? devicesList.currentDevice.tripInfo : null; }
		}

		public static void ShowIOError(Exception ex)
		{
			AppMessages.ShowError("Cannot write the file: " + ex.Message);
		}

		/// <summary>
		/// Opens a saved trip file and adds it to the shown trips.
		/// </summary>
		public void OpenFile(string fileName)
		{
			// A null result means the file was not read, and nothing changes.
			TripInfo tripInfo = commonActions.OpenDataFromFile(fileName);
			if (tripInfo == null)
				return;
			TripInfoWithFileName trip = new TripInfoWithFileName();
			trip.tripInfo = tripInfo;
			trip.path = fileName;
			AddTrips(new TripInfoWithFileName[] { trip });
		}

		private void AddTrips(TripInfoWithFileName[] trips)
		{
			foreach (TripInfoWithFileName trip in trips)
			{
				devicesList.Add(trip);
				// currentDevice moves to the trip only if Add left it in the list, so after
				// several trips the last one kept is shown.
				if (devicesList.devices.Contains(trip))
					devicesList.currentDevice = trip;
			}
			BindDevices();
		}

		/// <summary>
		/// Refills the recorders box, the header, the chart and the pie with the shown trips.
		/// </summary>
		private void BindDevices()
		{
			ComboBox recorders = topButtons.RecordersComboBox;
			// Read before the box is cleared, since clearing resets the box's selection.
			int selected = SelectedRecorderIndex;
			recorders.BeginUpdate();
			recorders.Items.Clear();
			foreach (TripInfoWithFileName trip in devicesList.devices)
				recorders.Items.Add(trip.tripInfo.serialNumber);
			recorders.EndUpdate();
			// When a trip was selected, its index is restored in the refilled box and
			// BindCurrentTrip is not called here; only with -1 does this method draw directly.
			if (selected >= 0)
				recorders.SelectedIndex = selected;
			else
				BindCurrentTrip();
			topButtons.SetEnabled(devicesList.devices.Count > 0);
			recorderDataHeader.Enabled = devicesList.devices.Count > 0;
			topButtons.ChangeVisibility(devicesList.GetMaxCountAfterStop() > 0);
		}

		private void BindCurrentTrip()
		{
			recorderDataHeader.RecorderData = CurrentTrip;
			// ShowAfterStop is copied before BindChart so the chart is built with the current
			// toggle.
			chartUC.ShowAfterStop = topButtons.ShowAfterStop;
			commonActions.BindChart(chartUC, CurrentTrip, devicesList);
			pieChartUC.SetTrip(CurrentTrip);
		}

		private void SaveCurrentTrip()
		{
			// The trip's path is replaced by the one SaveAndUpdateList returns.
			devicesList.currentDevice.path = commonActions.SaveAndUpdateList(CurrentTrip);
		}

		private void topButtons_BindChanged(object sender, EventArgs e)
		{
			// Copies the temperature state held statically by Temperature into the settings before
			// redrawing with it.
			Tools.Settings.Settings.TemperatureState = CustomerClasses.Domain.Temperatures.Temperature.state;
			BindCurrentTrip();
		}

		private void topButtons_DownloadClick(object sender, EventArgs e)
		{
			ElneRix.DeviceType deviceType;
			bool showReport;
			TripInfoWithFileName[] trips = commonActions.DownloadRecorderData(out deviceType, out showReport);
			if (trips == null || trips.Length == 0)
				return;
			// Unless overlaying is on, downloaded trips replace the shown ones; the report, when
			// asked for, is for the last trip AddTrips made current.
			if (!commonActions.isOverlayExistingData)
				devicesList.Clear();
			AddTrips(trips);
			if (showReport)
				commonActions.ShowReport(new AllReport(CurrentTrip, chartUC, pieChartUC, chartUC.isRIShown, topButtons.ShowAfterStop));
		}

		/// <summary>
		/// View and "+" both raise ViewClick; "+" is told apart by its own click, which comes after,
		/// so the choice of trips waits until both have run.
		/// </summary>
		private void topButtons_ViewClick(object sender, EventArgs e)
		{
			_addToOverlay = false;
			// BeginInvoke posts ViewTrips to run after this click event finishes, so the "+"
			// handler has set _addToOverlay by then.
			BeginInvoke(new MethodInvoker(ViewTrips));
		}

		private void topButtons_AddClick(object sender, EventArgs e)
		{
			_addToOverlay = true;
		}

		private void ViewTrips()
		{
			using (SelectRecord selectRecord = new SelectRecord(false))
			{
				// Adding to the overlay allows one file; a new view allows several.
				selectRecord.multiSelect = !_addToOverlay;
				if (selectRecord.ShowDialog() != DialogResult.OK)
					return;
				if (!_addToOverlay)
					devicesList.Clear();
				// OpenFile rebinds after each file, and the BindDevices below rebinds once more,
				// also when OK was pressed with no file chosen.
				foreach (string fileName in selectRecord.selectedFileNames)
					OpenFile(fileName);
			}
			BindDevices();
		}

		private void topButtons_RangesClick(object sender, EventArgs e)
		{
			commonActions.SetRanges();
		}

		private void topButtons_PrintClick(object sender, EventArgs e)
		{
			commonActions.ShowReport(new ImageReport(chartUC, CurrentTrip, chartUC.isRIShown));
			// _path, not path, decides which data file is marked printed; with no file nothing is
			// marked.
			if (devicesList.currentDevice._path != null)
				DataFiles.SetPrinted(devicesList.currentDevice._path);
		}

		private void topButtons_SendClick(object sender, EventArgs e)
		{
			commonActions.SendTripInfo(CurrentTrip);
		}

		private void topButtons_ShowAfterStopClick(object sender, EventArgs e)
		{
			BindCurrentTrip();
			topButtons.SetShowAfterStopLabel();
		}

		private void topButtons_RemoveDeviceClick(object sender, EventArgs e)
		{
			// Removes by the box's index, which matches devicesList.devices because BindDevices
			// fills the box in list order.
			devicesList.RemoveAt(topButtons.RecordersComboBox.SelectedIndex);
			BindDevices();
		}

		private void topButtons_RecorderChanged(object sender, EventArgs e)
		{
			if (topButtons.RecordersComboBox.SelectedIndex >= 0)
				devicesList.GetAt(topButtons.RecordersComboBox.SelectedIndex);
			// BindCurrentTrip draws whatever devicesList.currentDevice now is.
			BindCurrentTrip();
		}

		/// <summary>
		/// Lets the user pick a recommended commodity from the commodity list file for the shown
		/// trip.
		/// </summary>
		private void topButtons_ChangeUSDARecommendations(object sender, EventArgs e)
		{
			// Starts empty so a missing commodity file offers an empty list, from which nothing
			// can be chosen and -1 comes back.
			Commodity[] commodities = new Commodity[0];
			string fileName = ApplicationFiles.GetCommodityFileName();
			if (File.Exists(fileName))
				commodities = new PELVAVIOFile(fileName, commodities).ReadObjectFromFile() as Commodity[];
			// Each row reads the name, two spaces, then the temperature text; a row's index equals
			// its commodity's index.
			int selected = ChooseFromList("Recommended Commodity", Array.ConvertAll(commodities, c => c.name + "  " + c.GetTemperatureAsString()));
			if (selected < 0)
				return;
			CurrentTrip.Commodity = commodities[selected];
			// Not saved here; the flag records the pending change.
			devicesList.currentDevice.isSaved = false;
			BindCurrentTrip();
		}

		/// <summary>
		/// Switches align mode: every trip drawn from the start of the shown one.
		/// </summary>
		private void menuAlign_Click(object sender, EventArgs e)
		{
			// sender is the menu item itself, so its check mark holds the mode.
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			item.Checked = !item.Checked;
			chartUC.isAlignMode = item.Checked;
			BindCurrentTrip();
		}

		/// <summary>
		/// Sets the range the header, the chart and the reports measure the shown trip against:
		/// "low high" in the shown unit; an empty text goes back to the recorder's own range.
		/// </summary>
		private void menuSelectedRange_Click(object sender, EventArgs e)
		{
			if (CurrentTrip == null)
				return;
			// The text starts from the user range when one is set, else the recorder's range.
			TemperaturesRange range = CurrentTrip.userSelectedRange ?? CurrentTrip.temperatureRange;
			string text = EditText("Selected range (low high)", range.lowTemperature.GetAsDecimal("0.0") + " " + range.highTemperature.GetAsDecimal("0.0"));
			if (text == null)
				return;
			// "33 41" gives low 33 and high 41; an empty or blank text gives no values and clears
			// the user range; one value, three values or text that is not a number shows the error
			// and changes nothing. Numbers are read in the invariant culture, so the decimal mark
			// is a point.
			string[] values = text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			decimal low, high;
			if (values.Length == 0)
				CurrentTrip.userSelectedRange = null;
			else if (values.Length == 2 && decimal.TryParse(values[0], NumberStyles.Number, CultureInfo.InvariantCulture, out low)
				&& decimal.TryParse(values[1], NumberStyles.Number, CultureInfo.InvariantCulture, out high))
			{
				CurrentTrip.userSelectedRange = new TemperaturesRange(new Temperature(), new Temperature());
				CurrentTrip.userSelectedRange.lowTemperature.SetDecimal(low);
				CurrentTrip.userSelectedRange.highTemperature.SetDecimal(high);
			}
			else
			{
				AppMessages.ShowError("Enter the low and the high temperature, for example 33 41.");
				return;
			}
			devicesList.currentDevice.isSaved = false;
			BindCurrentTrip();
		}

		private void recorderDataHeader_ShowFullChartPress(object sender, EventArgs e)
		{
			chartUC.ShowFullChart();
			BindCurrentTrip();
		}

		private void recorderDataHeader_AddEditCommentsPress(object sender, EventArgs e)
		{
			// Cancel returns null and leaves the comment; OK, even with an empty text, saves at
			// once.
			string comment = EditText("Comments", CurrentTrip.comment);
			if (comment == null)
				return;
			CurrentTrip.comment = comment;
			SaveCurrentTrip();
			BindCurrentTrip();
		}

		private void recorderDataHeader_AddEditDocumentationPress(object sender, EventArgs e)
		{
			// The editor is locked before loading so nothing can be edited or uploaded until
			// DictionaryLoaded fires; Settings and RecorderData are set before GetDictionaries
			// starts the load.
			tabControl.SelectedTab = tabPageDocumentation;
			recorderDataEditor.SetEnabledControls(false);
			recorderDataEditor.ButtonsPanel.Enabled = false;
			recorderDataEditor.Settings = new NetworkSettings();
			recorderDataEditor.RecorderData = CurrentTrip;
			recorderDataEditor.GetDictionaries();
		}

		private void recorderDataEditor_DictionaryLoaded(object sender, EventArgs e)
		{
			recorderDataEditor.SetEnabledControls(true);
			recorderDataEditor.ButtonsPanel.Enabled = true;
		}

		private void buttonSaveDocumentation_Click(object sender, EventArgs e)
		{
			// Only prepares the dictionaries; the trip itself is saved by
			// recorderDataEditor_DictionaryUploaded.
			recorderDataEditor.PrepareDictionaries();
		}

		private void buttonUploadDocumentation_Click(object sender, EventArgs e)
		{
			recorderDataEditor.UploadRecorder();
		}

		/// <summary>
		/// The documentation was taken into the trip: the trip is saved and shown again. The
		/// editor may raise this from a worker thread.
		/// </summary>
		private void recorderDataEditor_DictionaryUploaded(object sender, EventArgs e)
		{
			// Invoke runs the save and redraw on the UI thread and blocks the calling thread until
			// they finish.
			Invoke(new MethodInvoker(delegate
			{
				SaveCurrentTrip();
				BindCurrentTrip();
			}));
		}

		private void recorderDataEditor_RecorderDataUploaded(object sender, EventArgs e)
		{
			// An uploaded recorder is handled like uploaded documentation: saved and redrawn.
			recorderDataEditor_DictionaryUploaded(sender, e);
		}

		private void menuOpen_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.InitialDirectory = ApplicationFiles.GetDataFolder();
				dialog.Filter = "Trip files (*.cdo)|*.cdo|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					OpenFile(dialog.FileName);
			}
		}

		private void menuFullReport_Click(object sender, EventArgs e)
		{
			if (CurrentTrip != null)
				commonActions.ShowReport(new AllReport(CurrentTrip, chartUC, pieChartUC, chartUC.isRIShown, topButtons.ShowAfterStop));
		}

		private void menuPrintCharts_Click(object sender, EventArgs e)
		{
			if (devicesList.devices.Count > 0)
				commonActions.PrintChart(devicesList.devices.ToArray(typeof(TripInfoWithFileName)) as TripInfoWithFileName[]);
		}

		private void menuSendReport_Click(object sender, EventArgs e)
		{
			if (CurrentTrip != null)
				commonActions.SendReport(new AllReport(CurrentTrip, chartUC, pieChartUC, chartUC.isRIShown, topButtons.ShowAfterStop));
		}

		/// <summary>
		/// The data report covers the saved trips the user selects, whatever their dates (a new
		/// filter's date ranges are today's).
		/// </summary>
		private void menuDataReport_Click(object sender, EventArgs e)
		{
			using (SelectRecord selectRecord = new SelectRecord(false))
			{
				selectRecord.multiSelect = true;
				if (selectRecord.ShowDialog() != DialogResult.OK)
					return;
				RecordersFilter filter = new RecordersFilter();
				// Both ranges are set to DateTime.MinValue at each end, replacing the filter's
				// defaults.
				filter.DownloadedDate = new DateTimeRange(new DateTime(), new DateTime());
				filter.TripStarted = new DateTimeRange(new DateTime(), new DateTime());
				foreach (string fileName in selectRecord.selectedFileNames)
					filter.SelectedRecords[Path.GetFileName(fileName)] = fileName;
				commonActions.ShowReport(new ViewDataReport(filter));
			}
		}

		private void menuRicSettings_Click(object sender, EventArgs e)
		{
			// The RIC dialog needs a shown trip with samples; otherwise nothing happens.
			if (CurrentTrip == null || CurrentTrip.samples.Count == 0)
				return;
			using (RicSettings ricSettings = new RicSettings(this))
			{
				if (ricSettings.ShowDialog(this) != DialogResult.OK)
					return;
				for (int i = 0; i < devicesList.devices.Count; i++)
				{
					TripInfo tripInfo = ((TripInfoWithFileName)devicesList.devices[i]).tripInfo;
					// ar_RI is read by the same index as devices, so it must hold one entry per
					// shown trip, in list order; ResetRI follows the new settings.
					tripInfo.RI = (RI_Settings)ricSettings.ar_RI[i];
					tripInfo.ResetRI();
				}
			}
			// isRIShown stays on after this, and the reports built later take it from chartUC.
			chartUC.isRIShown = true;
			BindCurrentTrip();
		}

		private void menuOptions_Click(object sender, EventArgs e)
		{
			using (Options options = new Options())
			{
				if (options.ShowDialog(this) == DialogResult.OK)
				{
					// Options may change the language, so the button texts are rebound before
					// redrawing.
					topButtons.BindLanguage();
					BindCurrentTrip();
				}
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			devicesList.SaveUnsaved(true);
		}

		/// <summary>
		/// Asks for a text; null when cancelled.
		/// </summary>
		private string EditText(string caption, string text)
		{
			TextBox textBox = new TextBox();
			textBox.Multiline = true;
			textBox.Text = text;
			// Multiline, yet Enter still presses OK since AcceptsReturn stays false.
			return ShowChoiceDialog(caption, textBox) ? textBox.Text : null;
		}

		/// <summary>
		/// Asks for one of the items; the index of the chosen one, -1 when cancelled or none is chosen.
		/// </summary>
		private int ChooseFromList(string caption, IList items)
		{
			ListBox listBox = new ListBox();
			foreach (object item in items)
				listBox.Items.Add(item);
			// SelectedIndex is -1 when OK is pressed with nothing chosen, so that case also
			// returns -1.
			return ShowChoiceDialog(caption, listBox) ? listBox.SelectedIndex : -1;
		}

		private bool ShowChoiceDialog(string caption, Control input)
		{
			using (Form dialog = new Form())
			{
				Button buttonOK = new Button();
				Button buttonCancel = new Button();
				Panel panelButtons = new Panel();
				buttonOK.Text = "OK";
				buttonOK.DialogResult = DialogResult.OK;
				buttonOK.Dock = DockStyle.Right;
				buttonCancel.Text = "Cancel";
				buttonCancel.DialogResult = DialogResult.Cancel;
				buttonCancel.Dock = DockStyle.Right;
				// Later-added controls dock first: Cancel takes the far right with OK to its left,
				// and panelButtons, added after input, takes the bottom before input fills the
				// rest.
				panelButtons.Controls.Add(buttonOK);
				panelButtons.Controls.Add(buttonCancel);
				panelButtons.Dock = DockStyle.Bottom;
				panelButtons.Height = 28;
				input.Dock = DockStyle.Fill;
				dialog.Controls.Add(input);
				dialog.Controls.Add(panelButtons);
				dialog.AcceptButton = buttonOK;
				dialog.CancelButton = buttonCancel;
				dialog.ClientSize = new Size(320, 200);
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.Text = caption;
				// Closing by the title-bar button counts as cancel.
				return dialog.ShowDialog(this) == DialogResult.OK;
			}
		}
	}
}
