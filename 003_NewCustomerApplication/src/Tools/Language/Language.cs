/*
 * Holds the English interface and report texts as compile-time constants. C# copies a const value
 * into each assembly that uses it when that assembly is compiled, so a changed text reaches the
 * callers only after they are rebuilt.
 */
namespace NewCustomerApplication.Tools.Language
{
	/// <summary>
	/// Texts of the application. A trailing "_" (or "__") is a label ending in a colon, an inner
	/// "__" stands for punctuation and a leading "_" is a suffix after a value. Names that the
	/// reports join directly to a value carry their own separator. MAXIMUM_EXCEDEED takes {0} = the
	/// limit; the two DO_YOU_WANT_TO_SAVE_DATA texts take {0} = reference and {1} = serial number.
	/// </summary>
	public static class Language
	{
		public const string ADD = "Add";
		public const string ALARM__ = "Alarm:";
		public const string ALL_TEMPERATURES_RECORDED_IN_HOURS = "All Temperatures Recorded (hours)";
		/// <summary>
		/// Ends in a colon and a space. HIGH_TEMPERATURE and LOW_TEMPERATURE below follow the same
		/// pattern, while their variants with a trailing "_" stop at the colon.
		/// </summary>
		public const string AVERAGE_TEMPERATURE = "Average Temperature: ";
		public const string CANT_LOAD_DATA = "Cannot load data.";
		public const string CELSIUS = "Celsius";
		public const string COMMENT = "Comment";
		public const string COOLDOWN_EXCLUDED = "Cooldown period excluded";
		/// <summary>
		/// Also serves as a column heading of the tabular report, where it stands without a colon.
		/// </summary>
		public const string DATE = "Date";
		public const string DATE_DOWNLOADED = "Date Downloaded: ";
		public const string DATE_STARTED = "Date Started: ";
		public const string DATE_STOPPED = "Date Stopped:";
		public const string DL_LOCATION__ = "DL Location: ";
		public const string DL_NAME__ = "DL Name: ";
		public const string DOWNLOAD = "Download";
		/// <summary>
		/// The serial number ({1}) comes first in the text, so a reference of O3 and a serial
		/// number of 4021365 give "Save the data of recorder 4021365, reference O3?", the prompt
		/// the overlay test expects.
		/// </summary>
		public const string DO_YOU_WANT_TO_SAVE_DATA = "Save the data of recorder {1}, reference {0}?";
		public const string DO_YOU_WANT_TO_SAVE_DATA_PREVIOUS = "Save the previous data of recorder {1}, reference {0}?";
		public const string ERROR = "Error";
		public const string FAHRENHEIT = "Fahrenheit";
		public const string FIRST_POINT_ = "First Point:";
		/// <summary>
		/// The after-stop button shows this text once the later samples are charted, and
		/// SHOW_AFTER_STOP again once they are hidden.
		/// </summary>
		public const string HIDE_AFTER_STOP = "Hide After Stop";
		public const string HIGH = "High";
		/// <summary>
		/// Differs from HIGH_TEMPERATURE_ only by the trailing space, and the full report test
		/// expects "High Temperature: " directly followed by the value.
		/// </summary>
		public const string HIGH_TEMPERATURE = "High Temperature: ";
		public const string HIGH_TEMPERATURE_ = "High Temperature:";
		public const string HOURS = "Hours";
		public const string LAST_POINT_ = "Last Point:";
		public const string LOW = "Low";
		public const string LOW_TEMPERATURE = "Low Temperature: ";
		public const string LOW_TEMPERATURE_ = "Low Temperature:";
		/// <summary>
		/// With {0} = 6 this reads "No more than 6 recorders can be overlaid.", which the overlay
		/// test expects for the seventh trip.
		/// </summary>
		public const string MAXIMUM_EXCEDEED = "No more than {0} recorders can be overlaid.";
		public const string MEAN_ST__DEV__ = "Mean St. Dev.:";
		public const string NA = "N/A";
		public const string NO = "No";
		public const string N_OF_SAMPLES_ = "N of Samples:";
		public const string OVERLAYED_RECORDERS_ = "Overlayed Recorders:";
		public const string PRINT = "Print Screen as Shown";
		public const string PRINTER_WAS_NOT_INITIATED = "The printer was not initiated.";
		public const string RANGES = "Ranges";
		public const string REFERENCE_ = "Reference:";
		public const string REFERENCE_NUMBER = "Reference Number";
		public const string REFERENCE_NUMBER_ = "Reference Number:";
		public const string RicIsBasedOnMlaVer = "The RIC values are based on the refrigeration index model, version 1.0.";
		public const string SELECTED_RANGES_ = "Selected Ranges:";
		public const string SEND = "Send";
		/// <summary>
		/// The full report test looks for "Serial Number: 4021365", the value joined straight after
		/// this text.
		/// </summary>
		public const string SERIAL_NUMBER = "Serial Number: ";
		public const string SERIAL_N_ = "Serial N:";
		public const string SHOW_AFTER_STOP = "Show After Stop";
		public const string SINGLE_WORK_NUMBER = "Single Work Number";
		public const string STOPPED_ON_ = "Stopped On:";
		public const string SUMMARY_OF_DAILY_INFORMATION = "Summary of Daily Information";
		public const string TABULAR_DATA_SUMMARY = "Tabular Data Summary";
		/// <summary>
		/// Also a column heading of the tabular report, beside DATE.
		/// </summary>
		public const string TEMPERATURE = "Temperature";
		public const string TEMPER_REC_LOCATION_ = "Recorder Location:";
		public const string TEMPER_REC_NAME_ = "Recorder Name:";
		public const string THE_LOG_IS_CLEARED_SUCCESSFULLY = "The log is cleared successfully.";
		public const string THE_LOG_WAS_NOT_CLEARED = "The log was not cleared.";
		public const string THE_PRINTER_IS_INITIALED_SUCCESSFULLY = "The printer is initiated successfully.";
		public const string TIME_DOWNLOADED = "Time Downloaded: ";
		public const string TIME_STARTED = "Time Started: ";
		public const string TOTAL_TIME_ = "Total Time:";
		public const string TYPE_ = "Type:";
		public const string UNAVAILABLE = "Unavailable";
		public const string VIEW_DATA = "View Data/Create Report";
		public const string WRONG_DEVICE = "Wrong device connected.";
		public const string YES = "Yes";
		/// <summary>
		/// The overlay test expects this when a trip already in the list is added again after a
		/// removal has freed a place.
		/// </summary>
		public const string YOU_CANNOT_OVERLAY_THE_SAME = "You cannot overlay the same recorder twice.";
		/// <summary>
		/// The leading space separates it from whatever it is appended to.
		/// </summary>
		public const string _DIGITAL_RECORDER = " Digital Recorder";
	}
}
