using System;
using System.Collections;
using NUnit.Framework;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Deviation;
using CustomerClasses.Domain.Ranges;
using CustomerClasses.Domain.Summary;
using CustomerClasses.Domain.Temperatures;
using CustomerClasses.Domain.TimeVSTemp;

namespace Tests
{
	[TestFixture]
	public class TripStatisticsTests
	{
		static readonly DateTime S = new DateTime(2024, 3, 1, 23, 30, 0);

		// A synchronized trip as OperationToDomainConverter builds it; end defaults to the last sample.
		static TripInfo Trip(int minutes, int cooldown, DateTime? end, params decimal[] f)
		{
			var ti = new TripInfo { interval = TimeSpan.FromMinutes(minutes), cooldown = TimeSpan.FromMinutes(cooldown), isEndDateAvailable = true };
			foreach (decimal t in f) ti.samples.Add(new Temperature(t));
			ti.dateRange = new DateTimeRange(S, end ?? S.AddMinutes(minutes * (f.Length - 1)));
			ti.Synchronize();
			return ti;
		}

		[Test]
		public void StdDeviationSkipsCooldownAndMeasuresSpellsOutsideRange()
		{
			Temperature.state = TemperatureState.Fahrenheit;
			// 60 falls in the cooldown; the spell above 45 still open at 75 min runs to the end at 80 min.
			var ti = Trip(15, 15, S.AddMinutes(80), 60, 30, 50, 50, 30, 50);
			var range = new TemperaturesRange(new Temperature(32), new Temperature(45));
			Assert.That(StdDeviation.Mean(ti), Is.EqualTo(42f));
			Assert.That(StdDeviation.StandartDeviation(ti), Is.EqualTo((float)Math.Sqrt(96)).Within(1e-4));
			Assert.That(new[] { StdDeviation.HighTemperature(ti), StdDeviation.LowTemperature(ti) }, Is.EqualTo(new[] { 50f, 30f }));
			Assert.That(StdDeviation.TotalTimeAboveRange(ti, range), Is.EqualTo(TimeSpan.FromMinutes(35)));
			Assert.That(StdDeviation.LongestDurationAboveRange(ti, range), Is.EqualTo(TimeSpan.FromMinutes(30)));
			Assert.That(StdDeviation.NumberOfSamplesAboveRange(ti, range), Is.EqualTo(3));
			Assert.That(StdDeviation.TotalTimeBelowRange(ti, range), Is.EqualTo(TimeSpan.FromMinutes(30)));
			Assert.That(StdDeviation.LongestDurationBelowRange(ti, range), Is.EqualTo(TimeSpan.FromMinutes(15)));
			Assert.That(StdDeviation.NumberOfSamplesBelowRange(ti, range), Is.EqualTo(2));
		}

		[Test]
		public void TabularSummaryGivesOneRowPerDayAndAveragesNegativeSums()
		{
			Temperature.state = TemperatureState.Fahrenheit;
			// Day 1 sums to -90 °F (D1); the sample of 100 lies after the stop at 00:30.
			var ti = Trip(15, 0, S.AddMinutes(60), -45, -45, 10, 20, 30, 100);
			foreach (bool afterStop in new[] { false, true })
			{
				ArrayList rows = new TabularSummary(ti, afterStop).GetSummaryAsArrayList();
				Assert.That(rows.Count, Is.EqualTo(2));
				var d1 = (TabularSummaryItem)rows[0];
				var d2 = (TabularSummaryItem)rows[1];
				Assert.That(new[] { d1.high.Fahrenheit, d1.low.Fahrenheit, d1.average.Fahrenheit }, Is.EqualTo(new[] { -45m, -45m, -45m }));
				Assert.That(new[] { d2.high.Fahrenheit, d2.low.Fahrenheit }, Is.EqualTo(new[] { afterStop ? 100m : 30m, 10m }));
				Assert.That(d2.average.Fahrenheit, Is.EqualTo(afterStop ? 40m : 20m));
			}
		}

		[Test]
		public void TabularSummaryPassesOverSamplesWithoutTemperature()
		{
			Temperature.state = TemperatureState.Fahrenheit;
			// The day's third sample has none, after its high and low are set.
			var ti = Trip(5, 0, null, 10, 20, 30);
			ti.samples[2] = null;
			var day = (TabularSummaryItem)new TabularSummary(ti, false).GetSummaryAsArrayList()[0];
			Assert.That(new[] { day.high.Fahrenheit, day.low.Fahrenheit, day.average.Fahrenheit }, Is.EqualTo(new[] { 20m, 10m, 15m }));
		}

		[Test]
		public void TimeVSTempCountsWholeIntervalAndListsExtremes()
		{
			Temperature.state = TemperatureState.Fahrenheit;
			// D2: a 90-minute interval is 90 minutes, not its minutes component of 30.
			var hourly = Trip(90, 0, null, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35);
			Assert.That(new TimeVSTemp(hourly).GetTimeVSTemp(), Is.EqualTo(new SortedList { { 35, 15 } }));
			// Under an hour at the low and high still lists them with 1 hour; 34.6 rounds to 35.
			var shortSpells = Trip(15, 0, null, 20, 34.6m, 34.6m, 34.6m, 34.6m, 34.6m, 34.6m, 34.6m, 34.6m, 50.4m);
			Assert.That(new TimeVSTemp(shortSpells).GetTimeVSTemp(), Is.EqualTo(new SortedList { { 20, 1 }, { 35, 2 }, { 50, 1 } }));
		}

		[Test]
		public void ExpressRecordAveragesEachRowAndTruncates()
		{
			Temperature.state = TemperatureState.Fahrenheit;
			// 3-byte samples: LE int16 in 1/16 °F, then humidity; 25, 27 | -1, 0 | 30.5 °F.
			Func<byte, byte, ExprSample> s = (lo, hi) => new ExprSample(new byte[] { lo, hi, 50 });
			var rec = new ExprTripRecord { db = new[] {
				new ExprSnsBlock { type = 1, BF = new[] { new ExprSnsDataBlockHdr { interval = 60, snsData = new[] {
					new[] { s(0x90, 0x01), s(0xB0, 0x01) }, new[] { s(0xF0, 0xFF), s(0, 0) } } } } },
				new ExprSnsBlock { type = 0, BS = new[] { new ExprSnsDataBlockShrt { interval = 30, snsData = new[] { new[] { s(0xE8, 0x01) } } } } } } };
			rec.AnalizeData();
			Assert.That(rec.AvgTemperatures, Is.EqualTo(new[] { 26f, -0.5f, 30.5f }));
			Assert.That(new[] { rec.SamplesCount, rec.AverageTemperature, rec.MinTemperature, rec.MaxTemperature, rec.GetSamplesInterval() },
				Is.EqualTo(new[] { 3, 18, 0, 30, 60 }));
		}

		[Test]
		public void ExpressRecordAveragesWholeRowValuesAndSkipsRowsWithoutSensors()
		{
			Temperature.state = TemperatureState.Fahrenheit;
			// Rows of 2.5 and 3.5 °F average 3; a block read before any sensor list has empty rows.
			Func<byte, ExprSample> s = lo => new ExprSample(new byte[] { lo, 0, 50 });
			var rec = new ExprTripRecord { db = new[] {
				new ExprSnsBlock { type = 1, BF = new[] { new ExprSnsDataBlockHdr { interval = 60, snsData = new[] { new[] { s(0x28) }, new[] { s(0x38) } } } } },
				new ExprSnsBlock { type = 2, BS = new[] { new ExprSnsDataBlockShrt { interval = 60, snsData = new[] { new ExprSample[0] } } } } } };
			rec.AnalizeData();
			Assert.That(rec.AvgTemperatures, Is.EqualTo(new[] { 2.5f, 3.5f }));
			Assert.That(new[] { rec.AverageTemperature, rec.MinTemperature, rec.MaxTemperature }, Is.EqualTo(new[] { 3, 2, 3 }));
		}

		[Test]
		public void CommodityKeepsATypeForEachOfItsLanguages()
		{
			var range = new TemperaturesRange(new Temperature(32), new Temperature(40));
			foreach (var c in new[] { new Commodity("Milk", new Temperature(34), "", "Dairy"), new Commodity("Milk", range, "", "Dairy") })
			{
				// The eleventh language (index 10) has a name slot and needs a type slot too.
				c.SetType(10, "Nabial");
				Assert.That(c.GetType(10), Is.EqualTo("Nabial"));
			}
		}
	}
}
