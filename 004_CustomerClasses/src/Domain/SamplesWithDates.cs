/*
 * Pairs a trip's temperature samples with timestamps, treating them as taken at a fixed interval
 * from the start of the trip's date range. Sample k gets startDate plus k intervals, so with a
 * 10:00 start and a 15 minute interval the third sample is dated 10:30.
 */
using System;
using System.Collections;
using CustomerClasses.Domain.Temperatures;

namespace CustomerClasses.Domain
{
    public class SamplesWithDates
    {
        private TripInfo _tripInfo = null;

        public SamplesWithDates(TripInfo tripInfo)
        {
            _tripInfo = tripInfo;
        }

        public ArrayList GetSamples()
        {
            return GetSamples(_tripInfo.samples, _tripInfo.dateRange.startDate, _tripInfo.interval);
        }

        public ArrayList GetSamples(ArrayList samples, DateTime startDate, TimeSpan interval)
        {
            var tempSamples = new ArrayList();
            DateTime tempDate = startDate;

            foreach (Temperature sample in samples)
            {
                tempSamples.Add(new SampleWithDate(sample, tempDate));
                tempDate = tempDate + interval;
            }

            return tempSamples;
        }
    }
}
