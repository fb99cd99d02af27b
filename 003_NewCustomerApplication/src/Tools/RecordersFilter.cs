/*
 * Holds a set of search criteria and tests PELVAVIOFileDescription objects against them. An empty
 * string or a default DateTime turns a criterion off, and each criterion that is set must hold for
 * CheckFilter to return true. Shipper, customer, carrier, location and commodity criteria are
 * names, while a file holds SmallItem ids, so CheckFilter turns the ids into names through a
 * dictionary loaded in the constructor. InSelectedRecords is a separate check against a table
 * keyed by file name, and IsEmpty reports whether all criteria except that table are unset.
 */
using System;
using System.IO;
using System.Collections;
using CustomerClasses.Domain.Ranges;
using NewCustomerApplication.PELVAVIOFiles;
using CustomerClasses.Domain.Dictionaries;

namespace NewCustomerApplication.Tools
{
    public class RecordersFilter
    {
        /// <summary>
        /// Loaded once per instance and used by CheckFilter for every id-to-name lookup.
        /// </summary>
        Dictionary _dictionary;

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public string DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        public string PORefference
        {
            get { return _poRefference; }
            set { _poRefference = value; }
        }

        public string Shipper
        {
            get { return _shipper; }
            set { _shipper = value; }
        }

        public string ShippingLocation
        {
            get { return _shippingLocation; }
            set { _shippingLocation = value; }
        }

        public string Customer
        {
            get { return _customer; }
            set { _customer = value; }
        }

        public string DestinationDC
        {
            get { return _destinationDC; }
            set { _destinationDC = value; }
        }

        public string Carrier
        {
            get { return _carrier; }
            set { _carrier = value; }
        }

        public string Commodity
        {
            get { return _commodity; }
            set { _commodity = value; }
        }

        public DateTimeRange DownloadedDate
        {
            get { return _downloadedDate; }
            set { _downloadedDate = value; }
        }

        public DateTimeRange TripStarted
        {
            get { return _startedDate; }
            set { _startedDate = value; }
        }

        public DateTime ExpressBatch
        {
            get { return _expressBatch; }
            set { _expressBatch = value; }
        }

        public Hashtable SelectedRecords
        {
            get { return _selectedRecords; }
            set { _selectedRecords = value; }
        }

        string _serialNumber = "";
        string _deviceType = "";
        string _poRefference = "";
        string _shipper = "";
        string _shippingLocation = "";
        string _customer = "";
        string _destinationDC = "";
        string _carrier = "";
        string _commodity = "";
        DateTimeRange _downloadedDate = new DateTimeRange();
        DateTimeRange _startedDate = new DateTimeRange();
        DateTime _expressBatch = new DateTime();
        Hashtable _selectedRecords = new Hashtable();

        /// <summary>
        /// Each new filter reads dictionary.dic from the application data folder and calls
        /// OptimizeDictionary on it before any lookup.
        /// </summary>
        public RecordersFilter()
        {
            _dictionary = Dictionary.LoadFromFile(Path.Combine(ApplicationFiles.GetDataFolder(), "dictionary.dic"));
            _dictionary.OptimizeDictionary();
        }
        
        /// <summary>
        /// An unset bound (default DateTime) leaves that side open, both bounds are inclusive, and
        /// only the Date part is compared. With an unset start and an end on day D, a date late on
        /// day D passes and one on day D+1 fails; with both unset, every date passes.
        /// </summary>
        private bool CheckDateRange(DateTime date, DateTimeRange range)
        {
            if (range.startDate == new DateTime())
                return (range.endDate == new DateTime()) || (date.Date <= range.endDate.Date);
            if (range.endDate == new DateTime())
                return (date.Date >= range.startDate.Date);
            return (date.Date >= range.startDate.Date) && (date.Date <= range.endDate.Date);
        }

        /// <summary>
        /// An empty table puts no limit on the selection; otherwise the file's name without
        /// directory must be a key.
        /// </summary>
        public bool InSelectedRecords(PELVAVIOFileDescription file)
        {
            return (SelectedRecords.Count == 0) || (SelectedRecords.ContainsKey(file.fileName));
        }

        /// <summary>
        /// Combines every criterion with &amp;=, which still runs each later lookup after one has
        /// failed. All string matches are exact and case-sensitive.
        /// </summary>
        public bool CheckFilter(PELVAVIOFileDescription file)
        {
            bool res = true;
            res &= ((_serialNumber.Length == 0) || (_serialNumber.Equals(file.serialNumber)));

            // Choosing "IMAT" also accepts files whose device name is "Avg. Sensors" or "Avg. 6
            // Sensors"; any other device type must match exactly.
            if (_deviceType.Equals("IMAT"))
            {
                res &= (file.deviceType.Equals("IMAT") || file.deviceType.Equals("Avg. Sensors") || file.deviceType.Equals("Avg. 6 Sensors"));
            }
            else
            {
                res &= ((_deviceType.Length == 0) || (_deviceType.Equals(file.deviceType)));
            }
            res &= ((_poRefference.Length == 0) || (_poRefference.Equals(file.referenceNumber)));

            // The location is looked up inside the shipper's company, so when the shipper id is
            // not found, a set shipping-location criterion fails even if another company has a
            // location by that name.
            var tempCompany = _dictionary.FindCompanyById(file.Shipper);
            res &= ((_shipper.Length == 0) || ((tempCompany != null) && tempCompany.CompanyName.Equals(_shipper)));
            var tempLocation = tempCompany == null ? null : tempCompany.FindLocationById(file.ShippingLocation);
            res &= ((_shippingLocation.Length == 0) || ((tempLocation != null) && (tempLocation.LocationName.Equals(_shippingLocation))));

            // The destination DC is looked up within the customer's company, on the same pattern
            // as shipper and shipping location.
            tempCompany = _dictionary.FindCompanyById(file.Customer);
            res &= ((_customer.Length == 0) || ((tempCompany != null) && tempCompany.CompanyName.Equals(_customer)));
            tempLocation = tempCompany == null ? null : tempCompany.FindLocationById(file.DestinationDC);
            res &= ((_destinationDC.Length == 0) || ((tempLocation != null) && (tempLocation.LocationName.Equals(_destinationDC))));

            tempCompany = _dictionary.FindCompanyById(file.Carrier);
            res &= ((_carrier.Length == 0) || ((tempCompany != null) && tempCompany.CompanyName.Equals(_carrier)));

            // Passes when any one commodity on the file resolves to the chosen name; a file with
            // no commodities fails a set commodity criterion.
            bool subOr = (_commodity.Length == 0);
            if (!subOr)
                foreach (SmallCommodityItem smallItem in file.Commodities)
                {
                    CommodityItem commodity = _dictionary.FindCommodityById(smallItem);
                    subOr |= ((commodity != null) && commodity.CommodityName.Equals(_commodity));
                }
            res &= subOr;
            res &= CheckDateRange(file.DownloadedDate, _downloadedDate);
            res &= CheckDateRange(file.startDateTime, _startedDate);
            // A set express batch must equal BatchDownloaded exactly, time of day included, unlike
            // the day-only date ranges.
            res &= ((_expressBatch == new DateTime()) || (_expressBatch == file.BatchDownloaded));
            return res;
        }

        /// <summary>
        /// SelectedRecords is not checked, so a filter can report empty while InSelectedRecords
        /// still narrows the files.
        /// </summary>
        public bool IsEmpty()
        {
            bool res = true;
            res &= (_serialNumber == "");
            res &= (_deviceType == "");
            res &= (_poRefference == "");
            res &= (_shipper == "");
            res &= (_shippingLocation == "");
            res &= (_customer == "");
            res &= (_destinationDC == "");
            res &= (_carrier == "");
            res &= (_commodity == "");
            res &= (_downloadedDate.IsEmpty());
            res &= (_startedDate.IsEmpty());
            res &= (_expressBatch == new DateTime());
            return res;
        }
    }
}
