/*
 * NUnit tests that drive a real MainForm on a single-threaded apartment, on trips saved through
 * TripFixture helpers. View clicks a top button and answers the SelectRecord dialog through a
 * Dialogs hook. The tests then check header labels, chart zoom, PDF text and the saved file list.
 * SetUp builds a fresh main window for every test. TearDown clears its trips and restores
 * Fahrenheit both in Temperature and in the settings, so a test that switches to Celsius does not
 * carry that unit into the next one.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Temperatures;
using NewCustomerApplication;
using NewCustomerApplication.Controls;
using NewCustomerApplication.PELVAVIOFiles;
using NewCustomerApplication.RIC;
using NewCustomerApplication.Tools;
using AppSettings = NewCustomerApplication.Tools.Settings.Settings;

namespace Tests
{
	/// <summary>The viewer, chart, report and RIC jobs of the main window, on trips saved by the program.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class ViewerTests : TripFixture
	{
		MainForm _main;
		TopButtons _buttons;
		RecorderDataHeader _header;
		ChartUC _chart;

		[SetUp]
		public void OpenMainWindow()
		{
			_main = new MainForm();
			_main.Show();
			// The controls are fetched by their designer field names, so renaming one of these
			// fields in MainForm requires the same change here.
			_buttons = Dialogs.Field<TopButtons>(_main, "topButtons");
			_header = Dialogs.Field<RecorderDataHeader>(_main, "recorderDataHeader");
			_chart = Dialogs.Field<ChartUC>(_main, "chartUC");
		}

		[TearDown]
		public void CloseMainWindow()
		{
			_main.devicesList.devices.Clear();
			_main.Close();
			_main.Dispose();
			// Both the Temperature state and the setting are reset, because Degrees and the
			// expected texts assume each test starts in Fahrenheit.
			Temperature.ChangeState(TemperatureState.Fahrenheit);
			AppSettings.TemperatureState = TemperatureState.Fahrenheit;
		}

		void Button(string name)
		{
			Dialogs.Field<Button>(_buttons, name).PerformClick();
			Pump();
		}

		/// <summary>View Data (or "+"), answering the saved-trips list with these files.</summary>
		Dialogs View(string button, params string[] files)
		{
			// The hook ignores every form but SelectRecord. It selects the rows whose Tag equals
			// one of the file names without its folder, deselects all others and confirms.
			var d = new Dialogs(form =>
			{
				if (!(form is SelectRecord)) return;
				foreach (ListViewItem item in Dialogs.Field<ListView>(form, "lvRecords").Items)
					item.Selected = files.Any(f => Path.GetFileName(f) == (string)item.Tag);
				Dialogs.Field<Button>(form, "btnOK").PerformClick();
			});
			// The click runs inside the using, so the hook is active while the dialog is open;
			// callers read the returned object's Messages afterwards.
			using (d) Button(button);
			return d;
		}

		string Label(string name) { return Dialogs.Field<Control>(_header, name).Text; }

		TripInfo Trip(int i) { return ((TripInfoWithFileName)_main.devicesList.devices[i]).tripInfo; }

		static string Degrees(decimal fahrenheit, bool celsius)
		{
			// Turns a Fahrenheit value into the text the labels should show; e.g. 41 with celsius
			// gives (41 - 32) * 5 / 9 = 5 before DecimalFormatter formats it.
			return DecimalFormatter.Format(celsius ? (fahrenheit - 32) * 5 / 9 : fahrenheit);
		}

		/// <summary>High and low of the trip's samples before the stop, from the stand-in's data file.</summary>
		decimal[] HighLow(TripInfo trip)
		{
			// Takes only the first countOfSamples values, leaving out the samples after the stop,
			// which the header ignores until Show After Stop.
			decimal[] samples = Numbers(Recorders("recorder.json")[0]["samples"]).Take(trip.countOfSamples).ToArray();
			return new[] { samples.Max(), samples.Min() };
		}

		[Test]
		public void ViewDataOpensTheChosenTripsIntoTheHeaderAndChart()
		{
			string[] files = { SaveTrip("V1"), SaveTrip("V2") };
			Assert.That(_header.Enabled, Is.False, "no trip shown: the header's buttons are greyed");
			View("buttonView", files);
			Assert.That(_header.Enabled, Is.True);
			Assert.That(_main.devicesList.devices.Cast<TripInfoWithFileName>().Select(t => t.tripInfo.referenceNumber + " " + t.path),
				Is.EquivalentTo(files.Select(f => Path.GetFileNameWithoutExtension(f).Split('_')[2] + " " + f)));
			TripInfo shown = _main.devicesList.currentDevice.tripInfo;
			decimal[] highLow = HighLow(shown);
			Assert.That(new[] { Label("labelSerialNumberValue"), Label("labelPORefNumberValue1"), Label("labelNumberOfSamplesValue"),
				Label("labelHighTempValue"), Label("labelLowTempValue") },
				Is.EqualTo(new[] { "4021365", shown.referenceNumber, shown.countOfSamples.ToString(), Degrees(highLow[0], false), Degrees(highLow[1], false) }));
			Assert.That(_buttons.RecordersComboBox.Items.Count, Is.EqualTo(2));
		}

		[Test]
		public void HeaderFillsTheAlarmAndLocationOfReusableAndHaloTrips()
		{
			View("buttonView", SaveTrip("H1"));
			TripInfo trip = _main.devicesList.currentDevice.tripInfo;
			trip.alarm = true;
			trip.alarmParameters_conf = 8;
			trip.alarmParameters_hval = 1;
			trip.alarmParameters_lval = 44;
			trip.dlCommentStr1 = "Dock 4";
			trip.IsReusable = true;
			// Assigning RecorderData again refills the labels. The first read is taken for a
			// reusable trip and the second for a RYL_HALO one, and both must show the same alarm
			// and location texts.
			_header.RecorderData = trip;
			string[] shown = { Label("labelAlarmValue"), Label("labelAlarmSettingValue"), Label("lblLocationValue") };
			trip.IsReusable = false;
			trip.RecorderType = ElneRix.RecorderType.RecorderType.RYL_HALO;
			_header.RecorderData = trip;
			Assert.That(shown.Concat(new[] { Label("labelAlarmValue"), Label("labelAlarmSettingValue"), Label("lblLocationValue") }),
				Is.EqualTo(new[] { "Yes", "Top Range, 300 samples out of range", "Dock 4", "Yes", "Top Range, 300 samples out of range", "Dock 4" }));
		}

		[Test]
		public void OverlayAddsUpToSixRemovesAndSwitches()
		{
			string[] files = Enumerable.Range(1, 7).Select(i => SaveTrip("O" + i)).ToArray();
			View("buttonView", files[0]);
			string messages = "";
			// Adds O2 to O7 and then O2 again. The first five additions give no message and fill
			// the list to six. The seventh trip and the repeated O2 both get the maximum text, so
			// the full-list check comes before the duplicate check.
			foreach (string file in files.Skip(1).Concat(new[] { files[1] }))
				messages += string.Join("|", View("buttonAdd", file).Messages) + "|";
			Assert.That(_main.devicesList.devices.Count, Is.EqualTo(6));
			const string max = "No more than 6 recorders can be overlaid.";
			Assert.That(messages, Is.EqualTo("|||||" + max + "|" + max + "|"));
			// A full list gives the maximum even for a trip already shown; after a removal the same trip twice is refused.
			_buttons.RecordersComboBox.SelectedIndex = 2;
			Pump();
			Assert.That(Label("labelPORefNumberValue1"), Is.EqualTo("O3"));
			((TripInfoWithFileName)_main.devicesList.devices[2]).isSaved = false;
			using (var d = new Dialogs())
			{
				Button("buttonRemove");
				Assert.That(d.Messages, Is.EqualTo(new[] { "Save the data of recorder 4021365, reference O3?" }));
			}
			Assert.That(_main.devicesList.devices.Cast<TripInfoWithFileName>().Select(t => t.tripInfo.referenceNumber),
				Is.EqualTo(new[] { "O1", "O2", "O4", "O5", "O6" }));
			// After index 2 is removed, O4 moves into that place and becomes the trip shown.
			Assert.That(Label("labelPORefNumberValue1"), Is.EqualTo("O4"));
			Assert.That(View("buttonAdd", files[1]).Messages, Is.EqualTo(new[] { "You cannot overlay the same recorder twice." }));
		}

		[Test]
		public void TemperatureButtonTurnsShownValuesIntoCelsiusAndBack()
		{
			View("buttonView", SaveTrip("T1"));
			decimal[] highLow = HighLow(Trip(0));
			Button("buttonTemperature");
			var zoom = _chart.CurrentZoom();
			Assert.That(new[] { zoom.hightemper, zoom.lowtemper, Label("labelHighTempValue"), Dialogs.Field<Button>(_buttons, "buttonTemperature").Text },
				Is.EqualTo(new[] { Degrees(highLow[0], true), Degrees(highLow[1], true), Degrees(highLow[0], true), "Celsius" }));
			Assert.That(AppSettings.TemperatureState, Is.EqualTo(TemperatureState.Celsius));
			Button("buttonTemperature");
			Assert.That(_chart.CurrentZoom().hightemper, Is.EqualTo(Degrees(highLow[0], false)));
		}

		[Test]
		public void ShowAfterStopAddsTheLaterSamplesAndRelabels()
		{
			View("buttonView", SaveTrip("A1"));
			TripInfo trip = Trip(0);
			// Before the stop only countOfSamples points are charted; showing the later samples
			// moves the last point to samples.Count, the whole list.
			Assert.That(_chart.CurrentZoom().lastpointnum, Is.EqualTo(trip.countOfSamples));
			Button("buttonShowAfterStop");
			Assert.That(_chart.CurrentZoom().lastpointnum, Is.EqualTo(trip.samples.Count));
			Assert.That(Dialogs.Field<Button>(_buttons, "buttonShowAfterStop").Text, Is.EqualTo("Hide After Stop"));
			Button("buttonShowAfterStop");
			Assert.That(_chart.CurrentZoom().lastpointnum, Is.EqualTo(trip.countOfSamples));
		}

		/// <summary>Drags the mouse across the left half of the plot.</summary>
		void ZoomLeftHalf()
		{
			// The mouse handlers are protected, so they are invoked by reflection with left-button
			// events, from 8% to 50% of the width at a third of the height.
			int left = (int)(_chart.ClientSize.Width * 0.08), right = (int)(_chart.ClientSize.Width * 0.5), y = _chart.ClientSize.Height / 3;
			foreach (var step in new[] { Tuple.Create("OnMouseDown", left), Tuple.Create("OnMouseMove", right), Tuple.Create("OnMouseUp", right) })
				typeof(Control).GetMethod(step.Item1, BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(_chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step.Item2, y, 0) });
		}

		[Test]
		public void ChartZoomsAlignsAndShowsTheSelectedRangeAndCommodity()
		{
			View("buttonView", SaveTrip("C1"), SaveTrip("C2", 1));
			// C1 is found by reference because the order of the device list is not assumed.
			_buttons.RecordersComboBox.SelectedIndex = _main.devicesList.devices.Cast<TripInfoWithFileName>().ToList().FindIndex(t => t.tripInfo.referenceNumber == "C1");
			Pump();
			int count = _main.devicesList.currentDevice.tripInfo.countOfSamples;
			Menu(_main, "&Align trips");
			ZoomLeftHalf();
			// With the trips aligned, half the plot holds about half of C1's points; two points
			// either way allow for pixel rounding.
			Assert.That(_chart.CurrentZoom().lastpointnum, Is.InRange(count / 2 - 2, count / 2 + 2), "aligned: half the trip");
			Dialogs.Field<Button>(_header, "buttonShowFullChart").PerformClick();
			Assert.That(_chart.CurrentZoom().lastpointnum, Is.EqualTo(count));
			// A second click on the menu item turns alignment off again.
			Menu(_main, "&Align trips");
			ZoomLeftHalf();
			// Unaligned, C2 starts a day later (the 1 passed to SaveTrip), so the plot spans a
			// longer time and the same drag still covers every point of C1.
			Assert.That(_chart.CurrentZoom().lastpointnum, Is.EqualTo(count), "not aligned: the second trip starts a day later");

			// The dialog's only text box takes the low and high bounds separated by a space.
			using (new Dialogs(form => { form.Controls.OfType<TextBox>().Single().Text = "35 40.5"; form.AcceptButton.PerformClick(); }))
				Menu(_main, "&Selected range...");
			TripInfo trip = _main.devicesList.currentDevice.tripInfo;
			Assert.That(new[] { trip.userSelectedRange.lowTemperature.Fahrenheit, trip.userSelectedRange.highTemperature.Fahrenheit }, Is.EqualTo(new[] { 35m, 40.5m }));
			// The title shows each bound with one decimal, so 35 appears as 35.0.
			Assert.That(Dialogs.Field<GroupBox>(_header, "groupBoxExceptions").Text, Is.EqualTo("Exceptions (Range Selected: 35.0 °F to 40.5 °F)"));

			// The first start moves the shipped commodity list here (see StartTests).
			File.Copy(Path.Combine(Root, "003_NewCustomerApplication", "bin", "Debug", "net48", "commodity", "commodity.lst"), ApplicationFiles.GetCommodityFileName(), true);
			string[] offered = null;
			using (new Dialogs(form =>
			{
				var list = form.Controls.OfType<ListBox>().Single();
				offered = list.Items.Cast<string>().ToArray();
				list.SelectedIndex = 2;
				form.AcceptButton.PerformClick();
			}))
				Button("buttonSelectUSDA");
			// Choosing index 2 must give Apples with a 40 °F top, which assumes Apples is the
			// third of the five items offered.
			Assert.That(offered, Has.Length.EqualTo(5).And.Contains("Apples  30.0 °F - 40.0 °F"));
			Assert.That(new object[] { trip.Commodity.name, trip.Commodity.state, trip.Commodity.range.highTemperature.Fahrenheit },
				Is.EqualTo(new object[] { "Apples", CommodityStates.Range, 40m }));
		}

		[Test]
		public void PrintWritesTheChartReportOfTheShownTripAndOpensIt()
		{
			string file = SaveTrip("P1");
			View("buttonView", file);
			string report = ReportFileNames.GetChartReportFileName();
			// The opened path is compared with forward slashes, hence the Replace on the expected
			// name.
			Assert.That(Opened(() => Button("buttonPrint")), Is.EqualTo(report.Replace('\\', '/')));
			string[] pages = PdfPages(report);
			TripInfo trip = Trip(0);
			Assert.That(pages, Has.Length.EqualTo(1));
			// [\s\S]* spans line breaks, so the three fields need only appear in this order on the
			// page.
			StringAssert.IsMatch(@"Serial Number:\s+4021365[\s\S]*Reference Number:\s+P1[\s\S]*N of Samples:\s+" + trip.countOfSamples, pages[0]);
			StringAssert.IsMatch(@"Low Temperature:\s+" + Regex.Escape(Degrees(HighLow(trip)[1], false)), pages[0]);
			Assert.That(Printed(file), Is.True);
		}

		static bool Printed(string file)
		{
			// Single throws unless list.lst in the data folder has exactly one entry with the
			// file's name.
			return PELVAVIOFileList.LoadFilesDescription(Path.Combine(ApplicationFiles.GetDataFolder(), "list.lst")).fileListArr
				.Cast<PELVAVIOFileDescription>().Single(d => d.fileName == Path.GetFileName(file)).ChartPrinted;
		}

		[Test]
		public void FullReportHasSummaryTableAndChartPages()
		{
			View("buttonView", SaveTrip("F1"));
			Assert.That(Opened(() => Menu(_main, "&Full report...")), Is.EqualTo(ReportFileNames.GetAllReportFileName().Replace('\\', '/')));
			string[] pages = PdfPages(ReportFileNames.GetAllReportFileName());
			TripInfo trip = Trip(0);
			Assert.That(pages.Length, Is.EqualTo(4), "summary, pie, table, chart");
			StringAssert.Contains("Serial Number: 4021365", pages[0]);
			StringAssert.Contains("Reference Number: F1", pages[0]);
			StringAssert.Contains("High Temperature: " + Degrees(HighLow(trip)[0], false) + " F", pages[0]);
			// The expected row count is samples.Count, so samples after the stop get table rows
			// too; each row has a point, a date, an AM/PM time and a °F value.
			Assert.That(Regex.Matches(string.Join("", pages), @"\d+\s+\d\d/\d\d/\d{4}\s+\d\d:\d\d [AP]M\s+[\d.-]+ °F").Count, Is.EqualTo(trip.samples.Count), "one table row per sample");
			StringAssert.Contains("Exceptions out of range", pages.Last());
		}

		[Test]
		public void ChartOfEachTripHasOnePagePerTripAndMarksThemPrinted()
		{
			string[] files = { SaveTrip("E1"), SaveTrip("E2") };
			View("buttonView", files);
			string[] pages = PdfPages(Opened(() => Menu(_main, "&Chart of each trip...")));
			Assert.That(pages.Select(p => Regex.Match(p, @"Reference Number:\s+(\S+)").Groups[1].Value), Is.EquivalentTo(new[] { "E1", "E2" }));
			Assert.That(files.Select(Printed), Is.All.True);
		}

		[Test]
		public void DataReportListsTheChosenSavedTrips()
		{
			// D3 has no start date and lies between trips that have one (D4 starts a day later).
			string[] files = { SaveTrip("D1"), SaveTrip("D2"), SaveTrip("D3"), null };
			// D3 is reopened, its start date cleared and saved back through the program, so the
			// list holds one trip without a start date.
			TripInfo unstarted = new CommonActions().OpenDataFromFile(files[2]);
			unstarted.dateRange.startDate = default(DateTime);
			unstarted.isStartDateAvailable = false;
			new CommonActions().SaveAndUpdateList(unstarted);
			files[3] = SaveTrip("D4", 1);
			string report;
			using (new Dialogs(form =>
			{
				if (!(form is SelectRecord)) return;
				foreach (ListViewItem item in Dialogs.Field<ListView>(form, "lvRecords").Items)
					item.Selected = new[] { 0, 2, 3 }.Any(i => (string)item.Tag == Path.GetFileName(files[i]));
				Dialogs.Field<Button>(form, "btnOK").PerformClick();
			}))
				report = Opened(() => Menu(_main, "&Data report..."));
			string text = string.Join("", PdfPages(report));
			// Rows are matched by serial number, then by the digit of the reference; D2 was not
			// chosen.
			Assert.That(Regex.Matches(text, @"4021365\s.*\sD(\d)").Cast<Match>().Select(m => m.Groups[1].Value), Is.EquivalentTo(new[] { "1", "3", "4" }));
			// The minimum must be D1's date, so D3's cleared date, the default DateTime, is not
			// taken as the earliest start.
			Assert.That(Regex.Match(text, @"Min/Max Start Dates:\s+(\S+)").Groups[1].Value,
				Is.EqualTo(new CommonActions().OpenDataFromFile(files[0]).dateRange.startDate.ToString(DateFormatter.DateFormatString)));
		}

		[Test]
		public void RicSettingsApplyToTheTripsChartAndTable()
		{
			View("buttonView", SaveTrip("R1"), SaveTrip("R2"));
			using (new Dialogs(form =>
			{
				if (!(form is RicSettings)) return;
				Dialogs.Field<RadioButton>(form, "rbBoxed").Checked = true;
				Dialogs.Field<RadioButton>(form, "rbNo").Checked = true;
				Dialogs.Field<Button>(form, "btnOK").PerformClick();
			}))
				Menu(_main, "&RIC settings...");
			TripInfo shown = _main.devicesList.currentDevice.tripInfo;
			// rbBoxed must give ProductTypeId 2, rbNo a start that is not hot, and the chart must
			// then show the RIC.
			Assert.That(new object[] { shown.RI.ProductTypeId, shown.RI.IsStartingTemperatureHot, _chart.isRIShown }, Is.EqualTo(new object[] { 2, false, true }));
			// A table's sample list that fails the compute leaves the trip's own samples in place.
			Ric ric = Ric.GetRic(shown);
			string first = ric.GetRicValue(0);
			Assert.Throws<ArgumentOutOfRangeException>(() => ric.GetRicValue(0, new System.Collections.ArrayList()));
			Assert.That(ric.GetRicValue(0), Is.EqualTo(first));
			// A cold trip (no interval averages above 7 °C): no growth, whatever unit is shown.
			Menu(_main, "&Full report...");
			string table = string.Join("", PdfPages(ReportFileNames.GetAllReportFileName()));
			// The expected count of 0.00 values after °F is countOfSamples, not samples.Count.
			Assert.That(Regex.Matches(table, @"°F\s+0\.00\s").Count, Is.EqualTo(shown.countOfSamples));
		}
	}
}
