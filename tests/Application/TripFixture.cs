using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Ranges;
using ElneRix;
using ElneRix.Operations;
using NewCustomerApplication;
using NewCustomerApplication.Tools;

namespace Tests
{
	/// <summary>
	/// Base of the application tests that need saved trips: the stand-in recorder's trip, downloaded once per run
	/// and saved by the program (CommonActions.SaveAndUpdateList) under the reference numbers the tests ask for.
	/// </summary>
	public abstract class TripFixture : RecorderFixture
	{
		static TripInfo _trip;

		/// <summary>Saves the trip as reference <paramref name="reference"/>, started <paramref name="days"/> later; its full path.</summary>
		protected string SaveTrip(string reference, int days = 0)
		{
			if (_trip == null)
			{
				Start("recorder.json");
				var info = new GetInfoOperation(Status.Add);
				Assert.That(Executor.GetExecutorInstance("com1", Status.Add).Execute(info), Is.True, "download");
				_trip = new OperationToDomainConverter(info).GetObject();
			}
			DateTimeRange dates = _trip.dateRange;
			_trip.referenceNumber = reference;
			_trip.dateRange = new DateTimeRange(dates.startDate.AddDays(days), dates.endDate.AddDays(days));
			string name = new CommonActions().SaveAndUpdateList(_trip);
			_trip.dateRange = dates;
			return Path.Combine(ApplicationFiles.GetDataFolder(), name);
		}

		protected static void Pump()
		{
			for (int i = 0; i < 10; i++) Application.DoEvents();
		}

		protected static void Menu(MainForm main, string text)
		{
			Dialogs.Field<MenuStrip>(main, "menuStrip").Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>())
				.Single(i => i.Text == text).PerformClick();
			Pump();
		}

		protected static string Run(string tool, string args)
		{
			var psi = new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true };
			using (var p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		/// <summary>The text of each page of a PDF (pdftotext).</summary>
		protected static string[] PdfPages(string file)
		{
			file = file.Replace('\\', '/');
			Assert.That(File.Exists(file), file);
			string[] pages = Run("pdftotext", "-layout \"" + file + "\" -").Split('\f');
			return pages.Take(pages.Length - 1).ToArray();
		}

		/// <summary>Runs the job; the file it hands to the desktop opener stand-in (stubs/bin/xdg-open, which runs on its own).</summary>
		protected static string Opened(Action job)
		{
			string log = Path.Combine(Environment.GetEnvironmentVariable("HANDED_DIR") ?? Path.Combine(Path.GetTempPath(), "handed"), "opened.log");
			int before = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
			job();
			for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllLines(log).Length > before); i++)
				Thread.Sleep(100);
			Assert.That(File.Exists(log) && File.ReadAllLines(log).Length > before, "nothing handed to the opener");
			return File.ReadAllLines(log)[before];
		}
	}
}
