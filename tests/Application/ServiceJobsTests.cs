/*
 * Drives the main window on the STA test thread against local stubs: buttons and menus are reached
 * through private fields, modal windows are answered by Dialogs, and Wait pumps messages until a
 * condition holds or 30 seconds pass. SetUp snapshots and deletes the network-settings registry
 * key so each test starts with no account, and TearDown hides the window, kills the upload stub
 * and writes the snapshot back. Upload tests start the stub process, wait for its ready line, then
 * check both the lines it printed into _calls and the files it keeps under Store. Mail and opener
 * stubs leave their results under Handed, which the tests poll.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Dictionaries;
using CustomerClasses.PELVAVIOFile;
using CustomerClasses.ZipCompress;
using NewCustomerApplication;
using NewCustomerApplication.Controls;
using NewCustomerApplication.RecorderUploaderService;
using NewCustomerApplication.Tools;
using NewCustomerApplication.Tools.Accounts;
using Dictionary = CustomerClasses.Domain.Dictionaries.Dictionary;

namespace Tests
{
	/// <summary>
	/// The main window's jobs that reach programs and servers outside it, against their stand-ins: Send (mail
	/// client), documentation and upload (upload service, stubs/uploadserver, on the port of Tests.dll.config, with
	/// the account in the registry values NetworkSettings reads), the update check (download page), the
	/// troubleshooting guide (opener) and the file association (registry); also Options' log level and the account list.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class ServiceJobsTests : TripFixture
	{
		/// <summary>
		/// Registry key under HKCU holding the login and the upload mode; SetUp, Account and
		/// TearDown all work on it.
		/// </summary>
		const string ImatKey = @"Software\ZalviTia\IMAT";
		/// <summary>
		/// Folder where the mail-client and opener stubs put what the program hands them; the
		/// environment variable wins over the temp-folder default.
		/// </summary>
		static readonly string Handed = Environment.GetEnvironmentVariable("HANDED_DIR") ?? Path.Combine(Path.GetTempPath(), "handed");
		/// <summary>
		/// Lines printed by the upload stub; they arrive on the process's output thread, so every
		/// read and write takes a lock on the list.
		/// </summary>
		readonly List<string> _calls = new List<string>();
		/// <summary>
		/// Values of the key as SetUp found them, or null when the key did not exist, so TearDown
		/// can restore the user's settings.
		/// </summary>
		Dictionary<string, object> _imat;
		/// <summary>
		/// The running upload stub, or null when none runs; TearDown kills it only when set.
		/// </summary>
		Process _service;
		/// <summary>
		/// The window under test, kept so TearDown can empty and hide it.
		/// </summary>
		MainForm _main;

		/// <summary>
		/// Folder the stub serves and stores into: the download page, per-login dictionaries such
		/// as shipper1.dic, and uploaded trips under trips.
		/// </summary>
		string Store { get { return Path.Combine(Work, "uploads"); } }

		/// <summary>
		/// Under Mono the first web service client of a test domain lets System.Web replace the configuration
		/// system by one that no longer reads the domain's config (Tests.dll.config): one client is made here and
		/// the domain's own configuration system put back.
		/// </summary>
		[OneTimeSetUp]
		public void KeepTheTestConfiguration()
		{
			// The private static configuration system is read before any web service client
			// exists, so the value saved is the domain's own.
			FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
			object own = system.GetValue(null);
			((IDisposable)Activator.CreateInstance(typeof(RecorderUploader))).Dispose();
			// Writing the saved value back after the client is disposed undoes the swap; the
			// client itself is only made to trigger it.
			system.SetValue(null, own);
		}

		/// <summary>The user's own network settings (Mono keeps HKCU in the home folder) are put aside for the test.</summary>
		[SetUp]
		public void NoAccount()
		{
			// Cleared per test so lines from an earlier test's stub cannot satisfy a wait.
			_calls.Clear();
			// The values are copied out while the key is open, since it is disposed right after.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ImatKey))
				_imat = key == null ? null : key.GetValueNames().ToDictionary(name => name, name => key.GetValue(name));
			// The false argument makes a missing key no error, for users who never stored
			// settings.
			Registry.CurrentUser.DeleteSubKeyTree(ImatKey, false);
		}

		[TearDown]
		public void CloseAll()
		{
			if (_main != null)
			{
				_main.devicesList.devices.Clear();
				_main.Hide();
			}
			if (_service != null)
			{
				// Kill then WaitForExit so port 8095 is free before the next test starts a stub on
				// it; null marks that none runs.
				_service.Kill();
				_service.WaitForExit();
				_service = null;
			}
			// Whatever the test wrote is dropped first, then the snapshot is written back; with no
			// snapshot the key stays absent, as SetUp left it.
			Registry.CurrentUser.DeleteSubKeyTree(ImatKey, false);
			if (_imat != null)
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ImatKey))
					foreach (KeyValuePair<string, object> value in _imat)
						key.SetValue(value.Key, value.Value);
		}

		/// <summary>Starts the upload service stand-in on its data file; a download page given is served from its store.</summary>
		void StartService(string page = null)
		{
			// The store is created in every case, since the stub is started on it even without a
			// page.
			Directory.CreateDirectory(Store);
			if (page != null)
				File.WriteAllText(Path.Combine(Store, "data_download.htm"), page);
			string server = Path.Combine(Root, "stubs", "uploadserver");
			// Arguments are the stub's executable for mono, port 8095, the store and its
			// server.xml; output is redirected so its lines can be read.
			_service = new Process { StartInfo = new ProcessStartInfo("mono", string.Join(" ", Path.Combine(server, "bin", "Debug", "net48", "UploadServer.exe"),
				"8095", Store, Path.Combine(server, "server.xml"))) { UseShellExecute = false, RedirectStandardOutput = true } };
			// e.Data is null when the stream ends; that null is added too and matches no expected
			// line.
			_service.OutputDataReceived += (sender, e) => { lock (_calls) _calls.Add(e.Data); };
			_service.Start();
			// Asynchronous reading must start after Start; until it does, OutputDataReceived never
			// fires.
			_service.BeginOutputReadLine();
			// Blocks until the stub prints its ready line, so requests made right after find it
			// listening.
			Wait(() => { lock (_calls) return _calls.Contains("upload service stand-in on 127.0.0.1:8095"); });
		}

		/// <summary>
		/// Writes an account the way NetworkSettings reads it; withLogin picks login upload and the
		/// anonymous flag always gets its opposite.
		/// </summary>
		static void Account(string login, string password, bool withLogin)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ImatKey))
			{
				key.SetValue("Login", login);
				key.SetValue("Password", password);
				// RegistryKey.SetValue stores a bool as its string form, True or False.
				key.SetValue("AuthIMATUpload", withLogin);
				key.SetValue("AnonymousUpload", !withLogin);
			}
		}

		/// <summary>The main window showing the stand-in recorder's trip saved under the reference.</summary>
		TripInfo Open(string reference)
		{
			// SaveTrip writes the stub recorder's trip under the reference and returns its path.
			string file = SaveTrip(reference);
			_main = new MainForm();
			_main.Show();
			_main.OpenFile(file);
			// The D5 test sets the serial number through this object and expects the upload to
			// carry it.
			return _main.devicesList.currentDevice.tripInfo;
		}

		/// <summary>The shown trip as the main window last saved it.</summary>
		TripInfo Saved()
		{
			// Reads the file back from the data folder, so it shows what was last saved; waits
			// poll it until a save lands on disk.
			return new CommonActions().OpenDataFromFile(Path.Combine(ApplicationFiles.GetDataFolder(), _main.devicesList.currentDevice.path));
		}

		T Editor<T>(string name)
		{
			// The editor's inputs are private fields of the window's private recorderDataEditor,
			// so two reflection lookups are chained; a wrong name ends in a NullReferenceException
			// from Dialogs.Field.
			return Dialogs.Field<T>(Dialogs.Field<RecorderDataEditor>(_main, "recorderDataEditor"), name);
		}

		static void Click(object owner, string button)
		{
			// PerformClick runs the handler on this thread, so a modal window it opens is answered
			// by the Dialogs timer inside its loop.
			Dialogs.Field<Button>(owner, button).PerformClick();
		}

		void Documentation()
		{
			// Opens the documentation by the header's button, which loads the trip into the
			// editor; selecting the tab alone does not, as the first documentation test shows.
			Click(Dialogs.Field<RecorderDataHeader>(_main, "recorderDataHeader"), "buttonAddEditDocumentation");
		}

		static void Wait(Func<bool> done)
		{
			// Every 20 ms the message queue is pumped so timers, work posted back to this thread
			// and Dialogs' timer can run; the loop stops once done holds or 30000 ms pass.
			for (var watch = Stopwatch.StartNew(); !done() && watch.ElapsedMilliseconds < 30000; Thread.Sleep(20))
				Application.DoEvents();
			// done is asked once more, so a condition met on the last pass still succeeds.
			Assert.That(done(), "timed out");
		}

		/// <summary>Runs the job; the attachment the mail client stand-in (stubs/bin/xdg-email, which runs on its own) kept.</summary>
		static string Mailed(string name, Action job)
		{
			// The mail stub keeps each attachment under mail by its file name.
			string file = Path.Combine(Handed, "mail", name);
			// Deleting first keeps a file from an earlier run from ending the wait before this job
			// mails.
			File.Delete(file);
			job();
			// The wait pumps messages, so windows the job opens after returning are still
			// answered.
			Wait(() => File.Exists(file));
			Thread.Sleep(200);
			return file;
		}

		[Test]
		public void SendAttachesTheTripProtectedWithThePassword()
		{
			TripInfo trip = Open("S1");
			string mailed;
			using (new Dialogs(f =>
			{
				if (!(f is PasswordDialog)) return;
				// Password and confirmation are set alike before OK.
				Dialogs.Field<TextBox>(f, "txtPassword").Text = Dialogs.Field<TextBox>(f, "txtConfirm").Text = "s3cret";
				Click(f, "btnOK");
			}))
				mailed = Mailed(PELVAVIOFile.GetFileName(trip, "cdo"), () => Click(Dialogs.Field<TopButtons>(_main, "topButtons"), "buttonSend"));
			// Reading without the password must fail, proving the attachment is protected.
			Assert.That(() => new PELVAVIOFile(mailed, new TripInfo()).ReadObjectFromFile(), Throws.Exception);
			var sent = (TripInfo)new PELVAVIOFile(mailed, new TripInfo(), "s3cret").ReadObjectFromFile();
			// Serial and sample count come from the opened trip, the reference from the name it
			// was saved under.
			Assert.That(new object[] { sent.serialNumber, sent.referenceNumber, sent.samples.Count }, Is.EqualTo(new object[] { trip.serialNumber, "S1", trip.samples.Count }));
		}

		[Test]
		public void SendDataFileAndSendReportAttachTheChosenFileAndTheReport()
		{
			// Only saved, not opened: the data-file send picks it from its own list.
			string file = SaveTrip("S2");
			_main = new MainForm();
			_main.Show();
			string mailed;
			using (new Dialogs(f =>
			{
				if (f is SelectRecord)
				{
					// Single selects the row whose Tag is the saved file's name and throws if none
					// or several match.
					Dialogs.Field<ListView>(f, "lvRecords").Items.Cast<ListViewItem>().Single(i => (string)i.Tag == Path.GetFileName(file)).Selected = true;
					Click(f, "btnOK");
				}
				// OK is clicked with no password entered, so the mailed file reads without one
				// below.
				if (f is PasswordDialog)
					Click(f, "btnOK");
			}))
				mailed = Mailed(Path.GetFileName(file), () => Menu(_main, "Send data &file..."));
			var sent = (TripInfo)new PELVAVIOFile(mailed, new TripInfo()).ReadObjectFromFile();
			Assert.That(sent.referenceNumber, Is.EqualTo("S2"));

			// The report is built from the open trip.
			_main.OpenFile(file);
			// The full report's file is written again for the mail (an error box, closed here, would send nothing).
			Opened(() => Menu(_main, "&Full report..."));
			string[] pages;
			using (new Dialogs())
				pages = PdfPages(Mailed(Path.GetFileName(ReportFileNames.GetAllReportFileName()), () => Menu(_main, "&Send report...")));
			Assert.That(pages[0], Does.Contain(sent.serialNumber).And.Contains("S2"));
		}

		/// <summary>
		/// With the login of NetworkSettings: the local dictionary merges with the account's, the pre-registration
		/// fills the fields, Save keeps the user's entries in the trip and both dictionaries, and the upload goes into
		/// the server trip chosen among the recorder's trips; the trip keeps the tracking code and permalink.
		/// </summary>
		[Test]
		public void DocumentationWithLoginSavesTheEntriesAndUploadsIntoTheChosenTrip()
		{
			StartService();
			// DocumentationRefusesAWrongLogin uses the same login with another password, which the
			// stub rejects.
			Account("shipper1", "cold-chain-7", true);
			var local = new Dictionary();
			local.AddCommodity("Lettuce");
			// The local dictionary holds one commodity the account lacks, so the merged choices
			// below show it next to the account's.
			local.SaveToFile(Path.Combine(ApplicationFiles.GetDataFolder(), "dictionary.dic"));
			Open("D1");
			string[] offered = null;
			using (var d = new Dialogs(f =>
			{
				if (!(f is SelectRecorderOrTripForm)) return;
				ListView trips = Dialogs.Field<ListView>(f, "lvTrips");
				offered = trips.Items.Cast<ListViewItem>().Select(i => (string)i.Tag).ToArray();
				// The second offered server trip is chosen; the offered tags are checked after the
				// window closes.
				trips.Items[1].Selected = true;
				Click(f, "btnOK");
			}))
			{
				// Opened by its tab, the editor has no trip yet: its fields, Save and Upload cannot be used.
				TabControl tabs = Dialogs.Field<TabControl>(_main, "tabControl");
				tabs.SelectedTab = Dialogs.Field<TabPage>(_main, "tabPageDocumentation");
				Func<bool[]> usable = () => new Control[] { Dialogs.Field<Button>(_main, "buttonSaveDocumentation"), Dialogs.Field<Button>(_main, "buttonUploadDocumentation"),
					Editor<ComboBox>("customerCompanyValueComboBox") }.Select(control => control.Enabled).ToArray();
				// Every one of the three controls must be disabled while no trip is loaded.
				Assert.That(usable(), Is.All.False);
				tabs.SelectedTab = Dialogs.Field<TabPage>(_main, "tabPageChart");
				Documentation();
				// The panel's Enabled state marks the editor as loaded and ready.
				Wait(() => Editor<Panel>("leftValuesPanel").Enabled);
				Assert.That(usable(), Is.All.True);
				Assert.That(new[] { "customerCompanyValueComboBox", "destinationDCValueComboBox", "shipperCompanyValueComboBox", "shippingLocationValueComboBox", "carrierCompanyValueComboBox" }
					.Select(name => Editor<ComboBox>(name).Text), Is.EqualTo(new[] { "FreshMart Stores", "DC Fresno", "Valley Growers", "Packhouse 3", "Coastal Reefer Lines" }));
				Assert.That(Editor<ListBox>("commoditiesListListBox").Items, Is.EqualTo(new[] { "Table grapes" }));
				Assert.That(Editor<ComboBox>("commodityValueComboBox").Items, Is.EquivalentTo(new[] { "Lettuce", "Strawberries", "Table grapes" }));

				// This field becomes the trip's reference number, as the wait on Saved below
				// shows.
				Editor<TextBox>("poRefferenceNumberValueTextBox").Text = "PO-90001";
				Editor<ComboBox>("destinationDCValueComboBox").Text = "DC Stockton";
				Editor<ComboBox>("commodityValueComboBox").Text = "Lettuce";
				Click(_main, "buttonSaveDocumentation");
				// Save writes the file; polling Saved waits until the new reference is on disk.
				Wait(() => Saved().referenceNumber == "PO-90001");
				Click(_main, "buttonUploadDocumentation");
				// The tracking code is the tag of the chosen server trip, index 1 in the offered
				// list.
				Wait(() => Saved().TrackingCode == "HX20240212");
				Assert.That(d.Messages, Is.EqualTo(new[] { "Uploaded recorder with tracking code: HX20240212" }));
			}
			Assert.That(offered, Is.EqualTo(new[] { "PR4021365", "HX20240212" }));
			TripInfo saved = Saved();
			Assert.That(new[] { saved.Customer.Name, saved.DestinationDC.Name, saved.Permalink }, Is.EqualTo(new[] { "FreshMart Stores", "DC Stockton", "http://127.0.0.1:8095/trips/HX20240212.zip" }));
			Assert.That(saved.Commodities.Select(c => c.Name), Is.EquivalentTo(new[] { "Table grapes", "Lettuce" }));
			// Both the account's dictionary in the stub store and the local one must now hold the
			// new location and commodity.
			foreach (Dictionary dictionary in new[] { Path.Combine(Store, "shipper1.dic"), Path.Combine(ApplicationFiles.GetDataFolder(), "dictionary.dic") }.Select(Dictionary.LoadFromFile))
			{
				Assert.That(dictionary.FindCompanyByName("FreshMart Stores", 1).FindLocationByName("DC Stockton"), Is.Not.Null);
				Assert.That(dictionary.FindCommodityByName("Lettuce"), Is.Not.Null);
			}
			// The stub keeps the uploaded trip zipped under its tracking code; unpacking shows the
			// edited entries reached it.
			TripInfo stored = new ZipCompressor().DecompressRecorder(File.ReadAllBytes(Path.Combine(Store, "trips", "HX20240212.zip")));
			Assert.That(new[] { stored.serialNumber, stored.referenceNumber, stored.DestinationDC.Name }, Is.EqualTo(new[] { saved.serialNumber, "PO-90001", "DC Stockton" }));
			// A recorder the account has not pre-registered (empty answer): the blocking download gives an empty recorder too.
			object remote = Editor<object>("_remoteActions");
			// Called by reflection on the editor's private _remoteActions with serial 1, which the
			// stub has not pre-registered.
			var none = (PreRegisteredRecorder)remote.GetType().GetMethod("DownloadPreRegisteredData").Invoke(remote, new object[] { 1L, DateTime.Now });
			// The empty answer yields a recorder with no tracking code rather than an exception.
			Assert.That(none.TrackingCode, Is.Null);
		}

		/// <summary>With login, a recorder the service neither pre-registers nor holds a trip of: the upload makes a new trip.</summary>
		[Test]
		public void DocumentationWithLoginUploadsAnUnknownRecorderIntoANewTrip()
		{
			StartService();
			Account("shipper1", "cold-chain-7", true);
			// A serial the stub neither pre-registers nor holds a trip of.
			Open("D5").serialNumber = "5512345";
			using (var d = new Dialogs())
			{
				Documentation();
				Wait(() => Editor<Panel>("leftValuesPanel").Enabled);
				Click(_main, "buttonUploadDocumentation");
				// The upload is done once its message box has been seen.
				Wait(() => d.Messages.Count > 0);
				Assert.That(d.Messages, Is.EqualTo(new[] { "Uploaded recorder with tracking code: T00003" }));
			}
			Wait(() => Saved().TrackingCode == "T00003");
			// The stub's log confirms it stored the new trip for this serial.
			lock (_calls) Assert.That(_calls, Has.Member("stored trip T00003 of recorder 5512345"));
		}

		[Test]
		public void DocumentationRefusesAWrongLogin()
		{
			StartService();
			// The stub rejects this password for the login.
			Account("shipper1", "guess", true);
			Open("D2");
			using (var d = new Dialogs())
			{
				Documentation();
				Wait(() => d.Messages.Count > 0);
				Assert.That(d.Messages, Is.EqualTo(new[] { "Login failed: wrong login or password." }));
			}
			// After the failed login the editor stays locked.
			Assert.That(Editor<Panel>("leftValuesPanel").Enabled, Is.False);
		}

		/// <summary>
		/// Without login, as on a first run with no network settings stored: the trip is stored by the service; a
		/// second upload asks before overwriting.
		/// </summary>
		[Test]
		public void AnonymousUploadStoresTheTripAndAsksBeforeOverwriting()
		{
			// No Account call: SetUp deleted the key, so the program finds no network settings.
			StartService();
			TripInfo trip = Open("D3");
			using (var d = new Dialogs())
			{
				Documentation();
				Wait(() => Editor<Panel>("leftValuesPanel").Enabled);
				Click(_main, "buttonUploadDocumentation");
				// A second click uploads the same recorder again.
				Click(_main, "buttonUploadDocumentation");
				// Three boxes: the first upload's report, the overwrite question (Yes/No, so
				// Dialogs answers Yes) and the second report.
				Wait(() => d.Messages.Count == 3);
				string uploaded = "Data for Recorder with Serial: " + trip.serialNumber + " is uploaded to online database.";
				Assert.That(d.Messages[0], Does.StartWith(uploaded));
				Assert.That(d.Messages[1], Is.EqualTo("Recorder with Serial: " + trip.serialNumber + " is already uploaded to online database do you want to overwrite?"));
				Assert.That(d.Messages[2], Does.StartWith(uploaded));
			}
			Assert.That(Saved().UploadToSiteDate, Is.Not.EqualTo(default(DateTime)));
			// Both uploads are stored under the same tracking code, so the second overwrites the
			// first.
			lock (_calls) Assert.That(_calls.Where(c => c.StartsWith("stored trip")), Is.EqualTo(new[] { "stored trip T00003 of recorder " + trip.serialNumber, "stored trip T00003 of recorder " + trip.serialNumber }));
			Assert.That(new ZipCompressor().DecompressRecorder(File.ReadAllBytes(Path.Combine(Store, "trips", "T00003.zip"))).referenceNumber, Is.EqualTo("D3"));
		}

		/// <summary>No service: the documentation offers offline work; the upload reports that it cannot connect.</summary>
		[Test]
		public void WithoutTheServiceDocumentationWorksOfflineAndTheUploadReportsTheError()
		{
			// Anonymous and with no login; no stub runs, so nothing answers on port 8095.
			Account("", "", false);
			TripInfo trip = Open("D4");
			using (var d = new Dialogs())
			{
				Documentation();
				Wait(() => Editor<Panel>("leftValuesPanel").Enabled);
				// The offline question is answered by Dialogs' default (Yes for a Yes/No box, else
				// OK), after which the editor opens.
				Assert.That(d.Messages, Is.EqualTo(new[] { "Could not connect to web service. Would you like to work offline?" }));
				Click(_main, "buttonUploadDocumentation");
				// No wait is used: the error box runs modally inside the click, where the timer
				// records it.
				Assert.That(d.Messages[1], Does.StartWith("An error occurred while uploading Recorder to The Online Database, Recorder Serial: " + trip.serialNumber)
					.And.Contains("Cannot connect to ALSALIN service"));
			}
			// The trip Open returned still has no upload date.
			Assert.That(trip.UploadToSiteDate, Is.EqualTo(default(DateTime)));
		}

		/// <summary>
		/// A version the test expects to be newer than the installed one; the next two are expected
		/// not to be, and null starts no stub, so the page cannot be read.
		/// </summary>
		[TestCase("3.2.1024", true)]
		[TestCase("0.0.0000", false)]
		[TestCase("0.0.0000.12345", false)]
		[TestCase(null, false)]
		public void CheckForUpdateReadsTheDownloadPage(string version, bool newer)
		{
			string page = "http://127.0.0.1:8095/data_download.htm";
			if (version != null)
				StartService("<p>Recorder data software, version " + version + "</p>");
			_main = new MainForm();
			_main.Show();
			using (var d = new Dialogs())
			{
				if (newer)
					Assert.That(Opened(() => Menu(_main, "&Check for update")), Is.EqualTo(page));
				else
					Menu(_main, "&Check for update");
				Assert.That(d.Messages.Single(), Does.StartWith(newer
					? "New CD Software version is available. Your current version: " + CommonActions.GetShortVersion() + ", new version: " + version + "."
					: version == null ? "Could not check for update: the download page could not be read."
					: "You have installed newest version CD Software, version: " + CommonActions.GetShortVersion()));
			}
			Button update = Dialogs.Field<Button>(Dialogs.Field<TopButtons>(_main, "topButtons"), "btnUpdate");
			// The button may change after the menu returns, so it is polled up to 50 times at 50
			// ms, pumping messages between tries.
			for (int i = 0; i < 50 && update.Visible != newer; i++) { Thread.Sleep(50); Pump(); }
			Assert.That(update.Visible, Is.EqualTo(newer));
		}

		[Test]
		public void TroubleshootingGuideOpensTheShippedPage()
		{
			_main = new MainForm();
			_main.Show();
			// The guide is expected beside the program's assembly, in its Help folder.
			string guide = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Help", "Troubleshooting Guide.htm");
			Assert.That(Opened(() => Menu(_main, "&Troubleshooting guide")), Is.EqualTo(guide));
			// The test expects a copy of the opened page in Handed, proving the shipped file was
			// handed over.
			Assert.That(File.ReadAllText(Path.Combine(Handed, "Troubleshooting Guide.htm")), Does.Contain("<h1>Troubleshooting Guide</h1>"));
		}

		[Test]
		public void AssociateDataFilesRegistersTheProgramForTheExtension()
		{
			_main = new MainForm();
			_main.Show();
			Menu(_main, "&Associate data files");
			// The association is read under the current user's classes key.
			using (RegistryKey classes = Registry.CurrentUser.OpenSubKey(@"Software\Classes"))
			{
				Assert.That(classes.OpenSubKey(".pelvavio").GetValue(""), Is.EqualTo("PELVAVIO File"));
				Assert.That(classes.OpenSubKey(".pelvavio").GetValue("Content Type"), Is.EqualTo("application/tntprogram"));
				Assert.That(classes.OpenSubKey("PELVAVIO File").GetValue(""), Is.EqualTo("PELVAVIO Files."));
				// The open command quotes both the program path and the %1 argument.
				Assert.That(classes.OpenSubKey(@"PELVAVIO File\shell\open\command").GetValue(""), Is.EqualTo("\"" + typeof(MainForm).Assembly.Location + "\" \"%1\""));
			}
			// Both keys are removed so the association does not outlast the test.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\.pelvavio");
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\PELVAVIO File");
		}

		[Test]
		public void OptionsSwitchesTheLogLevelAndTheStartAppliesTheStoredOne()
		{
			// The root logger's level is saved to restore it at the end.
			var root = ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root;
			log4net.Core.Level before = root.Level;
			// The stored choice is flipped, so the test works whichever level was set before.
			bool debug = Options.CurrentLogLevelIsDebug();
			_main = new MainForm();
			_main.Show();
			using (new Dialogs(f =>
			{
				if (!(f is Options)) return;
				Dialogs.Field<CheckBox>(f, "chkDebugLog").Checked = !debug;
				Click(f, "btnOK");
			}))
				Menu(_main, "&Options...");
			Assert.That(Options.CurrentLogLevelIsDebug(), Is.EqualTo(!debug));
			// Resetting the live level and then applying the stored one proves the choice was
			// saved, not only applied in memory.
			root.Level = before;
			Options.ApplyStoredLogLevel();
			Assert.That(Options.CurrentLogLevelIsDebug(), Is.EqualTo(!debug));
			// The stored setting goes back to the earlier level, then the live level too.
			new NewCustomerApplication.Tools.Settings.SettingsBase().SetProperty(NewCustomerApplication.Tools.Settings.SettingsKeys.LogLevel, before.Name);
			root.Level = before;
		}

		[Test]
		public void AccountListKeepsAccountsInItsFileAndChecksPasswords()
		{
			string file = ApplicationFiles.GetAccountFileName();
			File.Delete(file);
			// Loading a missing file yields a list holding just an Admin account.
			UserAccountList accounts = UserAccountList.Load(file);
			Assert.That(accounts.accounts.Cast<UserAccount>().Select(a => a.Login + "/" + a.accountType), Is.EqualTo(new[] { "Admin/Admin" }));
			accounts.AddAccount(new UserAccount("Ann", "Lee", "ann", "pw1", UserAccount.Type.Operator));
			accounts.Save(file);
			accounts = UserAccountList.Load(file);
			// The login match ignores case; a wrong password and an unknown login are both
			// refused.
			Assert.That(new[] { accounts.PasswordChecking("ANN", "pw1"), accounts.PasswordChecking("ann", "pw2"), accounts.PasswordChecking("bob", "") }, Is.EqualTo(new[] { true, false, false }));
			// After reload no account holds the password as it was entered.
			Assert.That(accounts.accounts.Cast<UserAccount>().Select(a => a.Password), Has.None.EqualTo("pw1"), "the file keeps no password as it is");
			accounts.RemoveAt(accounts.IndexOfUserName("ann"));
			accounts.Save(file);
			Assert.That(UserAccountList.Load(file).accounts.Count, Is.EqualTo(1));
			// A file that cannot be read is left as it is, not replaced by an Admin account without a password.
			File.WriteAllText(file, "not an account list");
			// A file that is not an account list makes Load throw.
			Assert.That(() => UserAccountList.Load(file), Throws.Exception);
			Assert.That(File.ReadAllText(file), Is.EqualTo("not an account list"));
			File.Delete(file);
		}
	}
}
