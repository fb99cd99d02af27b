/*
 * Builds a histogram of whole hours spent at each rounded temperature of a trip.
 * GetRoundedTimeVSTemp counts samples per rounded temperature, skipping the cool-down period.
 * GetTimeVSTemp turns each count into truncated hours, keeps only temperatures that reach one
 * hour, and adds the lowest and highest temperatures seen.
 */
using System;
using System.Collections;

namespace CustomerClasses.Domain.TimeVSTemp
{
	public class TimeVSTemp
	{
		private TripInfo _tripInfo = null;

		public TimeVSTemp(TripInfo tripInfo)
		{
			_tripInfo = tripInfo;
		}

		/// <summary>
		/// Rounds the magnitude and then restores the sign, with an exact .5 going toward zero: 2.6
		/// gives 3, 2.5 gives 2 and -2.6 gives -3.
		/// </summary>
		private int RoundNumber(float temperature)
		{
		    bool isPositive = temperature >= 0;

			float decimals = Math.Abs(temperature - ((int)temperature));
			float tempAbsValue = Math.Abs(temperature);
			int result = 0;
			if (decimals> 0.5)
				result = (int) Math.Ceiling(tempAbsValue);
			else
				result = (int)Math.Floor(tempAbsValue);

		    if (!isPositive)
		    {
                result = -result;
		    }

			return result;
		}

		private int GetRoundedHoursFromMinutes(int minutes)
		{
			return (int)(minutes / 60f);
		}

		public SortedList GetTimeVSTemp()
		{
			SortedList result = new SortedList();
			SortedList tempValue = GetRoundedTimeVSTemp();

			if (tempValue.Count == 0)
				return new SortedList();

			TimeVSTempItem low = new TimeVSTempItem(9999,0);
			TimeVSTempItem high = new TimeVSTempItem(-9999,0);

			foreach (int temp in tempValue.Keys)
			{
				int numberOfSamples = (int)tempValue[temp];
				// With a 10 minute interval, 8 samples at 5 give 80 minutes, which truncates to 1
				// hour. 3 samples at 9 give 30 minutes and 0 hours, so 9 is left out here.
				int minutes = (int)(_tripInfo.interval.TotalMinutes * numberOfSamples);

				if (temp< low.intTemperature)
					low.intTemperature = temp;

				if (temp> high.intTemperature)
					high.intTemperature = temp;

				int hours = GetRoundedHoursFromMinutes(minutes);
				if (hours > 0)
				{
					result.Add(temp, hours);
				}
			}

			if (result.Count == 0)
				return result;

			// Once any temperature reaches an hour, the extremes are kept with 1 hour even if they
			// fell short. In the example above, 9 comes back with 1 if it was the highest.
			if (!result.Contains(low.intTemperature))
				result.Add(low.intTemperature, 1);

			if (!result.Contains(high.intTemperature))
				result.Add(high.intTemperature, 1);

			return result;
		}

		private SortedList GetRoundedTimeVSTemp()
		{
			SortedList result = new SortedList();

			ArrayList samples = _tripInfo.GetSamplesWithDateBeforeStop();
			if (samples.Count< 1)
				return new SortedList();

			

			DateTime recorderStart = _tripInfo.dateRange.startDate;
			
			foreach (SampleWithDate sample in samples)
			{
				//samples taken during the cool down time aren't taken into account
                if (sample.date < recorderStart + _tripInfo.cooldown)
                {                    
                    continue;
                }

				// GetAsFloat follows the static unit in Temperature, so the keys are Celsius or
				// Fahrenheit depending on that setting at call time.
				int roundTemp = RoundNumber(sample.temperature.GetAsFloat());
				if (!result.Contains(roundTemp))
				{
					result.Add(roundTemp, 1);
				}
				else
				{
					int count = (int)result[roundTemp];
					result[roundTemp] = ++count;
				}
			}

			return result;
		}
	}
}
