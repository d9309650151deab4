namespace NormeTo.Core
{
	/// <summary>
	/// A single input value handed to the view model that is shown.
	/// </summary>
	public class ParameterInput<T>
	{
		public ParameterInput()
		{
		}

		public ParameterInput(T value)
		{
			Value = value;
		}

		public T Value { get; set; }
	}
}
