namespace ElneRix.Tools.Language
{
	/// <summary>
	/// Status texts of the protocol library. A trailing "_" is a label before a value, "___" ends in
	/// an ellipsis and a leading "_" is a suffix after a value.
	/// </summary>
	public static class Language
	{
		public const string CANT_CONNECT_TO_THE_DEVICE = "Can't connect to the device";
		public const string CLEARING_HH_LOG = "Clearing handheld log...";
		public const string CONNECTING_TO_DEVICE = "Connecting to device...";
		public const string COUNT_AFTER_STOP = "Count after stop: ";
		public const string COUNT_OF_SAMPLES = "Count of samples: ";
		public const string DAYS = "Days: ";
		public const string DISCONNECTED = "Disconnected";
		public const string DISCONNECTING___ = "Disconnecting...";
		public const string ENDED = "Ended: ";
		public const string ENDING___ = "Ending...";
		public const string ERROR_ = "Error: ";
		public const string ERROR_CANT_OPEN_PORT = "Error: can't open port";
		public const string ERROR_WHILE_SETTING_CURRENT_RECORDER = "Error while setting current recorder";
		public const string GETTING_BATTERY_INFO___ = "Getting battery info...";
		public const string GETTING_COUNT_OF_RECORDERS = "Getting count of recorders";
		public const string GETTING_SAMPLES___ = "Getting samples...";
		public const string MINUTES = "Minutes: ";
		public const string NO_INFORMATION_ABOUT_DATE_OF_ENDING = "No information about date of ending";
		public const string NO_INFORMATION_ABOUT_DATE_OF_STARTING = "No information about date of starting";
		public const string READING_DATA = "Reading data...";
		public const string SERIAL_NUMBER = "Serial number: ";
		public const string STARTED = "Started: ";
		public const string STARTING___ = "Starting...";
		public const string SUCCESSFULLY_CONNECTED = "Successfully connected";
		public const string THE_DEVICE_WAS_SUCCESSFULLY_INITIATED = "The device was successfully initiated";
		public const string _WAS_FOUND = " was found";
	}
}
