/*
 * Temperature unit choice; Celsius is 0 and so is the default value.
 */
namespace CustomerClasses.Domain.Temperatures
{
	public enum TemperatureState
	{
		Celsius,
		Fahrenheit
	}
}
