/*
 * Text input filters that return null for "leave unchanged" or a replacement string; the multi
 * filter chains them, feeding each filter the latest replacement in list order.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
	public class MaxLengthTextInputFilter : ITextInputFilter
	{
		readonly int maxLength;

		public MaxLengthTextInputFilter(int maxLength)
		{
			this.maxLength = maxLength;
		}

		public string FilterInput(string prefix, string input, string postfix, string replacedText)
		{
			// Rejects the whole edit by replacing it with an empty string, e.g. max 5, "ab" +
			// "cde" + "f" is 6 long and yields "".
			if ((prefix + input + postfix).Length > maxLength)
				return string.Empty;
			return null;
		}
	}

	public class MultiTextInputFilter : ITextInputFilter
	{
		readonly IList<ITextInputFilter> inputFilter;

		public MultiTextInputFilter(IList<ITextInputFilter> inputFilter)
		{
			this.inputFilter = inputFilter;
		}

		public string FilterInput(string prefix, string input, string postfix, string replacedText)
		{
			string output = null;
			using (IEnumerator<ITextInputFilter> enumerator = this.inputFilter.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					output = enumerator.Current.FilterInput(prefix, input, postfix, replacedText);
					if (output != null)
						input = output;
				}
			}
			// Returns the original input when every filter returned null.
			return input;
		}
	}
}
