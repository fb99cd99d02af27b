/*
 * Plain data holder for one recorder's tracking code, PO, destination, trip flag and serial
 * number. ZipCompressor serializes arrays of it with XmlSerializer under the entry name
 * ExistingTrips.
 */
using System;
using System.Xml.Serialization;

namespace CustomerClasses.Domain.Dictionaries
{
    [Serializable]
    public class ExistingRecorderDataItem
    {
        private string _trackingCode;
        private string _po;
        private string _destination;
        private bool _isIMATTrip;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public ExistingRecorderDataItem()
        {
        }

        public string TrackingCode
        {
            get { return _trackingCode; }
            set { _trackingCode = value; }
        }

        public string PO
        {
            get { return _po; }
            set { _po = value; }
        }

        public string Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        public bool IsIMATTrip
        {
            get { return _isIMATTrip; }
            set { _isIMATTrip = value; }
        }

        public long SerialNumber { get; set; }
    }
}
