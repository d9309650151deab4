/*
 * Holds one point of interest: its location, contact details, opening information and service
 * flags, as a row that SQLite can store through BaseDatabaseObject. Each property reads and writes
 * its own private field with no checks. The one exception is DateOfLastSync, whose setter converts
 * the value before storing it.
 */
using System;
using SQLite;

namespace NormeTo.Core
{
	public class PointOfInterest : BaseDatabaseObject
	{
		/// <summary>
		/// Nullable, so an object can exist with no key value at all.
		/// </summary>
		private int? _id;
		private PointOfInterestType _type;
		private string _name;
		private string _email;
		/// <summary>
		/// Longitude and latitude are stored as given, because no setter checks their range.
		/// </summary>
		private double _longitude;
		private double _latitude;
		private string _address;
		private string _phoneNumber;
		private string _openingTimes;
		private string _adviceHours;
		private string _equipment;
		private string _details;
		private string _textPhone;
		private bool _canDeposit;
		private bool _canDispense;
		private bool _hasPrinter;
		private bool _hasWlan;
		private bool _disabilityAccess;
		private string _storeId;
		private string _logoUrl;
		/// <summary>
		/// Nullable, so the absence of a value is kept apart from zero minutes.
		/// </summary>
		private int? _minutesUntilClose;
		/// <summary>
		/// Holds DateTime.MinValue until DateOfLastSync is first assigned.
		/// </summary>
		private DateTime _dateOfLastSync;

		public PointOfInterest ()
		{
		}

		/// <summary>
		/// With the sqlite-net PrimaryKey attribute, Id becomes the table's key column. Properties
		/// without attributes map to columns by their names.
		/// </summary>
		[PrimaryKey]
		public int? Id
		{
			get{ return _id; }
			set{ _id = value; }
		}

		public PointOfInterestType Type
		{ 
			get{ return _type; }
			set{ _type = value; }
		}

		public string Name
		{ 
			get{ return _name; }
			set{ _name = value; }
		}

		public string Email
		{ 
			get{ return _email; }
			set{ _email = value; }
		}

		public double Longitude
		{ 
			get{ return _longitude; }
			set{ _longitude = value; }
		}

		public double Latitude
		{ 
			get{ return _latitude; }
			set{ _latitude = value; }
		}

		public string Address
		{ 
			get{ return _address; }
			set{ _address = value; }
		}

		public string PhoneNumber
		{ 
			get{ return _phoneNumber; }
			set{ _phoneNumber = value; }
		}

		public string OpeningTimes
		{ 
			get{ return _openingTimes; }
			set{ _openingTimes = value; }
		}

		public string AdviceHours
		{ 
			get{ return _adviceHours; }
			set{ _adviceHours = value; }
		}

		public string Equipment
		{ 
			get{ return _equipment; }
			set{ _equipment = value; }
		}

		public string Details
		{ 
			get{ return _details; }
			set{ _details = value; }
		}

		public string TextPhone
		{ 
			get{ return _textPhone; }
			set{ _textPhone = value; }
		}

		public bool CanDeposit
		{ 
			get{ return _canDeposit; }
			set{ _canDeposit = value; }
		}

		public bool CanDispense
		{ 
			get{ return _canDispense; }
			set{ _canDispense = value; }
		}

		public bool HasPrinter
		{ 
			get{ return _hasPrinter; }
			set{ _hasPrinter = value; }
		}

		public bool HasWlan
		{ 
			get{ return _hasWlan; }
			set{ _hasWlan = value; }
		}

		public bool DisabilityAccess
		{ 
			get{ return _disabilityAccess; }
			set{ _disabilityAccess = value; }
		}

		public string StoreId
		{ 
			get{ return _storeId; }
			set{ _storeId = value; }
		}

		public string LogoUrl
		{ 
			get{ return _logoUrl; }
			set{ _logoUrl = value; }
		}

		public int? MinutesUntilClose
		{ 
			get{ return _minutesUntilClose; }
			set{ _minutesUntilClose = value; }
		}

		public DateTime DateOfLastSync
		{ 
			get{ return _dateOfLastSync;}
			// Every assignment goes through ToDateTimeInUtc with DateTimeKind.Utc. The getter
			// therefore returns the converted value, not necessarily the one that was assigned.
			set{ _dateOfLastSync = value.ToDateTimeInUtc(DateTimeKind.Utc);}
		}
	}
}
