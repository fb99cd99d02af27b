using System.Configuration;
using System.Drawing;
using CustomerClasses.Domain.Temperatures;
using NewCustomerApplication.Tools.DateTimeFormats;

namespace NewCustomerApplication.Tools.Settings
{
    /// <summary>
    /// Application settings stored through SettingsBase without a prefix. Each getter returns its
    /// default when nothing is stored. Colours are stored as ARGB numbers, booleans as "True" or
    /// "False".
    /// </summary>
    public static class Settings
    {
        private static readonly SettingsBase _settings = new SettingsBase();

        /// <summary>
        /// A missing string key reads as null (SettingsBase only falls back on an exception), so
        /// the default is applied here.
        /// </summary>
        private static string GetString(string key, string defaultValue)
        {
            return _settings.GetProperty<string>(key, defaultValue) ?? defaultValue;
        }

        private static Color GetColor(string key, Color defaultValue)
        {
            return Color.FromArgb(_settings.GetProperty<int>(key, defaultValue.ToArgb()));
        }

        /// <summary>
        /// Stored under "Data". The default is the Data folder under the application path, which
        /// is created when it is first needed.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                string dataFolder = _settings.GetProperty<string>(SettingsKeys.DataFolder, null);
                return dataFolder ?? ApplicationFiles.FolderFullPath(Folders.DefaultDataFolder);
            }
            set
            {
                _settings.SetProperty(SettingsKeys.DataFolder, value);
            }
        }

        /// <summary>
        /// The port number; the device is opened as "Com" + ComPort.
        /// </summary>
        public static int ComPort
        {
            get
            {
                return _settings.GetProperty<int>(SettingsKeys.ComPort, 1);
            }
            set
            {
                _settings.SetProperty(SettingsKeys.ComPort, value.ToString());
            }
        }

        public static string CompanyName
        {
            get
            {
                return GetString(SettingsKeys.CompanyName, "");
            }
        }

        /// <summary>
        /// Stored as "DMY" or "MDY"; anything else reads as month first.
        /// </summary>
        public static DateTimeState DateTimeFormat
        {
            get
            {
                return GetString(SettingsKeys.DateFormat, SettingsValues.DateTimeFormatMDY) == SettingsValues.DateTimeFormatDMY
                    ? DateTimeState.DayFirst : DateTimeState.MonthFirst;
            }
            set
            {
                _settings.SetProperty(SettingsKeys.DateFormat,
                    value == DateTimeState.DayFirst ? SettingsValues.DateTimeFormatDMY : SettingsValues.DateTimeFormatMDY);
            }
        }

        /// <summary>
        /// Stored as "AMPM" or "Military"; anything else reads as AM/PM.
        /// </summary>
        public static HourState TimeFormat
        {
            get
            {
                return GetString(SettingsKeys.TimeFormat, SettingsValues.HourFormatAM) == SettingsValues.HourFormatMiliraty
                    ? HourState.Military : HourState.AM_PM;
            }
            set
            {
                _settings.SetProperty(SettingsKeys.TimeFormat,
                    value == HourState.Military ? SettingsValues.HourFormatMiliraty : SettingsValues.HourFormatAM);
            }
        }

        /// <summary>
        /// Stored as "F" or "C"; the default is Fahrenheit, the unit Temperature starts with.
        /// </summary>
        public static TemperatureState TemperatureState
        {
            get
            {
                return GetString(SettingsKeys.TemperatureState, SettingsValues.TemperatureStateF) == SettingsValues.TemperatureStateC
                    ? TemperatureState.Celsius : TemperatureState.Fahrenheit;
            }
            set
            {
                _settings.SetProperty(SettingsKeys.TemperatureState,
                    value == TemperatureState.Celsius ? SettingsValues.TemperatureStateC : SettingsValues.TemperatureStateF);
            }
        }

        public static Color FirstChartColor
        {
            get { return GetColor(SettingsKeys.FirstChartColor, Color.Blue); }
        }

        public static Color SecondChartColor
        {
            get { return GetColor(SettingsKeys.SecondChartColor, Color.Magenta); }
        }

        public static Color ThirdChartColor
        {
            get { return GetColor(SettingsKeys.ThirdChartColor, Color.DarkCyan); }
        }

        /// <summary>
        /// Stored as "ForthChartColor".
        /// </summary>
        public static Color FourthChartColor
        {
            get { return GetColor(SettingsKeys.FourthChartColor, Color.Brown); }
        }

        public static Color FifthChartColor
        {
            get { return GetColor(SettingsKeys.FifthChartColor, Color.DarkViolet); }
        }

        public static Color SixthChartColor
        {
            get { return GetColor(SettingsKeys.SixthChartColor, Color.Olive); }
        }

        public static Color RecommendedRangeColor
        {
            get { return GetColor(SettingsKeys.RecommendedRangeColor, Color.Green); }
        }

        /// <summary>
        /// Stored as "TempRangeColor".
        /// </summary>
        public static Color TemperatureRangeColor
        {
            get { return GetColor(SettingsKeys.TempRangeColor, Color.Red); }
        }

        public static Color UserSelectedRangeColor
        {
            get { return GetColor(SettingsKeys.UserSelectedRangeColor, Color.Orange); }
        }

        /// <summary>
        /// Zip password of the memory dump that is mailed for analysis. Not stored.
        /// </summary>
        public static string EEPromPassword
        {
            get
            {
                return "EEPromDump";
            }
        }

        /// <summary>
        /// Wedge download is not offered by this application; not stored.
        /// </summary>
        public static bool AllowWedgeDownload
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Host of the upload web service: app.config appSettings "DefaultWebServiceUrl", else the
        /// fixed host CommonActions.UploadRecorder also falls back to.
        /// </summary>
        public static string GetDefIMATSiteUrl()
        {
            return ConfigurationManager.AppSettings["DefaultWebServiceUrl"] ?? "welrevik.com";
        }
    }
}
