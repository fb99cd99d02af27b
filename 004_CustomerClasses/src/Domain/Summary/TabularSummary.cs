/*
 * Builds a per-day table of high, low and average temperature for a trip. TabularSummary picks the
 * samples, drops those inside the cool-down period and feeds the rest to SamplesSummary.
 * SamplesSummary keeps one SamplesPerDateSummary per calendar day and turns each into a
 * TabularSummaryItem.
 */
using System;
using System.Collections;
using CustomerClasses.Domain.Temperatures;

namespace CustomerClasses.Domain.Summary
{
	public class TabularSummary
	{
		private bool _showSamplesAfterStop = false;
		private TripInfo _tripInfo = null;

		public TabularSummary(TripInfo tripInfo, bool showSamplesAfterStop)
		{
			_showSamplesAfterStop = showSamplesAfterStop;
			_tripInfo = tripInfo;
		}

		public ArrayList GetSummaryAsArrayList()
		{
			ArrayList samples;
			if (!_showSamplesAfterStop)
				samples = _tripInfo.GetSamplesWithDateBeforeStop();
			else
				samples = _tripInfo.GetSamplesWithDate();

			SamplesSummary summary = new SamplesSummary();

			foreach (SampleWithDate sample in samples)
			{
                //samples taken during the cool down time aren't taken into account
                if (sample.date < _tripInfo.dateRange.startDate + _tripInfo.cooldown)
                {
                    // With an 08:00 start and a 30 minute cool-down, a sample at 08:15 is skipped
                    // and one at 08:30 is kept.
                    continue;
                }

				summary.AddSample(sample);
			}

			return summary.GetSummary();
		}
	}

	public class SamplesPerDateSummary
	{
		public DateTime date;
		public Temperature MinTemperature;
		public Temperature MaxTemperature;

		private decimal _sumTemperatures;
		private decimal countSamples = 0;	

		/// <summary>
		/// This divides by the sample count. A summary with no non-null samples throws, because the
		/// count is zero.
		/// </summary>
		public Temperature GetAvgTemperature()
		{
			return new Temperature(_sumTemperatures/countSamples);
		}

		public void AddSampleData(SampleWithDate sample)
		{
			// The first sample seeds min and max even when its temperature is null, and a null
			// slot is filled by the next sample. Comparisons use GetAsDecimal, which follows the
			// static display unit, but Celsius rises with Fahrenheit, so the order is the same
			// either way.
			if (MinTemperature == null)
			{
				MinTemperature = sample.temperature;
			}
			else if (sample.temperature != null)
			{
				if (sample.temperature.GetAsDecimal() < MinTemperature.GetAsDecimal())
				{
					MinTemperature = sample.temperature;
				}
			}

			if (MaxTemperature == null)
			{
				MaxTemperature = sample.temperature;
			}
			else if (sample.temperature != null)
			{
				if (sample.temperature.GetAsDecimal() > MaxTemperature.GetAsDecimal())
				{
					MaxTemperature = sample.temperature;
				}
			}

			if (sample.temperature != null)
			{
				// The running sum is always in Fahrenheit. Samples without a temperature add to
				// neither the sum nor the count.
				_sumTemperatures += sample.temperature.Fahrenheit;
				countSamples++;
			}
		}
	}

    public sealed class SamplesSummary
	{
		private ArrayList SummaryList = new ArrayList();

		public void AddSample(SampleWithDate sample)
		{
			bool isInPlace = false;

			foreach (SamplesPerDateSummary summary in SummaryList)
			{
				// Days are matched by their short date text in the current culture, so samples at
				// 23:50 and at 00:10 the next morning land in separate rows. Each row keeps the
				// full timestamp of its first sample.
				if (sample.date.ToShortDateString() == summary.date.ToShortDateString())
				{
					summary.AddSampleData(sample);
					isInPlace = true;
				}
			}

			if (!isInPlace)
			{
				SamplesPerDateSummary summary = new SamplesPerDateSummary();
				summary.date = sample.date;
				summary.AddSampleData(sample);

				SummaryList.Add(summary);
			}
		}

		public ArrayList GetSummary()
		{
			ArrayList result = new ArrayList();

			foreach (SamplesPerDateSummary summary in SummaryList)
			{
				// Rows come out in the order their days first appeared, which follows sample order
				// rather than sorted dates.
				result.Add(new TabularSummaryItem(summary.date, summary.MaxTemperature, summary.MinTemperature, summary.GetAvgTemperature()));
			}

			return result;
		}
	}
}
