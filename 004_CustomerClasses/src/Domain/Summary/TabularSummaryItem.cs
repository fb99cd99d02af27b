/*
 * One row of the per-day summary: date, high, low and average. The constructor overwrites every
 * field initializer, so a null argument leaves that field null rather than at 0 °F.
 */
using System;
using CustomerClasses.Domain.Temperatures;

namespace CustomerClasses.Domain.Summary
{
	public class TabularSummaryItem
	{
        public DateTime date = DateTime.Now;
        public Temperature high = new Temperature(0);
        public Temperature low = new Temperature(0);
        public Temperature average = new Temperature(0);

		public TabularSummaryItem(DateTime date, Temperature high, Temperature low, Temperature average)
		{
			this.date = date;
			this.high = high;
			this.low = low;
			this.average = average;
		}
	}
}
