/*
 * Account-specific name selection view model that only passes the data container service to its
 * base.
 */
namespace NormeTo.Core
{
	public class AccountNameSelectionViewModel : AbstractNameSelectionViewModel
	{
		public AccountNameSelectionViewModel(IDataContainerService dataContainerService) : base(dataContainerService) {}
	}
}
