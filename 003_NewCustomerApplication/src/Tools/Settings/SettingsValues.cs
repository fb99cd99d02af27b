/*
 * Holds the fixed strings stored for boolean, temperature-unit, date-order and hour-format
 * settings.
 */
namespace NewCustomerApplication.Tools.Settings
{
    /// <summary>
    /// Summary description for SettingsValues.
    /// </summary>
    public class SettingsValues
    {
        public const string BooleanTrue = "1";
        public const string BooleanFalse = "0";
        public const string TemperatureStateF = "F";
        public const string TemperatureStateC = "C";
        public const string DateTimeFormatDMY = "DMY";
        public const string DateTimeFormatMDY = "MDY";
        public const string HourFormatAM = "AMPM";
        public const string HourFormatMiliraty = "Military";

        /// <summary>
        /// The private constructor stops the class being instantiated from outside, so only its
        /// constants are used.
        /// </summary>
        private SettingsValues()
        {

        }
    }
}
