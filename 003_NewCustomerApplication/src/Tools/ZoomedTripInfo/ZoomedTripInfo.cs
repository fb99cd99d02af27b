/*
 * Produces the list of samples that a table shows for a trip in a given tabular mode, and maps
 * each list position back to its sample number. GetZoomedSamples picks a source list from TripInfo
 * by mode and by the hourly flag. In ZoomedIN mode it cuts the list to the zoom window, in
 * BeforeStop mode it drops samples inside the cooldown, and when hourly it keeps one sample per
 * hour, then caches the result. GetPointNumber applies the same step and offsets, so its numbers
 * match the positions in that list.
 */
using System;
using System.Collections;
using NewCustomerApplication;
using NewCustomerApplication.Common;

namespace NewCustomerApplication.Tools.ZoomedTripInfo
{
    public class ZoomedTripInfo
    {
        /// <summary>
        /// The two-argument constructor leaves the mode at ZoomedIN.
        /// </summary>
        TabularMode tabMode = TabularMode.ZoomedIN;

        private CurZoom _zoom;
        private CustomerClasses.Domain.TripInfo _tripInfo;

        /// <summary>
        /// Filled on the first GetZoomedSamples call and returned unchanged afterwards, so later
        /// changes to the CurZoom or the TripInfo do not show up.
        /// </summary>
        private ArrayList samplesCache;

        public ZoomedTripInfo(CustomerClasses.Domain.TripInfo tripInfo, CurZoom zoom)
        {
            _zoom = zoom;
            _tripInfo = tripInfo;
        }
        public ZoomedTripInfo(CustomerClasses.Domain.TripInfo tripInfo, CurZoom zoom, TabularMode tabMode)
            : this(tripInfo, zoom)
        {
            this.tabMode = tabMode;
        }

        #region public methods
        public ArrayList GetZoomedSamples()
        {
            if (samplesCache == null)
            {
                if (tabMode == TabularMode.AfterStop)
                {
                    samplesCache = _tripInfo.GetSamplesWithDateAfterStop();
                }
                else if (tabMode == TabularMode.BeforeStop)
                {
                    samplesCache = _tripInfo.GetSamplesWithDateBeforeStop();
                }
                else
                {
                    if (!_zoom._hourly)
                    {
                        samplesCache = _tripInfo.GetSamplesWithDate();
                    }
                    else
                    {
                        // Outside AfterStop and BeforeStop, the hourly flag switches the source to
                        // the before-stop list.
                        samplesCache = _tripInfo.GetSamplesWithDateBeforeStop();
                    }
                }

                if (tabMode == TabularMode.ZoomedIN)
                {
                    int count = _zoom.GetCountOfSamples();
                    // count is capped at samples.Count. GetRange still needs the first index plus
                    // count to fit within samplesCache, and throws otherwise.
                    if (count > _tripInfo.samples.Count)
                    {
                        count = _tripInfo.samples.Count;
                    }
                    samplesCache = samplesCache.GetRange(_zoom.GetFirstPointNumber(), count);
                }

                if (tabMode == TabularMode.BeforeStop)
                {
                    // Only leading samples dated before the trip start plus the cooldown are
                    // removed; the loop stops at the first sample at or after that time.
                    var beforeTime = _tripInfo.dateRange.startDate + _tripInfo.cooldown;
                    while ((samplesCache.Count > 0) &&
                                ((samplesCache[0] as CustomerClasses.Domain.SampleWithDate).date < beforeTime))
                    {
                        samplesCache.RemoveAt(0);
                    }
                }

                // AfterStop lists are never thinned, and GetPointNumber uses step 1 in that mode
                // to match.
                if (_zoom._hourly && tabMode != TabularMode.AfterStop)
                {
                    ArrayList tmpSamples = new ArrayList();
                    // Keeps every Nth sample, at least every one. A 15-minute interval gives
                    // 60 / 15 = 4, so items 0, 4, 8 and so on are kept.
                    int interval = Math.Max(1, (int)(60 / _tripInfo.interval.TotalMinutes));
                    for (int i = 0; i < samplesCache.Count; i += interval)
                    {
                        tmpSamples.Add(samplesCache[i]);
                    }
                    samplesCache = tmpSamples;
                }
            }
            return samplesCache;
        }

        public int GetPointNumber(int itemNumber)
        {
            int interval = 1;
            if (_zoom._hourly && tabMode != TabularMode.AfterStop)
            {
                // Uses the same step as GetZoomedSamples. Intervals longer than 60 minutes give 0,
                // for example 90 minutes gives 0, and the clamp below raises it to 1.
                interval = (int)(60 / _tripInfo.interval.TotalMinutes);
            }

            if (interval < 1) interval = 1;

            if (tabMode == TabularMode.ZoomedIN)
            {
                // Result is 1-based: a zoom starting at index 9 with step 4 maps item 2 to 9 + 8 +
                // 1 = 18.
                return _zoom.GetFirstPointNumber() + itemNumber * interval + 1;
            }
            else if (tabMode == TabularMode.AfterStop)
            {
                // AfterStop numbering continues after the trip's countOfSamples: with 100 samples,
                // item 0 is point 101.
                return itemNumber * interval + 1 + _tripInfo.countOfSamples;
            }

            // In BeforeStop mode, numbering starts at 1 for the list's first item, multiplied by
            // the step.
            return itemNumber*interval+1;
        }

        #endregion
    }
}
