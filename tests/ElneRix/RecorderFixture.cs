using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using NUnit.Framework;
using ElneRix;
using ElneRix.CustomComponents;
using ElneRix.Packets;

namespace Tests
{
	/// <summary>
	/// Base of the tests that talk to the stand-in recorder (stubs/recorder). Each test runs in a fresh work dir,
	/// made the current directory so the executors' port "com1" is the stand-in's link there; Start runs the
	/// stand-in on a data file with its state dumped to state.json. After each test the executors' sessions and
	/// checksum XOR are reset and the stand-in is stopped.
	/// </summary>
	public abstract class RecorderFixture
	{
		protected static readonly string Root = Path.GetFullPath(Path.Combine(
			Path.GetDirectoryName(typeof(RecorderFixture).Assembly.Location), "..", "..", "..", ".."));
		protected string Work;
		protected readonly List<string> Status = new List<string>();
		string _dir;

		[SetUp]
		public void MakeWorkDir()
		{
			Work = Path.Combine(Path.GetTempPath(), "recorder-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Work);
			_dir = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Work;
			Status.Clear();
		}

		[TearDown]
		public void StopStandIn()
		{
			Executor.EndAllDownloadSessions();
			QCSerial.chsumXORnumber = 0;
			Packet.chsumXORnumber = 0;
			Script("stop.sh", Work);
			Environment.CurrentDirectory = _dir;
			Directory.Delete(Work, true);
		}

		/// <summary>Links: more names of the port in the work dir besides "com1" (the application opens "Com" + ComPort).</summary>
		protected void Start(string dataFile, params string[] links)
		{
			Assert.That(Script("start.sh", new[] { DataFile(dataFile), Work, "com1" }.Concat(links).ToArray()), Is.Zero, "stand-in did not start");
			for (int i = 0; i < 50 && !File.Exists(Path.Combine(Work, "state.json")); i++) System.Threading.Thread.Sleep(100);
		}

		int Script(string name, params string[] args)
		{
			var psi = new ProcessStartInfo("sh", Path.Combine(Root, "stubs", "recorder", name) + " " + string.Join(" ", args))
				{ UseShellExecute = false, RedirectStandardOutput = true };
			psi.EnvironmentVariables["RECORDER_STATE"] = Path.Combine(Work, "state.json");
			using (var p = Process.Start(psi))
			{
				p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return p.ExitCode;
			}
		}

		protected static string DataFile(string name) { return Path.Combine(Root, "stubs", "recorder", name); }

		/// <summary>A data file of stubs/recorder as changed by the test, written to the work dir; returns its path.</summary>
		protected string Changed(string dataFile, Action<Dictionary<string, object>> change)
		{
			var json = Json(DataFile(dataFile));
			change(json);
			string path = Path.Combine(Work, "changed-" + dataFile);
			File.WriteAllText(path, new JavaScriptSerializer().Serialize(json));
			return path;
		}

		protected static Dictionary<string, object> Json(string file)
		{
			return (Dictionary<string, object>)new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.DeserializeObject(File.ReadAllText(file));
		}

		/// <summary>The recorders of a data file, or of the stand-in's state when no file is named.</summary>
		protected Dictionary<string, object>[] Recorders(string dataFile = null)
		{
			var json = Json(dataFile == null ? Path.Combine(Work, "state.json") : DataFile(dataFile));
			return ((object[])json["recorders"]).Cast<Dictionary<string, object>>().ToArray();
		}

		protected static DateTime Utc(object text)
		{
			return DateTime.SpecifyKind(DateTime.Parse((string)text), DateTimeKind.Utc).ToLocalTime();
		}

		protected static decimal[] Numbers(object list) { return ((object[])list).Select(Convert.ToDecimal).ToArray(); }
	}
}
