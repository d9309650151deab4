using SQLite;

namespace NormeTo.Core
{
	/// <summary>
	/// How an account is shown in the finances overview: its position and whether it is visible.
	/// </summary>
	public class AccountViewConfig : BaseDatabaseObject, IWeightable
	{
		public AccountViewConfig()
		{
			// New configs start visible, with Weight 0.
			IsVisible = true;
		}

		public AccountViewConfig(Account account) : this()
		{
			// The account must already have an Id. Value throws InvalidOperationException when it
			// is null.
			AccountId = account.Id.Value;
		}

		[PrimaryKey]
		public int AccountId { get; set; }

		public bool IsVisible { get; set; }

		public int Weight { get; set; }
	}
}
