/*
 * Holds one zoom window over a sample series as raw point numbers plus display texts. It turns the
 * point numbers into zero-based indexes clamped at zero and counts the samples in between.
 */
namespace NewCustomerApplication.Tools.ZoomedTripInfo
{
	public class CurZoom
	{
        public int firstpointnum;
        public int lastpointnum;
        public string firstpointdt;
        public string lastpointdt;
        public string totaltime;
        public string hightemper;
        public string averagetemper;
        public string lowtemper;
        public bool _hourly;
        /// <summary>
        /// Turns a 1-based point number into a 0-based index: 5 gives 4, and 1, 0 or negative
        /// numbers give 0.
        /// </summary>
        private int GetZoomPoint(int value)
        {
            var result = value - 1;
            if (result <= 0) result = 0;
            return result;
        }

        // count of items which are zoomed in
        public int GetCountOfSamples()
        {
            // The count is inclusive: points 3 to 7 give indexes 2 to 6, so 5 samples. If
            // lastpointnum is below firstpointnum the result is zero or negative, for example
            // first 5 and last 3 give -1.
            return GetLastPointNumber() - GetFirstPointNumber() + 1;
        }

        public int GetLastPointNumber()
        {
            return GetZoomPoint(lastpointnum);
        }
        public int GetFirstPointNumber()
        {
            return GetZoomPoint(firstpointnum);
        }
	}
}
