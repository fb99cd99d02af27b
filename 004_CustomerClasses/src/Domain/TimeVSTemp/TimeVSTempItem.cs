/*
 * Pairs an integer temperature with a count; both fields stay publicly writable.
 */
namespace CustomerClasses.Domain.TimeVSTemp
{
	public class TimeVSTempItem
	{
		public int intTemperature;
		public int count;

		public TimeVSTempItem(int temperature, int count)
		{
			this.intTemperature = temperature;
			this.count = count;
		}
	}
}
