namespace NormeTo.Core
{
	/// <summary>
	/// A single value handed to the view model that is shown (used for menus opened from another view model).
	/// </summary>
	public class NavigationViewModelParameter<T>
	{
		/// <summary>
		/// The parameterless constructor plus a settable Value lets the value be assigned after
		/// construction.
		/// </summary>
		public NavigationViewModelParameter()
		{
		}

		public NavigationViewModelParameter(T value)
		{
			Value = value;
		}

		public T Value { get; set; }
	}
}
