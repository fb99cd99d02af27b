/*
 * Computes trip statistics from a TripInfo: the mean, the standard deviation, the highest and
 * lowest temperature, and the time and sample counts outside a TemperaturesRange. Each method
 * reads the list from GetSamplesWithDateBeforeStop and skips samples dated before
 * dateRange.startDate plus cooldown. StandartDeviation calls Mean, and both pick the same first
 * index, so the spread is measured around the mean of the same window. The range methods track an
 * open spell, using default(DateTime) to mean that no spell is open. A spell still open at the end
 * is closed at dateRange.endDate when isEndDateAvailable is set, or else at the last counted
 * sample.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

using CustomerClasses;
using CustomerClasses.Domain.Ranges;
using CustomerClasses.Domain.Temperatures;

namespace CustomerClasses.Domain.Deviation
{
    /// <summary>
    /// Holds no state: every member is static and takes the trip as an argument, so calls can come
    /// in any order.
    /// </summary>
    public class StdDeviation
    {
        #region Calculation procedures
        /// <summary>
        /// Sums the squared distances of each counted reading from Mean and divides by the number
        /// of counted samples, that is by n and not n-1, before taking the square root. For
        /// readings 1 and 3 the mean is 2, the squares are 1 and 1, and the result is sqrt(2/2) =
        /// 1. Returns 0 when either sample list is empty.
        /// </summary>
        public static float StandartDeviation(TripInfo TI)
        {
            if (TI.samples.Count == 0) return 0;
            float Avg = Mean(TI);
            float std_dev = 0;
            float sample;
            ArrayList sampleswithdate = TI.GetSamplesWithDateBeforeStop();
            if (sampleswithdate.Count == 0)
                return 0;
            // Samples earlier than this moment are left out; with startDate 08:00 and a cooldown
            // of 30 minutes, counting starts at the first sample dated 08:30 or later.
            DateTime datetocalculatesamplefrom = TI.dateRange.startDate + TI.cooldown;
            int count = sampleswithdate.Count;
            // If no sample reaches the cutoff, icalcfrom stays 0 and the whole list is used, so
            // the counted window is never empty.
            int icalcfrom = 0;
            for (int i = 0; i < count; i++)
            {
                SampleWithDate swd=sampleswithdate[i] as SampleWithDate;
                if (swd.date >= datetocalculatesamplefrom)
                {
                    icalcfrom = i;
                    break;
                }
            }
            for (int i = icalcfrom; i < count; i++)
            {
                // Reads TI.samples at the index found in the dated list, so this relies on both
                // lists holding the same samples in the same order.
                Temperature temp = TI.samples[i] as Temperature;
                sample = Avg - temp.GetAsFloat();
                sample = sample * sample;
                std_dev += sample;
            }
            // count - icalcfrom is at least 1 because icalcfrom is always a valid index below
            // count.
            return (float)Math.Sqrt(std_dev / (count-icalcfrom));
        }

        /// <summary>
        /// Adds the counted readings, taken through GetAsFloat, and divides by how many there are;
        /// readings 2, 4 and 9 give 15 / 3 = 5. A trip with no samples also returns 0, which a
        /// caller cannot tell apart from a real mean of 0.
        /// </summary>
        public static float Mean(TripInfo TI)
        {
            if (TI.samples.Count == 0) return 0;
            float d = 0;
            
            
            ArrayList sampleswithdate = TI.GetSamplesWithDateBeforeStop();
            if (sampleswithdate.Count == 0)
                return 0;
            
            DateTime datetocalculatesamplefrom = TI.dateRange.startDate + TI.cooldown;

            int count = sampleswithdate.Count;
            int icalcfrom = 0;
            for (int i = 0; i < count; i++)
            {
                SampleWithDate swd = sampleswithdate[i] as SampleWithDate;
                if (swd.date >= datetocalculatesamplefrom)
                {
                    icalcfrom = i;
                    break;
                }
            }

            // Uses the same index window as StandartDeviation, which keeps the two results
            // consistent.
            for (int i = icalcfrom; i < count; i++)
            {
                Temperature temp = TI.samples[i] as Temperature;
                d += temp.GetAsFloat();
            }
            return d / (count-icalcfrom);
        }
        /// <summary>
        /// Finds the largest counted reading. The scan starts from the first counted sample rather
        /// than from 0, so a trip whose readings are all negative still returns its real maximum.
        /// Returns 0 only when the dated list is empty. Unlike Mean, it reads temperatures from the
        /// dated samples themselves and not from TI.samples.
        /// </summary>
        public static float HighTemperature(TripInfo TI)
        {
            ArrayList sampleswithdate = TI.GetSamplesWithDateBeforeStop();
            if (sampleswithdate.Count == 0)
                return 0;
            DateTime datetocalculatesamplefrom = TI.dateRange.startDate + TI.cooldown;

            int count = sampleswithdate.Count;
            int icalcfrom = 0;
            for (int i = 0; i < count; i++)
            {
                SampleWithDate swd = sampleswithdate[i] as SampleWithDate;
                if (swd.date >= datetocalculatesamplefrom)
                {
                    icalcfrom = i;
                    break;
                }
            }
            float d = (sampleswithdate[icalcfrom] as SampleWithDate).temperature.GetAsFloat();
            float temp;
            for (int i = icalcfrom; i < count; i++)
            {
                temp = (sampleswithdate[i] as SampleWithDate).temperature.GetAsFloat();
                if (temp > d)
                    d = temp;
            }
            return d;
        }

        /// <summary>
        /// Mirror of HighTemperature that keeps the smallest reading; readings 5, -3 and 2 give -3.
        /// </summary>
        public static float LowTemperature(TripInfo TI)
        {
            ArrayList sampleswithdate = TI.GetSamplesWithDateBeforeStop();
            if (sampleswithdate.Count == 0)
                return 0;
            DateTime datetocalculatesamplefrom = TI.dateRange.startDate + TI.cooldown;
            
            int count = sampleswithdate.Count;
            int icalcfrom = 0;
            for (int i = 0; i < count; i++)
            {
                SampleWithDate swd = sampleswithdate[i] as SampleWithDate;
                if (swd.date >= datetocalculatesamplefrom)
                {
                    icalcfrom = i;
                    break;
                }
            }
            float d = (sampleswithdate[icalcfrom] as SampleWithDate).temperature.GetAsFloat();
            float temp;
            for (int i = icalcfrom; i < count; i++)
            {
                temp = (sampleswithdate[i] as SampleWithDate).temperature.GetAsFloat();
                if (temp < d)
                    d = temp;
            }

            return d;
        }

        /// <summary>
        /// Gives the same value as Mean under a second name.
        /// </summary>
        public static float AverageTemperature(TripInfo TI)
        {
            return Mean(TI );
        }


        /// <summary>
        /// Adds up every spell above range.highTemperature, compared in Fahrenheit. A spell opens
        /// at the first sample strictly above the limit and closes at the first sample at or below
        /// it, so a reading equal to the limit counts as in range. Example: samples at 10:00 and
        /// 10:10 are above, 10:20 is in range, 10:30 and 10:40 are above, and there is no end date.
        /// The spells give 20 and 10 minutes, 30 in total.
        /// </summary>
        public static TimeSpan TotalTimeAboveRange(TripInfo recorderData, TemperaturesRange range)
        {
            TimeSpan totalTime =new TimeSpan();
            DateTime checkDate = recorderData.dateRange.startDate + recorderData.cooldown;
            // Holds the start of the open spell; the default DateTime means no spell is open.
            DateTime oldDate=new DateTime();
            SampleWithDate lastSample = null;
            int count = 0;
            foreach (SampleWithDate sample in recorderData.GetSamplesWithDateBeforeStop())
            {
                if (sample.date >= checkDate)
                {
                    if (sample.temperature.Fahrenheit> range.highTemperature.Fahrenheit)
                    {
                        if (oldDate == new DateTime())
                        {
                            oldDate = sample.date;
                        }  
                    }
                    if (sample.temperature.Fahrenheit <= range.highTemperature.Fahrenheit)
                    {
                        if (oldDate != new DateTime())
                        {
                            totalTime +=( sample.date - oldDate);
                            oldDate = new DateTime();
                        }
                    }
                    lastSample = sample;
                    count++;
                }
            }

            // lastSample is never null here, because a spell can only open on a counted sample.
            if (oldDate!= new DateTime())
            {
                totalTime += (recorderData.isEndDateAvailable?recorderData.dateRange.endDate:lastSample.date) - oldDate;
            }

            return totalTime;
        }

        /// <summary>
        /// Tracks spells the same way as TotalTimeAboveRange but keeps only the longest single
        /// spell; that method's 10:00 to 10:40 example gives 20 minutes here. Returns a zero
        /// TimeSpan when no counted sample is above the limit.
        /// </summary>
        public static TimeSpan LongestDurationAboveRange(TripInfo recorderData, TemperaturesRange range)
        {
            TimeSpan longestDuration = new TimeSpan();
            DateTime checkDate = recorderData.dateRange.startDate + recorderData.cooldown;
            DateTime spellStart = new DateTime();
            SampleWithDate lastSample = null;
            foreach (SampleWithDate sample in recorderData.GetSamplesWithDateBeforeStop())
            {
                if (sample.date >= checkDate)
                {

                    if (sample.temperature.Fahrenheit > range.highTemperature.Fahrenheit)
                    {
                        if (spellStart == new DateTime())
                        {
                            spellStart = sample.date;
                        }
                    }
                    if (sample.temperature.Fahrenheit <= range.highTemperature.Fahrenheit)
                    {
                        if (spellStart != new DateTime())
                        {
                            if(longestDuration<(sample.date-spellStart))
                            {
                                longestDuration=sample.date-spellStart;
                            }
                            spellStart = new DateTime();
                        }
                    }
                    lastSample = sample;
                }
            }

            // An open trailing spell is measured to the end date or the last counted sample and
            // replaces the longest spell only if it is longer.
            if (spellStart != new DateTime())
            {
                DateTime endDate= recorderData.isEndDateAvailable ? recorderData.dateRange.endDate : lastSample.date;
                if (longestDuration < (endDate- spellStart))
                {
                    longestDuration = endDate - spellStart;
                }
                
            }

            return longestDuration;
        }

        /// <summary>
        /// Counts the counted samples strictly above range.highTemperature in Fahrenheit; a reading
        /// equal to the limit is not counted, which matches the spell rule of the duration methods.
        /// </summary>
        public static Int32 NumberOfSamplesAboveRange(TripInfo recorderData, TemperaturesRange range)
        {
            Int32 numberOfSamples = 0;
            DateTime checkDate = recorderData.dateRange.startDate + recorderData.cooldown;
            foreach (SampleWithDate sample in recorderData.GetSamplesWithDateBeforeStop())
            {
                if (sample.date >= checkDate)
                {
                    if (sample.temperature.Fahrenheit > range.highTemperature.Fahrenheit)
                    {
                        numberOfSamples++;
                    }
                }
            }
            return numberOfSamples;
        }
#region Below range
        /// <summary>
        /// Mirror of TotalTimeAboveRange against range.lowTemperature. A spell opens on the first
        /// sample strictly below the low limit and closes on one at or above it. A spell still open
        /// at the end runs to dateRange.endDate or to the last counted sample.
        /// </summary>
        public static TimeSpan TotalTimeBelowRange(TripInfo recorderData, TemperaturesRange range)
        {
            TimeSpan totalTime = new TimeSpan();
            DateTime checkDate = recorderData.dateRange.startDate + recorderData.cooldown;
            DateTime spellStart = new DateTime();
            SampleWithDate lastSample = null;
            foreach (SampleWithDate sample in recorderData.GetSamplesWithDateBeforeStop())
            {
                if (sample.date >= checkDate)
                {
                    if (sample.temperature.Fahrenheit < range.lowTemperature.Fahrenheit)
                    {
                        if (spellStart == new DateTime())
                        {
                            spellStart = sample.date;
                        }
                    }
                    if (sample.temperature.Fahrenheit >= range.lowTemperature.Fahrenheit)
                    {
                        if (spellStart != new DateTime())
                        {
                            totalTime += (sample.date - spellStart);
                            spellStart = new DateTime();
                        }
                    }
                    lastSample = sample;
                }
            }

            if (spellStart != new DateTime())
            {
                totalTime += (recorderData.isEndDateAvailable ? recorderData.dateRange.endDate : lastSample.date) - spellStart;
            }

            return totalTime;
        }

        /// <summary>
        /// Mirror of LongestDurationAboveRange for spells strictly below range.lowTemperature.
        /// </summary>
        public static TimeSpan LongestDurationBelowRange(TripInfo recorderData, TemperaturesRange range)
        {
            TimeSpan longestDuration = new TimeSpan();
            DateTime checkDate = recorderData.dateRange.startDate + recorderData.cooldown;
            DateTime spellStart = new DateTime();
            SampleWithDate lastSample = null;
            foreach (SampleWithDate sample in recorderData.GetSamplesWithDateBeforeStop())
            {
                if (sample.date >= checkDate)
                {
                    if (sample.temperature.Fahrenheit < range.lowTemperature.Fahrenheit)
                    {
                        if (spellStart == new DateTime())
                        {
                            spellStart = sample.date;
                        }
                    }
                    if (sample.temperature.Fahrenheit >= range.lowTemperature.Fahrenheit)
                    {
                        if (spellStart != new DateTime())
                        {
                            if (longestDuration < (sample.date - spellStart))
                            {
                                longestDuration = sample.date - spellStart;
                            }
                            spellStart = new DateTime();
                        }
                    }
                    lastSample = sample;
                }
            }

            if (spellStart != new DateTime())
            {
                DateTime endDate = recorderData.isEndDateAvailable ? recorderData.dateRange.endDate : lastSample.date;
                if (longestDuration < (endDate - spellStart))
                {
                    longestDuration = endDate - spellStart;
                }

            }

            return longestDuration;
        }

        /// <summary>
        /// Counts the counted samples strictly below range.lowTemperature; a reading equal to the
        /// limit is not counted.
        /// </summary>
        public static Int32 NumberOfSamplesBelowRange(TripInfo recorderData, TemperaturesRange range)
        {
            Int32 numberOfSamples = 0;
            DateTime checkDate = recorderData.dateRange.startDate + recorderData.cooldown;
            foreach (SampleWithDate sample in recorderData.GetSamplesWithDateBeforeStop())
            {
                if (sample.date >= checkDate)
                {
                    if (sample.temperature.Fahrenheit < range.lowTemperature.Fahrenheit)
                    {
                        numberOfSamples++;
                    }
                }
            }
            return numberOfSamples;
        }
#endregion
    #endregion
    }
}
