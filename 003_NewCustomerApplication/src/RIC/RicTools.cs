/*
 * Converts a DateTime's tick count into fractional hours or minutes by dividing by the tick length
 * of a chosen span.
 */
using System;

namespace NewCustomerApplication.RIC
{
	/// <summary>
	/// Summary description for RicTools.
	/// </summary>
	public class RicTools
	{
		public RicTools()
		{
		}


		 public static double GetTimeInHours(DateTime time)
		 {

			return RicTools.GetTimeInTimeSpan(time, new TimeSpan(0, 1, 0, 0));

		 }

		 public static double GetTimeInMinutes(DateTime time)
		 {

		 return RicTools.GetTimeInTimeSpan(time, new TimeSpan(0, 0, 1, 0));

		
		 }

		 public static double GetTimeInTimeSpan(DateTime time, TimeSpan span)
		 {

			 // A zero span makes this double division return infinity or NaN instead of throwing.
			 return (double)time.Ticks / (double)span.Ticks; 
		 }
	}
}
