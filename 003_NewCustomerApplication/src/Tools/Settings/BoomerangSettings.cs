/*
 * Exposes named, typed settings through SettingsBase under the prefix Boom. Each getter asks
 * GetProperty for one key and passes a default, and each setter hands SetProperty the value as
 * text. The object keeps no state of its own beyond what the base constructor receives.
 */
using NewCustomerApplication.Controls;

namespace NewCustomerApplication.Tools.Settings
{
    class BoomerangSettings : SettingsBase
    {

        private const string propPrefix = "Boom";

        /// <summary>
        /// The constructor is private, so objects come only from the instance property.
        /// </summary>
        private BoomerangSettings() : base(propPrefix)
        {
        }

        /// <summary>
        /// Every read creates a new object and nothing is cached here, so two reads return two
        /// different objects.
        /// </summary>
        public static BoomerangSettings instance
        {
            get
            {
                return new BoomerangSettings();
            }
        }

        public int DurationDays
        {
            get
            {
                return GetProperty<int>("DurationDays", 60); // default = 60 days
            }
            set
            {
                // Values are written as strings through ToString, for example "60"; the int getter
                // reads the same key back.
                SetProperty("DurationDays", value.ToString());
            }
        }

        public int DurationMinutes
        {
            get
            {
                return GetProperty<int>("DurationMinutes", 60); // default = 60 minutes
            }
            set
            {
                SetProperty("DurationMinutes", value.ToString());
            }
        }

        public bool BeeperEnabled
        {
            get
            {
                return GetProperty<bool>("BeeperEnabled", true); // default = enabled
            }
            set
            {
                // bool.ToString writes True or False.
                SetProperty("BeeperEnabled", value.ToString());
            }
        }

        public string CooldownPeriod
        {
            get
            {
                // The key is CooldownPeriod1, not the property name, so the getter and the setter
                // must keep using the same string.
                return GetProperty<string>("CooldownPeriod1", "1 hr"); // default = 1 hour
            }
            set
            {
                SetProperty("CooldownPeriod1", value);
            }
        }

        public string NoBeepsInterval
        {
            get
            {
                // This default is the text "60" and not a number, because the property is a
                // string.
                return GetProperty<string>("NoBeepsInterval1", "60"); // default = 1 hour
            }
            set
            {
                SetProperty("NoBeepsInterval1", value);
            }
        }

        public int RangeFrom
        {
            get
            {
                // By default the range runs from -20 to 120. Nothing here keeps RangeFrom below
                // RangeTo.
                return GetProperty<int>("RangeFrom", -20);
            }
            set
            {
                SetProperty("RangeFrom", value.ToString());
            }
        }

        public int RangeTo
        {
            get
            {
                return GetProperty<int>("RangeTo", 120);
            }
            set
            {
                SetProperty("RangeTo", value.ToString());
            }
        }

        public bool UseAdvAlarm
        {
            get
            {
                return GetProperty<bool>("UseAdvAlarm", false);
            }
            set
            {
                SetProperty("UseAdvAlarm", value.ToString());
            }
        }

        public int AdvAlarmSamplesCount
        {
            get
            {
                // When nothing is stored, the count defaults to 2.
                return GetProperty<int>("AdvAlarmSamplesCount", 2);
            }
            set
            {
                SetProperty("AdvAlarmSamplesCount", value.ToString());
            }
        }

        public bool UseTopRange
        {
            get
            {
                // UseTopRange and UseBottomRange both default to false.
                return GetProperty<bool>("UseTopRange", false);
            }
            set
            {
                SetProperty("UseTopRange", value.ToString());
            }
        }

        public bool UseBottomRange
        {
            get
            {
                return GetProperty<bool>("UseBottomRange", false);
            }
            set
            {
                SetProperty("UseBottomRange", value.ToString());
            }
        }
    }
}
