namespace NormeTo.Core
{
	/// <summary>
	/// The account chosen as a filter in the post box and the debit list; without an account every account is shown.
	/// </summary>
	public class AccountFilterOption
	{
		public enum Option
		{
			All,
			ByAccount
		}

		public AccountFilterOption() : this(null)
		{
		}

		public AccountFilterOption(Account accountForFilter)
		{
			AccountForFilter = accountForFilter;
			// Filter is derived only here. Setting AccountForFilter afterwards does not update
			// Filter.
			Filter = accountForFilter == null ? Option.All : Option.ByAccount;
		}

		public Account AccountForFilter { get; set; }

		public Option Filter { get; set; }
	}
}
