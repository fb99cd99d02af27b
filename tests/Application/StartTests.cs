using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using CustomerClasses.Domain.Temperatures;
using CustomerClasses.ZipCompress;
using NewCustomerApplication;
using NewCustomerApplication.Controls;
using NewCustomerApplication.Tools;

namespace Tests
{
	/// <summary>The start (Program.Main) and the opening of a saved trip file.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class StartTests : TripFixture
	{
		/// <summary>
		/// Runs the program's entry point in its own application domain (its own statics and configuration); a
		/// timer answers the password prompt of the file (noting whether the main window is shown behind it), notes
		/// what the main window shows, then closes it.
		/// </summary>
		public class Probe : MarshalByRefObject
		{
			public string[] Run(string[] args, string password)
			{
				var seen = new List<string>();
				var timer = new System.Windows.Forms.Timer { Interval = 200 };
				timer.Tick += delegate
				{
					MainForm main = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible);
					FileOpenPassword prompt = Application.OpenForms.OfType<FileOpenPassword>().FirstOrDefault(f => f.Visible);
					if (prompt != null)
					{
						seen.Add(main == null ? "prompt" : "prompt over the main window");
						Dialogs.Field<TextBox>(prompt, "txtPassword").Text = password;
						Dialogs.Field<Button>(prompt, "btnOK").PerformClick();
						return;
					}
					if (main == null) return;
					timer.Stop();
					seen.Add(Temperature.state.ToString());
					seen.AddRange(new[] { "topButtons", "recorderDataHeader", "chartUC", "pieChartUC" }.Where(name => Dialogs.Field<Control>(main, name).Visible));
					seen.AddRange(main.devicesList.devices.Cast<TripInfoWithFileName>().Select(t => t.tripInfo.serialNumber + " " + t.tripInfo.referenceNumber));
					seen.Add(Dialogs.Field<Control>(Dialogs.Field<RecorderDataHeader>(main, "recorderDataHeader"), "labelSerialNumberValue").Text);
					main.Close();
				};
				timer.Start();
				AppDomain.CurrentDomain.ExecuteAssemblyByName("NewCustomerApplication", args);
				return seen.ToArray();
			}
		}

		/// <summary>A copy of the saved trip under another reference, protected with the password as Send saves it; its full path.</summary>
		static string SaveLocked(string plain, string reference, string password)
		{
			var trip = new CommonActions().OpenDataFromFile(plain);
			trip.referenceNumber = reference;
			string locked = Path.Combine(ApplicationFiles.GetDataFolder(), CustomerClasses.PELVAVIOFile.PELVAVIOFile.GetFileName(trip, "cdo"));
			NewCustomerApplication.PELVAVIOFiles.DataFiles.SaveTripInfoToFile(Path.GetFileName(locked), trip, password);
			return locked;
		}

		[Test]
		public void StartImportsOnFirstRunRestoresTheUnitAndOpensTheTripFile()
		{
			// A protected file: its password is asked once the main window is shown (whose update check needs its handle).
			string trip = SaveLocked(SaveTrip("S0"), "S1", "pw");
			string bin = Path.Combine(Root, "003_NewCustomerApplication", "bin", "Debug", "net48");
			string profile = Path.Combine(Work, "profile"), app = Path.Combine(profile, "ZalviTia", "ZalviTia Software");
			string settings = Path.Combine(app, "settings", "settings.lst");
			Directory.CreateDirectory(Path.GetDirectoryName(settings));
			new ZipCompressor().Compress("TemperatureState=C\r\n", settings);
			string shipped = Path.Combine(bin, "commodity", "commodity.lst"), moved = Path.Combine(app, "Commodity", "commodity.lst");
			Assert.That(File.Exists(shipped), "the build puts the commodity list next to the program");
			string home = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", profile);
			AppDomain domain = null;
			string[] seen;
			try
			{
				// The first start, as its own process (the import reads the program's start-up folder): stopped once
				// it has written the first-run marker.
				using (var first = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(bin, "NewCustomerApplication.exe") + "\"") { UseShellExecute = false }))
				{
					// The settings file is read while the program may be writing it.
					Func<bool> marked = () => { try { return new ZipCompressor().Decompress(settings).Contains("isFirstTime=Y"); } catch (Exception) { return false; } };
					for (int i = 0; i < 300 && !marked(); i++)
						Thread.Sleep(100);
					first.Kill();
				}
				Assert.That(File.Exists(moved) && !File.Exists(shipped), "the first start moves the commodity list into the profile");
				Assert.That(Directory.Exists(Path.Combine(app, "Data")), "data folder");
				domain = AppDomain.CreateDomain("start", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = Path.Combine(bin, "NewCustomerApplication.exe.config") });
				var probe = (Probe)domain.CreateInstanceFromAndUnwrap(typeof(Probe).Assembly.Location, typeof(Probe).FullName);
				seen = probe.Run(new[] { trip }, "pw");
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
				if (domain != null) AppDomain.Unload(domain);
				if (File.Exists(moved) && !File.Exists(shipped)) File.Move(moved, shipped);
			}
			Assert.That(seen, Is.EqualTo(new[] { "prompt over the main window", "Celsius", "topButtons", "recorderDataHeader", "chartUC", "pieChartUC", "4021365 S1", "4021365" }));
		}

		/// <summary>The machine's settings key may hold AllUsers as a number (0: the user's own settings); read afresh.</summary>
		[Test]
		public void MachineKeyWithAllUsersAsANumberIsRead()
		{
			typeof(NewCustomerApplication.Tools.Settings.SettingsBase).GetField("_initialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
			using (Microsoft.Win32.RegistryKey machine = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\ZalviTia"))
				machine.SetValue("AllUsers", 0);
			try
			{
				Assert.That(NewCustomerApplication.Tools.Settings.SettingsBase.AllUsers, Is.False);
			}
			finally
			{
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"Software\ZalviTia", false);
			}
		}

		[Test]
		public void OpenFileAsksThePasswordOfAProtectedFile()
		{
			string plain = SaveTrip("K1");
			string locked = SaveLocked(plain, "K2", "pw");
			using (var main = new MainForm())
			{
				main.Show();
				foreach (string password in new[] { "wrong", "pw" })
					using (var d = new Dialogs(form =>
					{
						if (!(form is FileOpenPassword)) return;
						Dialogs.Field<TextBox>(form, "txtPassword").Text = password;
						Dialogs.Field<Button>(form, "btnOK").PerformClick();
					}))
					{
						main.OpenFile(locked);
						Assert.That(d.Messages, Is.EqualTo(password == "pw" ? new string[0] : new[] { "Cannot load data." }));
					}
				main.OpenFile(plain);
				Assert.That(main.devicesList.devices.Cast<TripInfoWithFileName>().Select(t => t.tripInfo.referenceNumber + " " + t.path),
					Is.EqualTo(new[] { "K2 " + locked, "K1 " + plain }));
				main.devicesList.devices.Clear();
			}
		}
	}
}
