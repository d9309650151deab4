namespace NormeTo.Core
{
	/// <summary>
	/// A remittance template as shown in the templates list.
	/// </summary>
	public class TemplatesListViewItem : ViewItem
	{
		public TemplatesListViewItem(RemittanceTemplate remittanceTemplate)
		{
			RemittanceTemplate = remittanceTemplate;
		}

		public RemittanceTemplate RemittanceTemplate { get; private set; }

		public string DisplayName
		{
			get { return string.IsNullOrEmpty(RemittanceTemplate.Name) ? RemittanceTemplate.RecipientName : RemittanceTemplate.Name; }
		}

		public string RecipientName
		{
			get { return RemittanceTemplate.RecipientName; }
		}

		public string IntendedUse
		{
			get { return RemittanceTemplate.IntendedUse; }
		}

		public decimal Amount
		{
			get { return RemittanceTemplate.Amount; }
		}

		public string AmountDisplayString
		{
			get { return RemittanceTemplate.Amount.ToAmountStringWithCurrencySymbol(RemittanceTemplate.Currency.DisplayString); }
		}
	}
}
