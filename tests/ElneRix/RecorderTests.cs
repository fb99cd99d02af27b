/*
 * Runs the ElneRix protocol library and the DebugApp program end to end against a recorder that
 * the fixture's Start brings up from a JSON data file. Results are checked against that data file,
 * read through Recorders, or against the state.json the recorder writes into the work folder.
 * Changed derives an edited data file, and its "silent" list holds requests the recorder leaves
 * unanswered, which lets tests force failures. Executors are fetched by port name with Status.Add
 * as the message sink, so status text gathers in Status. Static state such as the checksum XOR and
 * the temperature scale is shared by every test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NUnit.Framework;
using CustomerClasses;
using CustomerClasses.Domain.Temperatures;
using ElneRix;
using ElneRix.Operations;
using ElneRix.Operations.HH;
using ElneRix.CustomComponents;
using ElneRix.Packets;
using Language = ElneRix.Tools.Language.Language;

namespace Tests
{
	/// <summary>The protocol library and DebugApp, end to end against the stand-in recorder.</summary>
	[TestFixture]
	public class RecorderTests : RecorderFixture
	{
		/// <summary>
		/// Each access asks the factory again for the "com1" executor, so the result can change
		/// after download sessions end.
		/// </summary>
		Executor Com1 { get { return Executor.GetExecutorInstance("com1", Status.Add); } }
		Executor Express { get { return ExpressExecutor.GetExecutorInstance("com1", Status.Add); } }

		/// <summary>A read reply as DebugApp prints it: op 8, address, 32 bytes, their sum, checksum (XOR 0).</summary>
		static string ReadReply(byte[] block)
		{
			// Length 0x28 is 40 bytes: a 6-byte header, 32 data bytes, a 1-byte data sum and the
			// checksum. The sums are cast to byte, so only their low 8 bits are kept.
			var frame = new byte[] { 0xFE, 0x08, 0x00, 0x28, 0x00, 0x80 }.Concat(block).Concat(new[] { (byte)block.Sum(b => b) }).ToList();
			frame.Add((byte)frame.Sum(b => b));
			return "R:" + BitConverter.ToString(frame.ToArray());
		}

		byte[] Memory(int address, int count)
		{
			var hex = (string)Recorders()[0]["memory"];
			// The memory is stored as hex, two characters per byte, so the byte at address a
			// starts at character 2a.
			return Enumerable.Range(address, count).Select(a => Convert.ToByte(hex.Substring(2 * a, 2), 16)).ToArray();
		}

		[Test]
		public void DebugAppReadsClearsWritesOpensAndExits()
		{
			Start("recorder.json");
			var block = Memory(0x80, 32);
			// Before "open" the program's executor talks on "com1" with XOR 0, so the raw hello is the XOR-0 frame.
			var psi = new ProcessStartInfo("mono", Path.Combine(Root, "001_DebugApp", "bin", "Debug", "net48", "DebugApp.exe"))
				{ WorkingDirectory = Work, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (var app = Process.Start(psi))
			{
				// Output is read asynchronously before input is written, so a full output pipe
				// cannot block the program while the test waits.
				var output = app.StandardOutput.ReadToEndAsync();
				// Commands in order: read 0x80, clear 0x80, read it again, send a raw hello, open
				// the port, exit.
				app.StandardInput.Write("r80\nc80\nr80\n00-FE-01-00-05-04\nopen\nexit\n");
				app.StandardInput.Close();
				// The wait is bounded at 60 seconds, so a program that hangs fails the test
				// instead of stalling the run.
				if (!app.WaitForExit(60000)) app.Kill();
				Assert.That(app.HasExited && app.ExitCode == 0, "the program ends on exit");
				// The two lines of start-up output are skipped. The clear frame
				// FE+0B+00+08+00+80+00 sums to 0x191, which gives the checksum 91, and the read
				// after the clear returns 32 zero bytes.
				Assert.That(output.Result.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Skip(2), Is.EqualTo(new[] {
					"W:FE-07-00-07-00-80-8C", ReadReply(block),
					"W:FE-0B-00-08-00-80-00-91", "ok",
					"W:FE-07-00-07-00-80-8C", ReadReply(new byte[32]),
					"Response: FE-02-00-05-05",
					"Opened port: /dev/ttyACM9" }));
			}
		}

		[TestCase("recorder.json", 0x00)]
		[TestCase("recorder_a5.json", 0xA5)]
		public void ConnectsWithTheDevicesChecksumXor(string dataFile, int xor)
		{
			Start(dataFile);
			// The probe must succeed before any other call, because the XOR it finds is used by
			// every frame after it.
			Assert.That(Com1.TrySetCheckSumXORNumber(), Is.True);
			var type = new GetDeviceTypeOperation();
			Assert.That(Com1.Execute(type) && type.deviceType == DeviceType.ElneRix, Is.True);
			// The probe sets the same value in both QCSerial and Packet.
			Assert.That(new[] { QCSerial.chsumXORnumber, Packet.chsumXORnumber }, Is.EqualTo(new[] { xor, xor }));
			Executor.EndAllDownloadSessions();
			Assert.That(Com1.FindDeviceConnectedPort(), Is.EqualTo("/dev/ttyACM9"));
			// Ending the sessions and searching ports keeps the XOR that was found.
			Assert.That(Packet.chsumXORnumber, Is.EqualTo(xor));
		}

		[Test]
		public void DownloadedTripEqualsTheDataFile()
		{
			Start("recorder.json");
			var file = Recorders("recorder.json")[0];
			var info = new GetInfoOperation(Status.Add);
			Assert.That(Com1.Execute(info), Is.True);
			// The trip is built from the finished operation, and each field is checked against the
			// data file.
			var trip = new OperationToDomainConverter(info).GetObject();
			Assert.That(trip.serialNumber, Is.EqualTo(file["serial"]));
			Assert.That(new[] { trip.dateRange.startDate, trip.dateRange.endDate }, Is.EqualTo(new[] { Utc(file["start"]), Utc(file["end"]) }));
			Assert.That(trip.interval, Is.EqualTo(TimeSpan.FromMinutes((int)file["trip_minutes"])));
			Assert.That(trip.samples.Cast<Temperature>().Select(t => t.Fahrenheit), Is.EqualTo(Numbers(file["samples"])));
			// The trip carries 32 counted samples, and the special count equals the file's
			// "after_stop" value.
			Assert.That(new[] { trip.countOfSamples, trip.countOfSpecialSamples }, Is.EqualTo(new[] { 32, (int)file["after_stop"] }));
			Assert.That(new[] { trip.dlCommentStr1, trip.dlCommentStr2 }, Is.EqualTo(file["dl_strings"]));
			Assert.That(trip.alarm && trip.alarmDateTime == Utc(file["alarm_time"]), Is.True);
			// The operation's own trip is built once the samples and comments are read too.
			Assert.That(info.tripInfo.samples.Cast<Temperature>().Select(t => t.Fahrenheit), Is.EqualTo(Numbers(file["samples"])));
			Assert.That(new[] { info.tripInfo.dlCommentStr1, info.tripInfo.dlCommentStr2 }, Is.EqualTo(file["dl_strings"]));
		}

		[Test]
		public void ProgrammedRecorderReadsBackTheNewValues()
		{
			Start("recorder.json");
			// As 003 sets up a data logger: one batch after the checksum probe, then the readers.
			Assert.That(Com1.TrySetCheckSumXORNumber(), Is.True);
			var setData = new DefaultSetDataOperation();
			// The read-backs below show which arguments land where: type 7, trip minutes 20,
			// serial, low and high 1 as 30 and 40, low and high 3 as 32 and 42, hard byte 0x47 and
			// tign 45.
			setData.SetData(7, 0, 20, "5123456", 30, 40, 31, 41, 32, 42, 0x47, 45);
			// Every coefficient is a binary fraction, so the float to decimal comparison below is
			// exact.
			float[] coefficients = { 0.25f, 0.5f, -0.25f, 1, 1.5f, -1, 0, 0.75f, 2, 0.125f, 0, 0, 0.5f, 0.5f, 0.5f, 0.5f };
			var calibrate = new SetCalibrateDataOperation(coefficients[0], coefficients[1], coefficients[2], coefficients[3],
				coefficients[4], coefficients[5], coefficients[6], coefficients[7], coefficients[8], coefficients[9],
				coefficients[10], coefficients[11], coefficients[12], coefficients[13], coefficients[14], coefficients[15]);
			// The whole batch is sent in one Execute call, and it must succeed as a whole.
			Assert.That(Com1.Execute(new ArrayList { calibrate, setData, new SetNewAlarmParametersOperation(0x01, 0x2C, 0x18, 0),
				new SetDLNameOperation("Load 9 Reno", 0), new SetDLNameOperation("Dock B", 1) }), Is.True);

			var hard = new GetHardStateOperation();
			var alarm = new GetNewAlarmParametersOperation();
			var first = new GetDataLoggerStringOperation(0);
			var second = new GetDataLoggerStringOperation(1);
			Assert.That(Com1.Execute(new ArrayList { hard, alarm, first, second }), Is.True);
			Assert.That(new[] { hard.lowTemp1, hard.highTemp1, hard.lowTemp3, hard.highTemp3, hard.hardByte }, Is.EqualTo(new[] { 30, 40, 32, 42, 0x47 }));
			Assert.That(new[] { alarm.hval, alarm.lval, alarm.hconf, alarm.lconf }, Is.EqualTo(new[] { 0x01, 0x2C, 0x18, 0 }));
			Assert.That(new[] { first.commentstr, second.commentstr }, Is.EqualTo(new[] { "Load 9 Reno", "Dock B" }));

			var state = Json(Path.Combine(Work, "state.json"));
			var recorder = Recorders()[0];
			Assert.That(new[] { recorder["serial"], recorder["type"], recorder["trip_minutes"], recorder["tign"], recorder["samples_count"] },
				Is.EqualTo(new object[] { "5123456", 7, 20, 45, 0 }));
			// The trip start is stamped with the current UTC time, so it only has to fall within a
			// minute of now.
			Assert.That(DateTime.Parse((string)recorder["start"]), Is.EqualTo(DateTime.UtcNow).Within(TimeSpan.FromMinutes(1)));
			var calibration = (Dictionary<string, object>)state["calibration"];
			Assert.That(Numbers(calibration["coefficients"]), Is.EqualTo(coefficients.Select(c => (decimal)c)));
			Assert.That(calibration["sum_ok"], Is.True);
		}

		[TestCase("handheld.json", DeviceType.HandHeld)]
		[TestCase("express.json", DeviceType.Express)]
		public void HandheldRecordsAreListedAndDownloaded(string dataFile, DeviceType kind)
		{
			Start(dataFile);
			var file = Recorders(dataFile);
			// As 003 detects the device, then lists and downloads its records, each on a fresh express executor.
			Com1.TrySetCheckSumXORNumber();
			var type = new GetDeviceTypeOperation();
			Assert.That(Com1.Execute(type), Is.True);
			Assert.That(new object[] { type.deviceType, type.RecordersCount }, Is.EqualTo(new object[] { kind, file.Length }));
			// Listing and download each run on a new express executor, so the session opened for
			// detection is ended first.
			Executor.EndAllDownloadSessions();
			var list = new GetRecordersInfo(kind, type.RecordersCount, (ElneRix.IProgressable.IProgressable)null);
			Assert.That(ExpressExecutor.GetExecutorInstance("com1", Status.Add).Execute(list), Is.True);
			Executor.EndAllDownloadSessions();
			// Every record is asked for by index, from 0 to n-1, using the info packets the
			// listing collected.
			var data = new GetRecordersData(kind, new ArrayList(Enumerable.Range(0, file.Length).ToArray()), list.InfoPackets, null, false);
			// Downloaded with Celsius shown: a trip record's row averages are still handed on in Fahrenheit.
			Temperature.ChangeState(TemperatureState.Celsius);
			// The finally block puts the scale back to Fahrenheit, because Temperature's state is
			// shared with every later test.
			try { Assert.That(ExpressExecutor.GetExecutorInstance("com1", Status.Add).Execute(data), Is.True); }
			finally { Temperature.ChangeState(TemperatureState.Fahrenheit); }

			var infos = list.InfoPackets.Cast<IRInfoPacket>().ToArray();
			// A record with a "trip" block keeps its serial inside that block, and the other
			// records keep it at the top level.
			Assert.That(infos.Select(p => p.SerialNumber), Is.EqualTo(file.Select(r => r.ContainsKey("trip") ? ((Dictionary<string, object>)r["trip"])["serial"].ToString() : r["serial"])));
			if (kind == DeviceType.Express)
				Assert.That(((RInfoPacketExtended)infos[0]).PO, Is.EqualTo(((Dictionary<string, object>)file[0]["strings"])["po"]));
			var records = data.recordersDataOperations.Cast<ITripIntermidiateInfoContainer>().ToArray();
			var trips = records.Select(r => new OperationToDomainConverter(r).GetObject()).ToArray();
			Assert.That(trips.Select(t => t.serialNumber), Is.EqualTo(infos.Select(p => p.SerialNumber)));
			// The loop stops at the first record with a "trip" block, so it checks only the plain
			// records that come before it.
			for (int i = 0; i < file.Length && !file[i].ContainsKey("trip"); i++)
			{
				var ranges = (Dictionary<string, object>)file[i]["ranges"];
				var info = records[i].tripIntermidiateInfo;
				Assert.That(trips[i].samples.Cast<Temperature>().Select(t => t.Fahrenheit), Is.EqualTo(Numbers(file[i]["samples"])));
				Assert.That(new object[] { trips[i].countOfSpecialSamples, info.highTemp1, info.lowTemp1 },
					Is.EqualTo(new object[] { file[i]["after_stop"], ranges["high1"], ranges["low1"] }));
			}
			// For a trip record, each sample is the Fahrenheit average of one row of the file.
			foreach (int i in Enumerable.Range(0, file.Length).Where(i => file[i].ContainsKey("trip")))
				Assert.That(trips[i].samples.Cast<Temperature>().Select(t => t.Fahrenheit),
					Is.EqualTo(((object[])((Dictionary<string, object>)file[i]["trip"])["samples"]).Select(row => Numbers(row).Average())));
		}

		[Test]
		public void EEPromDumpIsTheWholeMemory()
		{
			Start("recorder.json");
			var dump = new GetEEPromOperation();
			Assert.That(Com1.Execute(dump), Is.True);
			// The dump must match all 8192 bytes of memory, starting at address 0.
			Assert.That(dump.resultBytes.Cast<byte>(), Is.EqualTo(Memory(0, 8192)));
		}

		[Test]
		public void PrinterTakesTimeZoneRangesAndInfo()
		{
			Start("printer.json");
			// 256 - 20 is 236 as a byte, and it is stored as -20, so the zone byte is read as
			// signed.
			Assert.That(Com1.Execute(new ArrayList { new SetPrinterTimeZone(256 - 20), new SetPrinterRangeOperation(33, 41, 28, 50),
				new SetPrinterInfoOperation("Cold Chain Co", "Dock 4") }), Is.True);
			var printer = (Dictionary<string, object>)Json(Path.Combine(Work, "state.json"))["printer"];
			var zone = (Dictionary<string, object>)printer["timezone"];
			Assert.That(zone["zone"], Is.EqualTo(-20));
			Assert.That(DateTime.Parse((string)zone["date"]), Is.EqualTo(DateTime.Now).Within(TimeSpan.FromMinutes(1)));
			// The four range values are stored in the same order they were passed.
			Assert.That(((Dictionary<string, object>)printer["ranges"]).Values, Is.EqualTo(new[] { 33, 41, 28, 50 }));
			Assert.That(new[] { printer["company"], printer["location"] }, Is.EqualTo(new[] { "Cold Chain Co", "Dock 4" }));
		}

		[Test]
		public void ReadersReportTemperatureAndTypes()
		{
			Start("recorder.json");
			var temperature = new GetCurrentTemperatureOperation();
			var device = new GetDeviceTypeOperation();
			var recorder = new GetTypeOfRecorderOperation();
			var record = new GetRecorderTypeOperation();
			Assert.That(Com1.Execute(new ArrayList { temperature, device, recorder, record }), Is.True);
			Assert.That(temperature.currentTemp, Is.EqualTo(3.5f));
			Assert.That(new object[] { device.deviceType, recorder.recorderType, recorder.processorType, recorder.FirmwareDate, record.type },
				Is.EqualTo(new object[] { DeviceType.ElneRix, 6, 112, new DateTime(2012, 3, 15), ElneRix.RecorderType.RecorderType.SelectDigital }));
		}

		[Test]
		public void WithoutADeviceExecuteFailsAndSaysItCannotConnect()
		{
			// Start is not called here, so no device answers and Execute fails.
			Assert.That(Com1.Execute(new GetCurrentTemperatureOperation()), Is.False);
			Assert.That(Status, Has.Member(Language.CANT_CONNECT_TO_THE_DEVICE));
			Assert.That(Com1.SetData(7, 0, 20, "5123456", 30, 40, 31, 41, 32, 42, 0x47, 45), Is.False);
			// SetData fails as well, and no success message is reported.
			Assert.That(Status, Has.No.Member(Language.THE_DEVICE_WAS_SUCCESSFULLY_INITIATED));
		}

		/// <summary>
		/// A read the recorder leaves unanswered (of 0xA0) makes the hard-state operation throw: the batch it ends
		/// fails, and an executor outside a download session, which then closes its port, connects again on its next call.
		/// </summary>
		[Test]
		public void AnOperationThatThrowsFailsItsCallAndTheNextCallConnectsAgain()
		{
			Start(Changed("recorder.json", json => json["silent"] = new[] { "0700a0", "0700a0" }));
			var temperature = new GetCurrentTemperatureOperation();
			// The batch fails as a whole, even though the temperature read comes before the
			// failing operation.
			Assert.That(Com1.Execute(new ArrayList { temperature, new GetHardStateOperation() }), Is.False);
			// Another executor ending its session ends the shared download session.
			var held = Com1;
			FastExecutor.GetExecutorInstance("com1", null);
			FastExecutor.EndDownloadSession();
			// The second unanswered read makes this call fail as well.
			Assert.That(held.Execute(new GetHardStateOperation()), Is.False);
			temperature = new GetCurrentTemperatureOperation();
			// After the failure the executor connects again, and a read on it succeeds.
			Assert.That(held.Execute(temperature) && temperature.currentTemp == 3.5f, Is.True);
		}

		/// <summary>
		/// The last handheld record fails its first read (its selection is left unanswered): the listing and, on the
		/// device started again, the download report failure, and the next call reads that record.
		/// </summary>
		[Test]
		public void AHandheldRecordThatFailsOnceIsReadOnTheNextCall()
		{
			string dataFile = Changed("handheld.json", json => json["silent"] = new[] { "0c03" });
			Start(dataFile);
			var list = new GetRecordersInfo(DeviceType.HandHeld, 3, (ElneRix.IProgressable.IProgressable)null);
			Assert.That(new[] { Express.Execute(list), Express.Execute(list) }, Is.EqualTo(new[] { false, true }));
			Executor.EndAllDownloadSessions();
			// The device is started again before the download, so the download meets its own
			// unanswered request.
			Start(dataFile);
			var data = new GetRecordersData(DeviceType.HandHeld, new ArrayList { 0, 1, 2 }, list.InfoPackets, null, false);
			Assert.That(new[] { Express.Execute(data), Express.Execute(data) }, Is.EqualTo(new[] { false, true }));
			// Retries add no duplicates: there are three info packets and three data operations.
			Assert.That(new[] { list.InfoPackets.Count, data.recordersDataOperations.Count }, Is.EqualTo(new[] { 3, 3 }));
		}

		/// <summary>
		/// LCM records take the first record's serial with their own last four digits, whatever those digits are; a
		/// record whose metadata read failed is read on the next call, which asks for no record the device lacks.
		/// </summary>
		[Test]
		public void LcmRecordsTakeTheFirstSerialWithTheirOwnEnding()
		{
			Start(Changed("lcm.json", json => {
				((Dictionary<string, object>)((object[])json["recorders"])[0])["serial"] = "5678105678";
				((Dictionary<string, object>)((object[])json["lcm_records"])[0])["serial_last4"] = "0501";
				json["silent"] = new[] { "390100" };
			}));
			var list = new GetRecordersInfo(DeviceType.LcmRecorders, 2, (ElneRix.IProgressable.IProgressable)null);
			Assert.That(new[] { Express.Execute(list), Express.Execute(list) }, Is.EqualTo(new[] { false, true }));
			// The second record keeps the first six digits of the first serial and takes its own
			// last four digits, "0501". The third serial comes unchanged from the data file.
			Assert.That(list.InfoPackets.Cast<IRInfoPacket>().Select(p => p.SerialNumber), Is.EqualTo(new[] { "5678105678", "5678100501", "5678105702" }));
			// The retry asks for no record the device lacks, so this message never appears.
			Assert.That(Status, Has.No.Member("Logging/not ended record is not found for Lcm recorder"));
		}

		[Test]
		public void BatteryInfoReachesTheOperationThatRan()
		{
			Start("recorder.json");
			var battery = new GetBatteryInfoOperation();
			var baseBattery = new BaseGetBatteryInfoOperation();
			Assert.That(Com1.Execute(new ArrayList { battery, baseBattery }), Is.True);
			// The data file's battery: set up 2023-11-20, type 55 (550 mAh), 104 kernel days, 12 trips, 40 transfers.
			Assert.That(new object[] { battery.SetupDate, battery.batteryCapacity, battery.KernelDays, battery.NTrip },
				Is.EqualTo(new object[] { new DateTime(2023, 11, 20), 550, 104, 12 }));
			// Battery.CreateBattery gives the capacity as a double, 550.0, and
			// BaseGetBatteryInfoOperation also reports the transfer count.
			Assert.That(new object[] { baseBattery.SetupDate, Battery.CreateBattery(baseBattery).battCapacity, baseBattery.KernelDays, baseBattery.Trans },
				Is.EqualTo(new object[] { new DateTime(2023, 11, 20), 550.0, 104, 40 }));
		}

		[Test]
		public void DataLoggerStringWhoseReadGoesUnansweredFails()
		{
			// Slot 2 of the first string: 8191 - 511 - 64 = 0x1DC0.
			Start(Changed("recorder.json", json => json["silent"] = new[] { "071dc0" }));
			Assert.That(Com1.Execute(new GetDataLoggerStringOperation(0)), Is.False);
		}

		[Test]
		public void FirmwareDayPastTheEndOfItsMonthIsNoDate()
		{
			Start(Changed("recorder.json", json => ((Dictionary<string, object>)((object[])json["recorders"])[0])["firmware_date"] = "2012-04-15"));
			// Day and year become 31: 31 April.
			Assert.That(Com1.Execute(new Fill32BytesFromAddressOperation(0xE3, 0x31)), Is.True);
			var types = new GetAllTypes();
			// The call itself succeeds, but dateexists is false, because the day does not exist in
			// that month.
			Assert.That(Com1.Execute(types) && !types.dateexists, Is.True);
		}
	}
}
