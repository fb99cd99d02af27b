/*
 * Carries the data of one recorder trip: identifiers, recorder type, interval and date range, the
 * sample list, temperature statistics, alarm bytes, commodities, and the shipper, carrier,
 * customer and destination items and dates. Samples sit in one list whose first countOfSamples
 * entries run from start to stop, followed by countOfSpecialSamples entries after the stop.
 * Synchronize derives both counts from dateRange and interval, and the Get…Stop methods and
 * GetSampleDate depend on them, so it must run after the samples or dates change. RecorderType and
 * typeOfRecorder guard each other so that an undefined recorder type does not replace a defined
 * one. The constructor looks up the local time zone's registry key name.
 */
using System;
using System.Collections;
using System.Data;
using System.Security.Permissions;
using System.Security.Cryptography;
using log4net;
using Microsoft.Win32;
using CustomerClasses.Domain.Ranges;
using ElneRix.RecorderType;
using CustomerClasses.Domain.Temperatures;
using CustomerClasses.Domain.Dictionaries;

namespace CustomerClasses.Domain
{
    [Serializable]
	public class TripInfo
	{
        private ElneRix.RecorderType.RecorderType _reocrderType;


		/// <summary>
		/// Placeholder for string fields with no value yet. It is static and writable, so changing
		/// it affects only objects created afterwards.
		/// </summary>
		public static string NA_value = "N/A";

		/// <summary>
		/// The same short codes are produced by GetRecorderTypeName and matched in
		/// GetRecorderTypeFullName.
		/// </summary>
		public const string BOOMERANG_SHORT_NAME = "BG";
		public const string BOOMERANG2_SHORT_NAME = "BG2";
		public const string WEDGE_SHORT_NAME = "WG";

		#region Raw data
		/// <summary>
		/// Left out of XML; holds a calculation object that ResetRI clears.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public object RI_Calc;

		/*following values should be filled from the Recorder*/
		public string serialNumber = NA_value;
		public string referenceNumber = NA_value;
		public string	singleWorkNumber = NA_value;
		ElneRix.RecorderType.RecorderType _recorderType;

		/// <summary>
		/// Backing tick counts for interval and cooldown. XML serialization keeps these public
		/// fields, since both TimeSpan properties are XmlIgnore.
		/// </summary>
		public long _ticksCount;
		public long _cooldownTicksCount;
		public bool isStartDateAvailable;
		public bool isEndDateAvailable;
		/// <summary>
		/// Both ends default to the construction time until real dates are set.
		/// </summary>
		public CustomerClasses.Domain.Ranges.DateTimeRange dateRange = new CustomerClasses.Domain.Ranges.DateTimeRange(DateTime.Now, DateTime.Now);
		public CustomerClasses.Domain.Ranges.TemperaturesRange temperatureRange = new CustomerClasses.Domain.Ranges.TemperaturesRange(new Temperature(0), new Temperature(0));
		public CustomerClasses.Domain.Ranges.TemperaturesRange userSelectedRange;
		public CustomerClasses.Domain.Ranges.TemperaturesRange recommendedUSDA = new CustomerClasses.Domain.Ranges.TemperaturesRange(new Temperature(0), new Temperature(0));
		public RI_Settings RI = new RI_Settings();
		/*following values should be filled by user at a time when he reads results of the trip (in other words after downloading is finished) */
		public ArrayList samples = new ArrayList();
		public int countOfSamples;
		public int countOfSpecialSamples;
		public ArrayList timeVSTemp = new ArrayList();
		public string comment = NA_value;
		public Temperature maxTemperature = new Temperature(0);
		public Temperature minTemperature = new Temperature(0);
		public Temperature avgTemperature = new Temperature(0);
		public string userWhoDownload = NA_value;

		public bool isBeeperEnabled = false;

		Commodity _commodity = null;

		#endregion
		#region Data internally dependent on other data

		/// <summary>
		/// Finds the subkey under Time Zones whose Std value equals the current zone's standard
		/// name and keeps its key name in TimeZone. Read access is asserted only for this lookup
		/// and reverted in finally. If access is denied or no key matches, TimeZone stays null.
		/// </summary>
		public TripInfo()
		{
			RegistryPermission permission = new RegistryPermission(RegistryPermissionAccess.Read, @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion\Time Zones");
			try
			{
				permission.Assert();
				using (RegistryKey timeZonesKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Time Zones"))
				{
					foreach (string keyName in timeZonesKey.GetSubKeyNames())
					{
						using (RegistryKey zoneKey = timeZonesKey.OpenSubKey(keyName))
						{
							string standardName = zoneKey.GetValue("Std") as string;
							// Only the standard name is compared, so the first subkey with a
							// matching Std value wins.
							if (standardName == System.TimeZone.CurrentTimeZone.StandardName)
							{
								_timeZone = keyName;
								break;
							}
						}
					}
				}
			}
			catch (UnauthorizedAccessException)
			{
			}
			finally
			{
				System.Security.CodeAccessPermission.RevertAssert();
			}
		}

		/// <summary>
		/// Clears each sample's CalcStep and the RI_Calc object. Every entry in samples must be a
		/// Temperature, or the foreach cast throws.
		/// </summary>
		public void ResetRI()
		{
			foreach (Temperature temp in this.samples)
			{
				temp.CalcStep = null;
			}
			this.RI_Calc = null;
		}

		/// <summary>
		/// Delegates to TripIntermidiateInfo.GetRecorderTypeName with the current type and both
		/// flags; GetRecorderTypeFullName switches on this value.
		/// </summary>
		public string recorderShortTypeName
		{
			get
			{
				return TripIntermidiateInfo.GetRecorderTypeName(this.RecorderType, IsReusable, IsWedge);
			}
		}

		public string SurfaceTemperatureFront { get; set; }
		public string SurfaceTemperatureMiddle { get; set; }
		public string SurfaceTemperatureRear { get; set; }
		public string PulpTemperatureFront { get; set; }
		public string PulpTemperatureMiddle { get; set; }
		public string PulpTemperatureRear { get; set; }

		public string ReceivingLocation { get; set; }
		public string VendorNumber { get; set; }
		public string VendorName { get; set; }

		private string _doorNumber = "";
		private string _inspector = "";

        //////////////////////////////////////////////////////
        // Properties concerning Loggies types recognition and parsing

       
        // new in version 1.44
        // ==========================
        // Sources of RecorderType value
        // 1) The recorder firmware passed in the download object (the seruial number resolver object in the case of Blazer and Mulitpaks)
        // 2) Trip controller splits this as ReType and isWedge values in each recorder packet, but with older recorders
        //      it will be undefined.  The upper logic can examine the 150th byte for Extended Types and deterimine
        //      the actual reocrder type.
        // 3) Trip controller then sets these good values on the trip before reporting trip info
        // 4) Here we collect these values that we know are right an merge into a trip info level value
        public ElneRix.RecorderType.RecorderType RecorderType
        {
            get { return _recorderType; }
            // A defined value always replaces the stored one, and an undefined value replaces only
            // an undefined one. If the type is still undefined and typeOfRecorder holds a defined
            // type, that type is taken. For example, setting an undefined type while
            // typeOfRecorder is defined leaves RecorderType equal to typeOfRecorder's type.
            set
            {
                if (!TripIntermidiateInfo.IsUndefTypeOfRecorder(value) || TripIntermidiateInfo.IsUndefTypeOfRecorder(_recorderType))
                    _recorderType = value;

                if (TripIntermidiateInfo.IsUndefTypeOfRecorder(_recorderType) && !TripIntermidiateInfo.IsUndefTypeOfRecorder((ElneRix.RecorderType.RecorderType)typeOfRecorder))
                    _recorderType = (ElneRix.RecorderType.RecorderType)typeOfRecorder;

            }
        }

		/// <summary>
		/// Stored as ticks in _ticksCount, so reading back after a set gives the exact value.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public TimeSpan interval
		{
			get
			{
				return new TimeSpan(_ticksCount);
			}
			set
			{
				_ticksCount = value.Ticks;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public TimeSpan cooldown
		{
			get
			{
				return new TimeSpan(_cooldownTicksCount);
			}
			set
			{
				_cooldownTicksCount = value.Ticks;
			}
		}


		public bool IsReusable { get; set; }

		public bool IsWedge { get; set; }

        public bool OutOfRangeFor240Mins { get; set; }

		/// <summary>
		/// Splits samples into regular and after-stop parts. With an end date, samples whose
		/// computed date is not later than dateRange.endDate are regular and the rest come after
		/// the stop. Without one, all samples are regular. Dates are computed from start and
		/// interval, not read from the samples.
		/// </summary>
		public void Synchronize()
		{
			if( isEndDateAvailable )
			{
				countOfSpecialSamples = samples.Count;
				countOfSamples = 1;
				// Throughout the loop the two counts sum to samples.Count + 1, so GetSampleDate
				// never fails its range check. Example: start 10:00, 15-minute interval, end
				// 10:30, 5 samples. Indexes 0 to 2 (10:00, 10:15, 10:30) pass and index 3 (10:45)
				// stops the loop, leaving 3 regular and 2 after-stop samples.
				while (countOfSamples <= samples.Count && GetSampleDate(countOfSamples-1).CompareTo(dateRange.endDate) <= 0)
				{
					countOfSamples++;
					countOfSpecialSamples--;
				}
				countOfSamples--;
			}
			else
			{
				countOfSamples = samples.Count;
				countOfSpecialSamples = 0;
			}

			// If reading a date throws, that date is replaced by the current UTC time and its
			// availability flag is cleared.
			DateTime tmp = DateTime.UtcNow;
			try
			{
				tmp = dateRange.startDate;
			}
			catch
			{
				dateRange.startDate = tmp;
				this.isStartDateAvailable = false;
			}
			tmp = DateTime.UtcNow;
			try
			{
				tmp = dateRange.endDate;
			}
			catch
			{
				dateRange.endDate = tmp;
				this.isEndDateAvailable = false;
			}
		}

		public Commodity Commodity
		{
			get
			{
				return _commodity;
			}
			set
			{
				_commodity = value;
			}
		}
		/// <summary>
		/// Appends the dated after-stop samples onto the list returned for the regular ones.
		/// </summary>
		public ArrayList GetSamplesWithDate()
		{
			ArrayList beforeStop = GetSamplesWithDateBeforeStop();
			beforeStop.AddRange(GetSamplesWithDateAfterStop());
			return beforeStop;
		}

		/// <summary>
		/// ArrayList.GetRange returns a view over samples, not a copy. The counts must lie within
		/// samples.Count, so Synchronize must have run after the last change to samples.
		/// </summary>
		public ArrayList GetSamplesBeforeStop()
		{
			return samples.GetRange(0, this.countOfSamples);
		}
		public ArrayList GetSamplesWithDateBeforeStop()
		{
			SamplesWithDates sWithDates = new SamplesWithDates(this);
			return sWithDates.GetSamples(samples.GetRange(0, this.countOfSamples), dateRange.startDate, this.interval);
		}
		public ArrayList GetSamplesAfterStop()
		{
			return samples.GetRange(this.countOfSamples, this.countOfSpecialSamples);
		}
		public ArrayList GetSamplesWithDateAfterStop()
		{
			SamplesWithDates sWithDates = new SamplesWithDates(this);
			// After-stop samples are dated one hour apart, starting one interval past the end
			// date.
			return sWithDates.GetSamples(samples.GetRange(this.countOfSamples, this.countOfSpecialSamples), dateRange.endDate + this.interval, new TimeSpan(1, 0, 0));
		}
		/// <summary>
		/// An index below countOfSamples is dated start + i × interval. Later indexes get end +
		/// interval + (i − countOfSamples) hours, so with end 10:30, a 15-minute interval,
		/// countOfSamples 3 and i 4 the result is 10:45 + 1 h = 11:45. An index at or past the
		/// total count throws DataException.
		/// </summary>
		public DateTime GetSampleDate(int i)
		{
			if (i >= this.countOfSamples + this.countOfSpecialSamples)
				throw new DataException("sample number (" + i + ") is out of range (" + this.countOfSamples + "+" + this.countOfSpecialSamples + ")");

			if (i < this.countOfSamples)
				return new DateTime(dateRange.startDate.Ticks + this.interval.Ticks * i);
			else
			{
				return new DateTime(dateRange.endDate.Ticks + this.interval.Ticks + (new TimeSpan(1, 0, 0)).Ticks * (i - this.countOfSamples));
			}
		}

		/// <summary>
		/// Shows the serial number, which is N/A until set.
		/// </summary>
		public override string ToString()
		{
			return this.serialNumber;
		}
		#endregion

		#region Service Methods

		/// <summary>
		/// Turns recorderShortTypeName into a display name. With neither flag set, codes map one by
		/// one and any unknown code shows as Quality Blue. A reusable recorder gives Boomerang2, E
		/// Chart or, for any other code including LN, LRT and BLE, Boomerang. A wedge gives Wedge.
		/// </summary>
		public string GetRecorderTypeFullName()
		{
			string fullName;
			if (IsReusable == false && IsWedge == false)
				switch(recorderShortTypeName)
				{
					case "QB": fullName = "Quality Blue"; break;
					case "DL": fullName = "Data Logger"; break;
					case "SD": fullName = "Select"; break;
					case "SC": fullName = "Select"; break;
					case "ChL": fullName = "Chart Logger"; break;
					case "RFS": fullName = "RF Select"; break;
					case "RF": fullName = "RF Select"; break;
					case "QC": fullName = "ElneRix 2"; break;
					case "TmTr": fullName = "Terminal/Trip"; break;
					case "Sens": fullName = "Sensor"; break;
					case BOOMERANG2_SHORT_NAME: fullName = "Boomerang2"; break;
					case "ECh": fullName = "E Chart"; break;
					case "LN": fullName = "Lightning"; break;
					case "LRT": fullName = "LRT"; break;
					case "BLE": fullName = "BLE"; break;
					default: fullName = "Quality Blue"; break;
				}
			else
			{
			    if ( IsReusable )
			    {
			        switch (recorderShortTypeName)
			        {
			            case BOOMERANG2_SHORT_NAME:
			                fullName = "Boomerang2";
			                break;
			            case "ECh":
			                fullName = "E Chart";
			                break;
			            default:
			                fullName = "Boomerang";
			                break;
			        }
			    }
			    else if (IsWedge)
			        fullName = "Wedge";
			    else
			        fullName = "";
			}
			return fullName;
		}

		public string GetRecorderTypeName()
		{
			return GetRecorderTypeName(RecorderType, IsReusable, IsWedge);
		}

		/// <summary>
		/// The reusable flag is checked before wedge, so a trip with both flags gets a reusable
		/// code. Reusable types other than the five listed become BG. Other types map one by one,
		/// with QB for anything unlisted.
		/// </summary>
		public static string GetRecorderTypeName(ElneRix.RecorderType.RecorderType recType, bool isReusable, bool isWedge)
		{
			if (isReusable)
			{
				switch (recType)
				{
                    case ElneRix.RecorderType.RecorderType.Boomerang2: return BOOMERANG2_SHORT_NAME;
                    case ElneRix.RecorderType.RecorderType.LCDIT: return "ECh";
                    case ElneRix.RecorderType.RecorderType.Lightning: return "LN";
                    case ElneRix.RecorderType.RecorderType.LRT: return "LRT";
                    case ElneRix.RecorderType.RecorderType.BLE: return "BLE"; 
                    default: return BOOMERANG_SHORT_NAME;
				}
			}

			if (isWedge)
				return WEDGE_SHORT_NAME;

			switch (recType)
			{
				case ElneRix.RecorderType.RecorderType.ELNERIX2: return "QC";
				case ElneRix.RecorderType.RecorderType.SmartCheck: return "SC";
				case ElneRix.RecorderType.RecorderType.DataLogger: return "DL";
				case ElneRix.RecorderType.RecorderType.QualityBlue: return "QB";
				case ElneRix.RecorderType.RecorderType.SelectDigital: return "SD";
				case ElneRix.RecorderType.RecorderType.RFSelect: return "RFS";
				case ElneRix.RecorderType.RecorderType.ChartLogger: return "ChL";
				case ElneRix.RecorderType.RecorderType.Terminal_Trip: return "TmTr";
				case ElneRix.RecorderType.RecorderType.Sensor: return "Sens";
		        case ElneRix.RecorderType.RecorderType.Boomerang2: return BOOMERANG2_SHORT_NAME;
		        case ElneRix.RecorderType.RecorderType.LCDIT: return "ECh";
		        case ElneRix.RecorderType.RecorderType.Lightning: return "LN";
		        case ElneRix.RecorderType.RecorderType.LRT: return "LRT"; 
                case ElneRix.RecorderType.RecorderType.BLE: return "BLE"; 
				default: return "QB"; 
			}
		}

		/// <summary>
		/// Maps a short code back to a type. Codes with no case, BG and WG among them, give
		/// QualityBlue.
		/// </summary>
		public static ElneRix.RecorderType.RecorderType GetRecorderType(string recType, bool isReusable, bool isWedge)
		{
			switch (recType)
			{
				case "QC": return ElneRix.RecorderType.RecorderType.ELNERIX2;
				case "SC": return ElneRix.RecorderType.RecorderType.SmartCheck;
				case "DL": return ElneRix.RecorderType.RecorderType.DataLogger;
				case "QB": return ElneRix.RecorderType.RecorderType.QualityBlue;
				case "SD": return ElneRix.RecorderType.RecorderType.SelectDigital;
				case "RFS": return ElneRix.RecorderType.RecorderType.RFSelect;
				case "ChL": return ElneRix.RecorderType.RecorderType.ChartLogger;
				case "TmTr": return ElneRix.RecorderType.RecorderType.Terminal_Trip;
				case "Sens": return ElneRix.RecorderType.RecorderType.Sensor;
				case BOOMERANG2_SHORT_NAME: return ElneRix.RecorderType.RecorderType.Boomerang2;
				case "ECh": return ElneRix.RecorderType.RecorderType.LCDIT;
				case "LN": return ElneRix.RecorderType.RecorderType.Lightning;
				case "LRT": return ElneRix.RecorderType.RecorderType.LRT;
				case "BLE": return ElneRix.RecorderType.RecorderType.BLE;
				default: return ElneRix.RecorderType.RecorderType.QualityBlue;
			}
		}

		#endregion

		public int typeOfRecorder  //"typeOfRecorder" is typeOfRecorder in a previous version of the Downloader and is used in a new type of download to pass the recorder type from  UpdateFirmware DLL to the controller in a general case and to the RecorderParser .
		{  //the value of "typeOfRecorder" entered in "TripInfo" 1st time by "XmlHelperFromTripInfoDownload.GetTripInfoFromXmlNode" method in the TripController project.
			get
			{
				return _typeOfRecorder;
			}
			set
			{
                // Uses the same rule as the RecorderType setter: an undefined value replaces only
                // an undefined one. A defined value stored here also fills an undefined
                // RecorderType.
                if (!TripIntermidiateInfo.IsUndefTypeOfRecorder((ElneRix.RecorderType.RecorderType)value) || TripIntermidiateInfo.IsUndefTypeOfRecorder((ElneRix.RecorderType.RecorderType)_typeOfRecorder))
					_typeOfRecorder = value;

                if (TripIntermidiateInfo.IsUndefTypeOfRecorder(_recorderType) && !TripIntermidiateInfo.IsUndefTypeOfRecorder((ElneRix.RecorderType.RecorderType)_typeOfRecorder))
				_recorderType = (ElneRix.RecorderType.RecorderType)typeOfRecorder;
			}
		}
		private int _typeOfRecorder;

		#region Commodities
		public SmallCommodityItem[] Commodities
		{
			get
			{
				return _commodities;
			}
			set
			{
				_commodities = value;
			}
		}
		/// <summary>
		/// Starts as an empty array, not null.
		/// </summary>
		SmallCommodityItem[] _commodities = new SmallCommodityItem[0];
		#endregion

		public int typeOfProcessor;
		
#region alarm
		public bool isAlarmParametersAvailable;
		public byte alarmParameters_lval;
		public byte alarmParameters_mval;
		public byte alarmParameters_hval;
		public byte alarmParameters_lrelax;
		public byte alarmParameters_hrelax;
		public int alarmParameters_conf;
		public byte chsumXORnumber;
		public bool alarm;
		public DateTime alarmDateTime;
#endregion

		public string dlCommentStr1;
		public string dlCommentStr2;
		public string pulpTemp;
		public string scoreCard;

		#region properties
		public string companyName;

		public string category;

		public string arrivalTime;

		public DateTime ArrivalDate
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a missing UTC arrival time stays distinct from a default DateTime.
		/// </summary>
		public DateTime? ArrivalDateUTC
		{
			get;
			set;
		}

		public string TrackingCode
		{
			get { return _trackingCode; }
			set { _trackingCode = value; }
		}
		public string Permalink
		{
			get { return _permalink; }
			set { _permalink = value; }
		}

		public string TimeZone
		{
			get { return _timeZone; }
			set { _timeZone = value; }
		}

		private string _trackingCode = String.Empty;
		private string _permalink = String.Empty;
		/// <summary>
		/// Null until the constructor finds a matching registry key or a caller sets it.
		/// </summary>
		private string _timeZone = null;
		#endregion

		#region Batch properties
		public DateTime BatchDownloaded
		{
			get
			{
				return _batchDownloaded;
			}
			set
			{
				_batchDownloaded = value;
			}
		}
		
		/// <summary>
		/// Starts at DateTime.MinValue until set.
		/// </summary>
		private DateTime _batchDownloaded = new DateTime();
		#endregion
		#region Destination properties

		public CustomerClasses.Domain.Dictionaries.SmallItem Customer
		{
			get
			{
				return _customer;
			}
			set
			{
				_customer = value;
			}
		}

		public CustomerClasses.Domain.Dictionaries.SmallItem DestinationDC
		{
			get
			{
				return _destinationDC;
			}
			set
			{
				_destinationDC = value;
			}
		}

		public string DoorNumber
		{
			get
			{
				return _doorNumber;
			}
			set
			{
				_doorNumber = value;
			}
		}

		public string Inspector
		{
			get
			{
				return _inspector;
			}
			set
			{
				_inspector = value;
			}
		}

		/// <summary>
		/// No initializers, so customer and destination items stay null until assigned.
		/// </summary>
		CustomerClasses.Domain.Dictionaries.SmallItem _customer;
		CustomerClasses.Domain.Dictionaries.SmallItem _destinationDC;
		#endregion

		#region Source properties
		public CustomerClasses.Domain.Dictionaries.SmallItem Shipper
		{
			get
			{
				return _shipper;
			}
			set
			{
				_shipper = value;
			}
		}

		public CustomerClasses.Domain.Dictionaries.SmallItem ShippingLocation
		{
			get
			{
				return _shippingLocation;
			}
			set
			{
				_shippingLocation = value;
			}
		}

		public CustomerClasses.Domain.Dictionaries.SmallItem Carrier
		{
			get
			{
				return _carrier;
			}
			set
			{
				_carrier = value;
			}
		}
		/// <summary>
		/// These source items also stay null until assigned.
		/// </summary>
		CustomerClasses.Domain.Dictionaries.SmallItem _shipper;
		CustomerClasses.Domain.Dictionaries.SmallItem _shippingLocation;
		CustomerClasses.Domain.Dictionaries.SmallItem _carrier;
		#endregion

		#region dates
		public DateTime DownloadedDate
		{
			get
			{
				return _downloadedDate;
			}
			set
			{
				_downloadedDate = value;
			}
		}
		public DateTime PreRegisteredDate
		{
			get
			{
				return _preRegisteredDate;
			}
			set
			{
				_preRegisteredDate = value;
			}
		}
		public DateTime UploadToSiteDate
		{
			get
			{
				return _uploadedToSiteDate;
			}
			set
			{
				_uploadedToSiteDate = value;
			}
		}
		/// <summary>
		/// No initializers, so these dates read as DateTime.MinValue until assigned.
		/// </summary>
		DateTime _downloadedDate;
		DateTime _preRegisteredDate;
		DateTime _uploadedToSiteDate;
		#endregion
      
        public byte[] RawData { get; set; }
	}
}
