/*
 * Wraps a data element in an xkolb element with optional seq and crc children. The checksum is
 * either written as given or, for the WebTransactionSegment.Checksum marker, computed here over
 * the document.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml.Linq;

namespace NormeTo.Core
{
	/// <summary>
	/// The function-specific XML of an XKOLB request: the enclosed document, framed by the request's sequence number
	/// and a CRC-32 checksum over the document.
	/// </summary>
	public class DEEncapsulation
	{
		private readonly object _sequenceNumber;
		private readonly DEElement _document;
		private readonly object _checksum;

		public DEEncapsulation(object sequenceNumber, DEElement document, object checksum)
		{
			ArgAssertion.AssertArgumentIsNotNull(document, nameof(document));

			_sequenceNumber = sequenceNumber;
			_document = document;
			_checksum = checksum;
		}

		public XElement ToXml()
		{
			XElement document = _document.ToXml();
			// The marker is matched by reference; the CRC runs over the unformatted UTF-8 XML and
			// is written as eight upper-case hex digits.
			object checksum = _checksum == WebTransactionSegment.Checksum
				? Crc32(Encoding.UTF8.GetBytes(document.ToString(SaveOptions.DisableFormatting))).ToString("X8", CultureInfo.InvariantCulture)
				: _checksum;

			// A null sequence number or checksum leaves its element out.
			return new XElement("xkolb",
				_sequenceNumber == null ? null : new XElement("seq", Convert.ToString(_sequenceNumber, CultureInfo.InvariantCulture)),
				document,
				checksum == null ? null : new XElement("crc", Convert.ToString(checksum, CultureInfo.InvariantCulture)));
		}

		private static uint Crc32(byte[] data)
		{
			// Bitwise reflected CRC-32: all bits are set at the start and inverted at the end, so
			// empty data gives 00000000.
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}

			return ~crc;
		}
	}
}
