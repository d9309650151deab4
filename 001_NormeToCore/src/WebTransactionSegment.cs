using System;
using System.Text;
using System.Xml.Linq;
using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// Writes data elements into an XKOLB segment.
	/// </summary>
	public delegate void XkolbDataElementWriter(params object[] dataElements);

	/// <summary>
	/// An XKOLB request segment under construction. <c>segment["XKOLB"](...)</c> writes its data elements:
	/// a <see cref="DEElement"/> becomes a plain data element, a <see cref="DEBinary"/> a binary one and a
	/// <see cref="DEEncapsulation"/> the XML of "FunktionsspezifischeDaten"; null elements are left out.
	/// </summary>
	public class WebTransactionSegment
	{
		private const string FunctionSpecificDataElementName = "FunktionsspezifischeDaten";

		/// <summary>Stands for the checksum that a <see cref="DEEncapsulation"/> computes over the data it encloses.</summary>
		public static readonly object Checksum = new object();

		/// <summary>
		/// Holds a single segment whose type is the action name. All data elements are written at
		/// index 1.
		/// </summary>
		private readonly BACSegment _segment;

		public WebTransactionSegment(string action, int sequenceNumber, string clientName, string clientVersion)
		{
			// The action passed in becomes the segment type, which the indexer checks keys
			// against.
			_segment = new BACSegment(action, 1);
			_segment.SetDEString("Clientname", 1, clientName);
			_segment.SetDEString("Clientversion", 1, clientVersion);
			SEQ = sequenceNumber;
		}

		/// <summary>The sequence number of this request.</summary>
		public object SEQ { get; private set; }

		/// <summary>The checksum of the enclosed data (computed when it is written).</summary>
		public object CRC
		{
			// A shared marker object, not a computed value. The same instance is returned for
			// every segment.
			get { return Checksum; }
		}

		public XkolbDataElementWriter this[string action]
		{
			get
			{
				// Only the segment's own type is accepted. The comparison is ordinal and
				// case-sensitive.
				if (action != _segment.Type)
				{
					throw new ArgumentException($"The segment is a {_segment.Type} segment, not {action}.", nameof(action));
				}

				return WriteDataElements;
			}
		}

		public static implicit operator BACSegment(WebTransactionSegment webTransactionSegment)
		{
			// A null wrapper converts to a null BACSegment instead of throwing.
			return webTransactionSegment?._segment;
		}

		private void WriteDataElements(params object[] dataElements)
		{
			foreach (var dataElement in dataElements)
			{
				if (dataElement == null)
				{
					continue;
				}

				if (dataElement is DEElement element)
				{
					_segment.SetDEString(element.Name, 1, element.Text);
				}
				else if (dataElement is DEBinary binary)
				{
					_segment.SetDEBinary(binary.Name, 1, binary.Data);
				}
				else if (dataElement is DEEncapsulation encapsulation)
				{
					// Written as Latin-1. Characters outside ISO-8859-1 are encoded as replacement
					// characters.
					_segment.SetDEBinary(FunctionSpecificDataElementName, 1, Encoding.GetEncoding("ISO-8859-1").GetBytes(encapsulation.ToXml().ToString(SaveOptions.DisableFormatting)));
				}
				else
				{
					// Elements before the unsupported one have already been written when this
					// throws.
					throw new ArgumentException($"Unsupported data element of type {dataElement.GetType().Name}.", nameof(dataElements));
				}
			}
		}
	}
}
