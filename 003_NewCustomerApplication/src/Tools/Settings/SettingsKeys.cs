/*
 * Collects the string names that other code uses as configuration keys, so every caller spells
 * each key the same way.
 */
namespace NewCustomerApplication.Tools.Settings
{
    public class SettingsKeys
    {
        #region Configuration
        /// <summary>
        /// Lookups use the string value, not the constant name. Several values differ from their
        /// names: ViewReportsAfterDownload is "ViewRepAfterDownload", and
        /// OverwriteExistingRecorders is "OverwriteExistRecorders". Changing a string changes which
        /// entry is read, while renaming a constant does not.
        /// </summary>
        public const string ViewReportsAfterDownload = "ViewRepAfterDownload";
        public const string OverwriteExistingRecorders = "OverwriteExistRecorders";
        /// <summary>
        /// Both the name and the value start with a lowercase letter here, unlike the other flags.
        /// </summary>
        public const string isFirstTime = "isFirstTime";
        public const string IsPasswordProtected = "IsPasswordProtected";
        public const string IsGridLinesNeeded = "IsGridLinesNeeded";
        public const string IsAutoSaveNeeded = "IsAutoSaveNeeded";
        public const string IsAutoArchiveNeeded = "IsAutoArchiveNeeded";
        /// <summary>
        /// The value is "ArchiveCount", and IsRIUsed below maps to "UseRefIndexCalc".
        /// </summary>
        public const string CountFilesToStartArchive = "ArchiveCount";
        public const string IsRIUsed = "UseRefIndexCalc";
        public const string ComPort = "ComPort";
        /// <summary>
        /// The value is only "Data", and InterfaceLanguage below maps to only "Language".
        /// </summary>
        public const string DataFolder = "Data";
        public const string TemperatureState = "TemperatureState";
        public const string CompanyName = "CompanyName";
        public const string ReceivingLocation = "ReceivingLocation";
        public const string LowRange = "LowRange";
        public const string HighRange = "HighRange";
        public const string FirstChartColor = "FirstChartColor";
        public const string SecondChartColor = "SecondChartColor";
        public const string ThirdChartColor = "ThirdChartColor";
        /// <summary>
        /// The value is spelled "ForthChartColor". Lookups match it exactly, so altering it points
        /// to a different entry.
        /// </summary>
        public const string FourthChartColor = "ForthChartColor";
        public const string FifthChartColor = "FifthChartColor";
        public const string SixthChartColor = "SixthChartColor";
        public const string GridLinesColor = "GridLinesColor";
        public const string TempRangeColor = "TempRangeColor";
        public const string RecommendedRangeColor = "RecommendedRangeColor";
        public const string UserSelectedRangeColor = "UserSelectedRangeColor";
		
		public const string DateFormat = "DateFormat";
        public const string TimeFormat = "TimeFormat";
        public const string InterfaceLanguage = "Language";

        /// <summary>
        /// The DataLogger keys repeat their constant names exactly, except that
        /// DataloggerFlagSamples has a lowercase l in both.
        /// </summary>
        public const string DataLoggerUseBottomRange = "DataLoggerUseBottomRange";
        public const string DataLoggerUseTopRange = "DataLoggerUseTopRange";
        public const string DataLoggerUseRelaxTime = "DataLoggerUseRelaxTime";
        public const string DataLoggerRelaxTime = "DataLoggerRelaxTime";
        public const string DataLoggerSumUpOuts = "DataLoggerSumUpOuts";
        public const string DataLoggerSamplesCount = "DataLoggerSamplesCount";
        public const string DataLoggerIntegral = "DataLoggerIntegral";
        public const string DataloggerFlagSamples = "DataloggerFlagSamples";
        public const string DataLoggerScaleType = "DataLoggerScaleType";
        public const string DataLoggerComment1 = "DataLoggerComment1";
        public const string DataLoggerComment2 = "DataLoggerComment2";
        public const string DataLoggerUseAdvancedAlarm = "DataLoggerUseAdvancedAlarm";

        /// <summary>
        /// The value "ShowRegisterForm" is shorter than the constant name.
        /// </summary>
        public const string ShowRegistrationForm = "ShowRegisterForm";
        public const string LogLevel = "LogLevel";
        public const string PrintTheCharts = "PrintTheCharts";

        #endregion
    }
}
