using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using NUnit.Framework;
using CustomerClasses.ZipCompress;
using NewCustomerApplication;
using NewCustomerApplication.Controls;
using NewCustomerApplication.Controls.Messages;
using NewCustomerApplication.PELVAVIOFiles;
using NewCustomerApplication.Tools;
using AppSettings = NewCustomerApplication.Tools.Settings.Settings;

namespace Tests
{
	/// <summary>
	/// The device jobs as a user runs them from the main window (Download and Ranges buttons, the Tools menu) against
	/// the stand-in recorder on the port the program opens ("Com" + ComPort in the work dir).
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class DeviceJobsTests : RecorderFixture
	{
		MainForm _main;
		/// <summary>Message boxes and the texts of the error dialogs and status lines a job ended with.</summary>
		readonly List<string> _said = new List<string>();

		/// <summary>A file the opener or mail stand-in keeps in $HANDED_DIR, once it is there (they run after the job).</summary>
		static string Handed(string name)
		{
			string file = Path.Combine(Environment.GetEnvironmentVariable("HANDED_DIR"), name);
			for (int i = 0; i < 100 && !File.Exists(file); i++) Thread.Sleep(100);
			return file;
		}

		[SetUp]
		public void OpenMainWindow()
		{
			_said.Clear();
			_main = new MainForm();
			_main.Show();
		}

		[TearDown]
		public void CloseMainWindow()
		{
			AppSettings.ComPort = 1;
			_main.devicesList.devices.Clear();
			_main.Hide();
		}

		static void Click(Form form, string button)
		{
			Dialogs.Field<Button>(form, button).PerformClick();
		}

		static void Later(Form form, Action action)
		{
			form.BeginInvoke(new MethodInvoker(action));
		}

		/// <summary>Runs a job from the main window; answer gets each window it opens; an error dialog is noted and closed.</summary>
		void Run(Action job, Action<Form> answer = null)
		{
			using (var d = new Dialogs(form =>
			{
				if (answer != null) answer(form);
				var error = form as DownloadErrorDialog;
				if (error != null)
				{
					_said.Add(Dialogs.Field<TextBox>(error, "txtError").Text);
					error.Close();
				}
			}))
			{
				job();
				_said.AddRange(d.Messages);
			}
		}

		void Button(string name, Action<Form> answer = null)
		{
			Run(() => Dialogs.Field<Button>(Dialogs.Field<TopButtons>(_main, "topButtons"), name).PerformClick(), answer);
		}

		void Menu(string text, Action<Form> answer = null)
		{
			Run(() => Dialogs.Field<MenuStrip>(_main, "menuStrip").Items.Cast<ToolStripMenuItem>()
				.SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Text == text).PerformClick(), answer);
		}

		/// <summary>The download wizard: ticks the options, presses Download; when it lists records, leaves the chosen ones checked and presses again.</summary>
		static Action<Form> Download(bool clear = false, bool overlay = false, bool report = false, Action<ListView> pick = null)
		{
			return form =>
			{
				if (form is DownloadErrorDialog) Later(form.Owner, () => Click(form.Owner, "btnCancel"));
				if (!(form is DownloadBaseForm)) return;
				Dialogs.Field<CheckBox>(form, "chkClearAfterDownload").Checked = clear;
				Dialogs.Field<CheckBox>(form, "chkOverlay").Checked = overlay;
				Dialogs.Field<CheckBox>(form, "chkShowReport").Checked = report;
				var list = Dialogs.Field<ListView>(form, "lvRecorders");
				list.VisibleChanged += delegate
				{
					if (pick != null) pick(list);
					Later(form, () => Click(form, "btnDownload"));
				};
				Click(form, "btnDownload");
			};
		}

		/// <summary>Closes a form once its status label shows the end of its work and the button is back, noting that status.</summary>
		Action<Form> CloseWhenDone<T>(string button, string done) where T : Form
		{
			return form =>
			{
				if (!(form is T)) return;
				var timer = new System.Windows.Forms.Timer { Interval = 100 };
				timer.Tick += delegate
				{
					string status = Dialogs.Field<Label>(form, "lblStatus").Text;
					if (!status.StartsWith(done) || !Dialogs.Field<Button>(form, button).Enabled) return;
					timer.Dispose();
					_said.Add(status);
					Click(form, button);
				};
				timer.Start();
			};
		}

		string[] Shown() { return _main.devicesList.devices.Cast<TripInfoWithFileName>().Select(t => t.tripInfo.serialNumber).ToArray(); }

		/// <summary>Each shown trip is a .cdo file of the data folder with its list.lst entry.</summary>
		void AssertSaved()
		{
			var list = PELVAVIOFileList.LoadFilesDescription(Path.Combine(ApplicationFiles.GetDataFolder(), "list.lst"));
			foreach (TripInfoWithFileName trip in _main.devicesList.devices)
			{
				Assert.That(File.Exists(Path.Combine(ApplicationFiles.GetDataFolder(), trip.path)), trip.path);
				Assert.That(list.fileListArr.Cast<PELVAVIOFileDescription>().Any(f => f.fileName == trip.path && f.serialNumber == trip.tripInfo.serialNumber), trip.path);
			}
		}

		/// <summary>The number of records a data file's device holds.</summary>
		static int Records(string dataFile)
		{
			var json = Json(DataFile(dataFile));
			return ((object[])json["recorders"]).Length + (json.ContainsKey("lcm_records") ? ((object[])json["lcm_records"]).Length : 0);
		}

		[Test]
		public void DownloadShowsSavesOverlaysClearsAndReports()
		{
			Start("recorder.json", "Com1");
			Button("buttonDownload", Download());
			Assert.That(Shown(), Is.EqualTo(new[] { "4021365" }));
			Assert.That(Dialogs.Field<RecorderDataHeader>(_main, "recorderDataHeader").RecorderData, Is.SameAs(((TripInfoWithFileName)_main.devicesList.devices[0]).tripInfo));

			// A handheld: the user leaves out its second record, overlays the rest, clears the device and gets the report.
			Start("handheld.json", "Com1");
			Button("buttonDownload", Download(clear: true, overlay: true, report: true, pick: list => list.Items[1].Checked = false));
			Assert.That(Shown(), Is.EqualTo(new[] { "4021365", "3100217", "7700123" }));
			AssertSaved();
			Assert.That(Recorders(), Is.Empty, "the handheld's records are cleared");
			Assert.That(File.ReadAllText(Handed("opened.log")), Does.Contain(".pdf"));
		}

		[TestCase("express.json")]
		[TestCase("lcm.json")]
		public void DownloadReadsEachRecordOfTheDevice(string dataFile)
		{
			Start(dataFile, "Com1");
			Button("buttonDownload", Download());
			Assert.That(Shown().Length, Is.EqualTo(Records(dataFile)));
			Assert.That(Shown()[0], Is.EqualTo(Recorders(dataFile)[0]["serial"]));
			AssertSaved();
		}

		/// <summary>
		/// A handheld download that fails (the port is gone after the records were listed) first raises the log level
		/// to debug; failing again at debug level it offers to send the logs, which go to the mail program.
		/// </summary>
		[Test]
		public void FailedDownloadRaisesTheLogLevelThenSendsTheLogs()
		{
			var root = ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root;
			var level = root.Level;
			root.Level = log4net.Core.Level.Info;
			try
			{
				Start("handheld.json", "Com1");
				int failures = 0;
				Button("buttonDownload", form =>
				{
					if (form is DownloadBaseForm)
					{
						Dialogs.Field<ListView>(form, "lvRecorders").VisibleChanged += delegate { File.Delete(Path.Combine(Work, "Com1")); };
						Download()(form);
					}
					if (form is DownloadErrorDialog)
					{
						Assert.That(Options.CurrentLogLevelIsDebug(), Is.True);
						Form wizard = form.Owner;
						Later(wizard, () => Click(wizard, ++failures == 1 ? "btnDownload" : "btnCancel"));
					}
				});
				Assert.That(_said.Count(m => m.StartsWith("During downloading data an unexpected error occurred")), Is.EqualTo(1));
				Assert.That(_said.Count(m => m == "The selected records could not be downloaded."), Is.EqualTo(2));
				Assert.That(File.Exists(Handed("mail/logs.zip")), Is.True);
				Assert.That(Shown(), Is.Empty);
			}
			finally
			{
				root.Level = level;
			}
		}

		/// <summary>Find Device stores the number of the port that answered (/dev/ttyACM9 → 9); the next job opens Com9.</summary>
		[Test]
		public void FindDeviceKeepsThePortTheNextJobUses()
		{
			Start("recorder.json", "Com9");
			Menu("&Find device...", form => { if (form is FindDeviceForm) Click(form, "btnSearch"); });
			Assert.That(_said, Is.EqualTo(new[] { "The device was found on /dev/ttyACM9." }));
			Assert.That(AppSettings.ComPort, Is.EqualTo(9));
			Button("buttonDownload", Download());
			Assert.That(Shown(), Is.EqualTo(new[] { "4021365" }));
		}

		[Test]
		public void RangesAreShownChangedAndWritten()
		{
			// A recorder of the SmartCheck type that is not reusable: its ranges can be edited.
			var json = Json(DataFile("recorder.json"));
			var recorder = (Dictionary<string, object>)((object[])json["recorders"])[0];
			recorder["reusable"] = false;
			recorder["type_ext"] = 2;
			string dataFile = Path.Combine(Work, "smartcheck.json");
			File.WriteAllText(dataFile, new JavaScriptSerializer().Serialize(json));
			Start(dataFile, "Com1");
			Button("buttonDownload", Download());
			int[] shown = null;
			string[] boxes = { "nudFirstFrom", "nudFirstTo", "nudSecondFrom", "nudSecondTo", "nudThirdFrom", "nudThirdTo" };
			Button("buttonRanges", form =>
			{
				if (!(form is SetDeviceRanges)) return;
				shown = boxes.Select(b => (int)Dialogs.Field<NumericUpDown>(form, b).Value).ToArray();
				for (int i = 0; i < boxes.Length; i++)
					Dialogs.Field<NumericUpDown>(form, boxes[i]).Value = 30 + i;
				Dialogs.Field<RadioButton>(form, "rdbBeeperDisable").Checked = true;
				// OK writes and reports in a message box: pressed outside the answering timer's tick.
				Later(form, () => Click(form, "btnOK"));
			});
			Assert.That(shown, Is.EqualTo(new[] { 33, 41, 28, 50, 0, 0 }));
			Assert.That(_said, Is.EqualTo(new[] { "The device ranges are set." }));
			var state = Recorders()[0];
			Assert.That(state["ranges"], Is.EqualTo(new Dictionary<string, object> {
				{ "low1", 30 }, { "high1", 31 }, { "low2", 32 }, { "high2", 33 }, { "low3", 34 }, { "high3", 35 } }));
			Assert.That(new[] { state["type"], state["hard"], state["serial"] }, Is.EqualTo(new object[] { 2, 70, "4021365" }));
		}

		[Test]
		public void RangesOfAReusableRecorderAreNotSet()
		{
			Start("recorder.json", "Com1");
			Button("buttonDownload", Download());
			Button("buttonRanges");
			Assert.That(_said, Is.EqualTo(new[] { "Boomerang detected, please use Setup Boomerang menu" }));
		}

		[Test]
		public void SetupDataLoggerWritesTheSettingsAndNames()
		{
			Start("recorder.json", "Com1");
			// The calibration file is installed next to the program (here: the test runner).
			string calibration = Path.Combine(Application.StartupPath, "calibratedl.txt");
			bool installed = !File.Exists(calibration);
			if (installed)
				File.Copy(Path.Combine(Root, "003_NewCustomerApplication", "calibratedl.txt"), calibration);
			string[] shown = null;
			try
			{
				Menu("Setup &data logger...", form =>
				{
					var dialog = form as SetupDataLoggerDlg;
					if (dialog == null) return;
					shown = new[] { dialog.txtSerialNumber.Text, dialog.txtDLFirstFrom.Text, dialog.txtDLFirstTo.Text, dialog.tbFirstString.Text,
						dialog.tbSecondString.Text, dialog.GetDataLoggerMinutes() + "", dialog.GetCoolDownTime() + "", dialog.rbDLBeeperEnabled.Checked + "" };
					dialog.txtDLFirstFrom.Text = "-5";
					dialog.txtDLFirstTo.Text = "45";
					dialog.SetDataLoggerMinutes(20);
					dialog.rbDLBeeperDisable.Checked = true;
					dialog.rbAlarmEnabled.Checked = true;
					dialog.tbFirstString.Text = "Load 12 Reno";
					dialog.tbSecondString.Text = "Driver A. Diaz";
					Click(dialog, "btnOK");
				});
			}
			finally
			{
				if (installed) File.Delete(calibration);
			}
			Assert.That(shown, Is.EqualTo(new[] { "4021365", "33", "41", "Load 7781 Fresno", "Driver M. Ortiz", "15", "30", "True" }));
			var state = Json(Path.Combine(Work, "state.json"));
			Assert.That(((Dictionary<string, object>)state["calibration"])["coefficients"], Is.EqualTo(new[] { 0.1875, 0.25, 0.3125, 0.375, 0.375,
				0.4375, 0.4375, 0.5, 0.625, 0.6875, 0.75, 0.75, 0.75, 0.75, 0.75, 0.75 }));
			var recorder = Recorders()[0];
			Assert.That(new[] { recorder["type"], recorder["trip_minutes"], recorder["tign"], recorder["hard"], recorder["serial"] },
				Is.EqualTo(new object[] { 7, 20, 30, 14, "4021365" }));
			Assert.That(((Dictionary<string, object>)recorder["ranges"]).Values, Is.EqualTo(new[] { 45, -5, 45, -5, 45, -5 }));
			Assert.That(recorder["dl_strings"], Is.EqualTo(new[] { "Load 12 Reno", "Driver A. Diaz" }));
			Assert.That(recorder["alarm_new"], Is.EqualTo(new Dictionary<string, object> { { "lval", 10 }, { "hval", 12 }, { "lconf", 0 }, { "hconf", 0 } }));
		}

		[Test]
		public void PrinterTimeIsSetWithTheTimeZone()
		{
			Start("printer.json", "Com1");
			Menu("Set &printer time");
			Assert.That(_said, Is.EqualTo(new[] { "The printer is initiated successfully." }));
			var zone = (Dictionary<string, object>)((Dictionary<string, object>)Json(Path.Combine(Work, "state.json"))["printer"])["timezone"];
			TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
			Assert.That(zone["zone"], Is.EqualTo((int)(offset.TotalMinutes / 15)));
			Assert.That(DateTime.Parse((string)zone["date"]), Is.EqualTo(DateTime.Now).Within(TimeSpan.FromMinutes(2)));
		}

		[TestCase("handheld.json", "The log is cleared successfully.", 0)]
		[TestCase("recorder.json", "Wrong device connected.", 1)]
		public void ClearHandheldLogClearsOnlyAHandheld(string dataFile, string message, int left)
		{
			Start(dataFile, "Com1");
			Menu("&Clear handheld log");
			Assert.That(_said, Is.EqualTo(new[] { message }));
			Assert.That(Recorders().Length, Is.EqualTo(left));
		}

		[Test]
		public void EepromDumpMailsTheMemoryZippedWithThePassword()
		{
			Start("recorder.json", "Com1");
			Menu("&EEPROM dump...");
			string[] dump = new ZipCompressor(AppSettings.EEPromPassword).Decompress(Handed("mail/eeprom.tne")).Split('\n');
			Assert.That(dump, Has.Member("Serial number: 4021365\r").Or.Member("Serial number: 4021365"));
			byte[] bytes = dump.Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, "^[0-9A-F]{4}:")).SelectMany(l => l.Substring(5).Split(new[] { ' ', '\r' }, StringSplitOptions.RemoveEmptyEntries))
				.Select(h => Convert.ToByte(h, 16)).ToArray();
			string memory = (string)Recorders()[0]["memory"];
			Assert.That(bytes.Length, Is.GreaterThan(256));
			Assert.That(BitConverter.ToString(bytes).Replace("-", "").ToLower(), Is.EqualTo(memory.Substring(0, 2 * bytes.Length)));
		}

		/// <summary>With no device on the line each job ends with its own message and the main window stays usable.</summary>
		[TestCase("Download", "No device answered on the configured port. Check the connection or use Find Device.")]
		[TestCase("Ranges", "Can't connect to the device")]
		[TestCase("&Find device...", "No device was found. Check the cable and press Search again.")]
		[TestCase("Setup &data logger...", "Serial number is not valid.")]
		[TestCase("Set &printer time", "The printer was not initiated.")]
		[TestCase("&Clear handheld log", "Wrong device connected.")]
		[TestCase("&EEPROM dump...", "Reading the device failed.")]
		public void WithNoDeviceEachJobSaysSo(string job, string message)
		{
			if (job == "Download")
				Button("buttonDownload", Download());
			else if (job == "Ranges")
			{
				Start("recorder.json", "Com1");
				Button("buttonDownload", Download());
				File.Delete(Path.Combine(Work, "Com1"));
				_said.Clear();
				Button("buttonRanges");
			}
			else
				Menu(job, form =>
				{
					if (form is FindDeviceForm) Click(form, "btnSearch");
					CloseWhenDone<FindDeviceForm>("btnClose", "No device")(form);
					CloseWhenDone<ProgressDialog>("btnCancel", "Reading the device failed.")(form);
					// The logger's dialog opens with blank fields, which OK refuses.
					if (form is SetupDataLoggerDlg) Later(form, () => { Click(form, "btnOK"); Click(form, "btnCancel"); });
				});
			Assert.That(_said.Last(), Is.EqualTo(message));
			Assert.That(_main.Visible && _main.Enabled, Is.True);
			Assert.That(Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != _main && !(f is MessageForm)), Is.Empty);
		}
	}
}
