using System;

namespace CustomerClasses.Domain.Ranges
{
	/// <summary>
	/// A default(DateTime) on either end means that side is open; the parameterless constructor
	/// starts both ends at the current time instead.
	/// </summary>
	public class DateTimeRange
	{
		public DateTime startDate = DateTime.Now;
		public DateTime endDate = DateTime.Now;

		public DateTimeRange()
		{
		}

		public DateTimeRange(DateTime startDate, DateTime endDate)
		{
			this.startDate = startDate;
			this.endDate = endDate;
		}

		/// <summary>
		/// Return string representation of range using <see cref="DateTime.ToString(string)"/> rules
		/// </summary>
		/// <param name="format">Date format string</param>
		/// <returns>String representation of range</returns>
		public string ToString(string format)
		{
			// Example with format "d": start unset, end set gives "Before" plus the end date; both
			// set gives "start to end".
			if (startDate == default(DateTime))
			{
				if (endDate != default(DateTime))
				{
					return string.Format("Before {0}", endDate.ToString(format));
				}
				else
				{
					return "All";
				}
			}
			else
			{
				if (endDate == default(DateTime))
				{
					return string.Format("After {0}", startDate.ToString(format));
				}
				else
				{
					return string.Format("{0} to {1}", startDate.ToString(format), endDate.ToString(format));
				}
			}
		}

		/// <summary>
		/// Check if range is empty
		/// </summary>
		/// <returns>True if empty, false otherwise</returns>
		public bool IsEmpty()
		{
			// Only true when both ends are default(DateTime); a new range built with the
			// parameterless constructor is not empty.
			return (startDate == default(DateTime) && endDate == default(DateTime));
		}
	}
}
