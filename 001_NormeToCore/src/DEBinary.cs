/*
 * Decodes a named BASE64 data element and checks it against its optional encoding and length
 * elements. Bad BASE64 text or a mismatch throws, so an instance always holds the decoded bytes.
 */
using System;
using System.Globalization;

namespace NormeTo.Core
{
	/// <summary>
	/// A binary data element of an XKOLB request, given as BASE64 text with its decoded length.
	/// </summary>
	public class DEBinary
	{
		private const string Base64Encoding = "BASE64";

		public DEBinary(string name, string base64Data, DEElement length, DEElement encoding)
		{
			ArgAssertion.AssertArgumentIsNotNull(name, nameof(name));
			ArgAssertion.AssertArgumentIsNotNull(base64Data, nameof(base64Data));

			// A missing encoding element is taken as BASE64, and the name is compared ignoring
			// case.
			if (encoding != null && !string.Equals(encoding.Text, Base64Encoding, StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException($"Unsupported encoding '{encoding.Text}' of data element {name}.", nameof(encoding));
			}

			Name = name;
			Data = Convert.FromBase64String(base64Data);

			// Compared as invariant decimal text: 4 BASE64 characters without padding give 3
			// bytes, so the length text must be exactly "3".
			if (length != null && length.Text != Data.Length.ToString(CultureInfo.InvariantCulture))
			{
				throw new ArgumentException($"Data element {name} has {Data.Length} bytes, not {length.Text}.", nameof(length));
			}
		}

		public string Name { get; private set; }

		public byte[] Data { get; private set; }
	}
}
