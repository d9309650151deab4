namespace NormeTo.Core
{
	/// <summary>
	/// A single value handed to the view model that is shown.
	/// </summary>
	public class NavigationParameter<T>
	{
		public NavigationParameter()
		{
		}

		public NavigationParameter(T value)
		{
			Value = value;
		}

		public T Value { get; set; }
	}
}
