/*
 * Carries the details of a recorder set up before use: a date, customer, destination, shipper,
 * shipping location and carrier as SmallItem values. It also holds a list of commodities, a PO,
 * comments and a tracking code. Every member is a plain get/set with no checks, so any of them may
 * stay unset.
 */
using System;
using CustomerClasses.Domain.Dictionaries;

namespace CustomerClasses.Domain
{
	[Serializable]
	public class PreRegisteredRecorder
	{
		/// <summary>
		/// Until set this is DateTime.MinValue, the default for a DateTime field.
		/// </summary>
		private DateTime _preRegisteredDate;
		private SmallItem _customer;
		private SmallItem _destinationDC;
		private SmallItem _shipper;
		private SmallItem _shippingLocation;
		private SmallItem _carrier;
		/// <summary>
		/// Null until assigned; the class never creates the array itself.
		/// </summary>
		private SmallCommodityItem[] _commodities;
		private string _po;
		private string _comments;
		private string _trackingCode;

		public DateTime PreRegisteredDate
		{
			get { return _preRegisteredDate; }
			set { _preRegisteredDate = value; }
		}

		public SmallItem Customer
		{
			get { return _customer; }
			set { _customer = value; }
		}

		public SmallItem DestinationDC
		{
			get { return _destinationDC; }
			set { _destinationDC = value; }
		}

		public SmallItem Shipper
		{
			get { return _shipper; }
			set { _shipper = value; }
		}

		public SmallItem ShippingLocation
		{
			get { return _shippingLocation; }
			set { _shippingLocation = value; }
		}

		public SmallItem Carrier
		{
			get { return _carrier; }
			set { _carrier = value; }
		}

		public SmallCommodityItem[] Commodities
		{
			get { return _commodities; }
			set { _commodities = value; }
		}

		public string PO
		{
			get { return _po; }
			set { _po = value; }
		}

		public string Comments
		{
			get { return _comments; }
			set { _comments = value; }
		}

		public string TrackingCode
		{
			get { return _trackingCode; }
			set { _trackingCode = value; }
		}
	}
}
