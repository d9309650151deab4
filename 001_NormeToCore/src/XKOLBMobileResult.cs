using System.Collections.Generic;

namespace NormeTo.Core
{
	/// <summary>
	/// Plain holder with no checks: any property can be set to anything, and each list stays null,
	/// not empty, until it is set.
	/// </summary>
	public class XKOLBMobileResult
	{
		/// <summary>
		/// Null means no count was supplied, which is different from zero unread documents.
		/// </summary>
		int? _unreadDocuments;
		List<string> _cashPayoutIbans;
		List<string> _cashPaymentIbans;
		bool _telephoneBankingEnabled;
		bool _telephoneBankingHighlighted;
		bool _cardManagementEnabled;
		bool _cardManagementHighlighted;
		List<CustomerElementSummary> _customerElementsSummary;

		public class CustomerElementSummary
		{
			public string CustomerNumber { get; set; }
			public bool Active { get; set; }
			public bool Subscribed { get; set; }
			public string Service { get; set; }
			public string IOSBadgeMode { get; set; }
		}

		/// <summary>
		/// The getter returns the stored list itself, so a caller that adds to it changes this
		/// object.
		/// </summary>
		public List<CustomerElementSummary> CustomerElementsSummary
		{
			get { return _customerElementsSummary; }
			set { _customerElementsSummary = value; }
		}

		public int? UnreadDocuments
		{
			get { return _unreadDocuments; }
			set { _unreadDocuments = value; }
		}

		public List<string> CashPayoutIbans 
		{
			get { return _cashPayoutIbans; }
			set { _cashPayoutIbans = value; }
		}

		public List<string> CashPaymentIbans 
		{
			get { return _cashPaymentIbans; }
			set { _cashPaymentIbans = value; }
		}

		public bool TelephoneBankingEnabled 
		{
			get { return _telephoneBankingEnabled; }
			set { _telephoneBankingEnabled = value; }
		}

		public bool TelephoneBankingHighlighted 
		{
			get { return _telephoneBankingHighlighted; }
			set { _telephoneBankingHighlighted = value; }
		}

		public bool CardManagementEnabled 
		{
			get { return _cardManagementEnabled; }
			set { _cardManagementEnabled = value; }
		}

		public bool CardManagementHighlighted 
		{
			get { return _cardManagementHighlighted; }
			set { _cardManagementHighlighted = value; }
		}
	}
}
