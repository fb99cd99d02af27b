/*
 * Describes one recorder file: its file name, reference, serial and work numbers, trip start time
 * and recorder type flags, plus SmallItem references to shipper, shipping location, customer,
 * destination DC, carrier and commodities, and its download, pre-registration, batch and
 * chart-printed state. The class is marked [Serializable] and, apart from the recorderType setter,
 * does no validation. deviceType is worked out on each read from recorderType, isReusable and
 * isWedge. RecordersFilter reads these members to decide whether a file matches, and CompareTo
 * only tests whether two descriptions share a trimmed file name.
 */
using System;
using System.IO;
using CustomerClasses.Domain.Dictionaries;
using NewCustomerApplication.PELVAVIOFiles;
using ElneRix.RecorderType;
using CustomerClasses;

namespace NewCustomerApplication.PELVAVIOFiles
{
	[Serializable]
	public class PELVAVIOFileDescription : IComparable
	{
		private SmallItem _shippingLocation;
        
        private SmallItem _shipper;

        private SmallItem _destinationDC;

        private SmallItem _customer;

        private SmallItem _carrier;

        /// <summary>
        /// Starts as an empty array, so a loop over Commodities, such as the commodity check in
        /// RecordersFilter.CheckFilter, runs zero times instead of meeting null, until a caller
        /// assigns null.
        /// </summary>
        private SmallCommodityItem[] _commodities = new SmallCommodityItem[0];

        private DateTime _downloadedDate;
        
        private DateTime _preRegisteredDate;
		
		/// <summary>
		/// new DateTime() equals default(DateTime), so this initializer gives the same value the
		/// field would have without it.
		/// </summary>
		private DateTime _batchDownloaded = new DateTime();

        private Boolean _chartPrinted;

        private RecorderType _recorderType;

		/// <summary>
		/// The four string fields start empty, so Trim and Equals calls on them work until a caller
		/// or the constructor stores null.
		/// </summary>
		public string referenceNumber = "";
		public string serialNumber = "";
		public string fileName = "";
		public string singleWorkNumber = "";
		public DateTime startDateTime;

		/// <summary>
		/// The setter is not run here, so _recorderType keeps the enum's zero value instead of the
		/// PELVAVIO_QT fallback.
		/// </summary>
		public PELVAVIOFileDescription()
		{
		}

		public PELVAVIOFileDescription(string fileName, string referenceNumber, string serialNumber, string singleWorkNumber, DateTime startDateTime, RecorderType recorderType, bool isReusable, bool isWedge)
		{
			// Only the last path segment is kept, so "dir\a.txt" is stored as "a.txt"; this is the
			// key InSelectedRecords looks up and the value CompareTo compares.
			this.fileName = Path.GetFileName(fileName);
			this.referenceNumber = referenceNumber;
			this.serialNumber = serialNumber;
			this.startDateTime = startDateTime;
			this.singleWorkNumber = singleWorkNumber;
			// Goes through the property setter, so an undefined or PELVAVIO_UNDEFINIED value is stored
			// as PELVAVIO_QT.
			this.recorderType = recorderType;
			this.isReusable = isReusable;
			this.isWedge = isWedge;
		}

        public RecorderType recorderType
        {
            get
            {
                return _recorderType;
            }
            set
            {
                // An undefined value or PELVAVIO_UNDEFINIED is never stored; both fall back to PELVAVIO_QT.
                if (Enum.IsDefined(typeof(RecorderType), value) && (value != RecorderType.PELVAVIO_UNDEFINIED))
                    _recorderType = value;
                else
                    _recorderType = RecorderType.PELVAVIO_QT;
            }
        }

        public bool isReusable { get; set; }

        public bool isWedge { get; set; }

        /// <summary>
        /// Not stored, so a later change to recorderType, isReusable or isWedge changes the name
        /// returned here; RecordersFilter compares this text with names such as "IMAT".
        /// </summary>
        public string deviceType
        {
            get
            {
                return TripIntermidiateInfo.GetRecorderTypeName(this.recorderType, this.isReusable, this.isWedge);
            }
        }

        /// <summary>
        /// The getter returns the array itself, so changes a caller makes to its elements are seen
        /// by this object.
        /// </summary>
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

        public SmallItem ShippingLocation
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

        public SmallItem Shipper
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

        public SmallItem DestinationDC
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

        public SmallItem Customer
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

        public SmallItem Carrier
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

        public bool ChartPrinted
        {
            get
            {
                return _chartPrinted;
            }
            set
            {
                _chartPrinted = value;
            }
        }

		/// <summary>
		/// Returns 0 when the trimmed file names are equal and 1 otherwise, never a negative value,
		/// so it gives an equality test and no ordering. The match is case-sensitive, so "a.txt "
		/// equals "a.txt" but "A.txt" does not. descr is null when obj is null or another type, and
		/// reading descr.fileName then throws NullReferenceException.
		/// </summary>
		public int CompareTo(object obj)
		{
			PELVAVIOFileDescription descr = obj as PELVAVIOFileDescription;
			bool ok = true;
			if (this.fileName.Trim() != descr.fileName.Trim())
				ok = false;
			return ok ? 0 : 1;
		}
	}
}
