using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace NormeTo.Core
{
	public static class Xml
	{
		public static class SerializerExtensions
		{
			/// <summary>
			/// Reads an XML document into a new T: each public settable property of T takes the root element or the
			/// root's child element of the same name (case is ignored); an XElement property takes the element itself,
			/// other properties its text.
			/// </summary>
			public static T FromXml<T>(string xml) where T : new()
			{
				ArgAssertion.AssertArgumentIsNotNull(xml, nameof(xml));

				// like XmlSerializer, only the root element is read (callers may pass trailing end tags after it)
				XElement root;
				using (var reader = System.Xml.XmlReader.Create(new System.IO.StringReader(xml), new System.Xml.XmlReaderSettings { ConformanceLevel = System.Xml.ConformanceLevel.Fragment }))
				{
					// MoveToContent skips the declaration, comments and whitespace so ReadFrom
					// starts on the root; if the first content is text, the cast throws
					// InvalidCastException.
					reader.MoveToContent();
					root = (XElement)XNode.ReadFrom(reader);
				}
				var result = new T();

				// A property with no matching element keeps the value new T() gave it.
				foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
				{
					// The root wins over a child of the same name. Only direct children are
					// searched, and among several matches the first is used.
					XElement element = IsNamed(root, property.Name)
						? root
						: root.Elements().FirstOrDefault(child => IsNamed(child, property.Name));

					if (element == null)
					{
						continue;
					}

					// For a nullable target the text converts to the underlying type: "42" into
					// int? gives 42. Invariant culture reads "1.5" the same on any locale. Text
					// that can't convert, including empty text for a number, throws.
					object value = property.PropertyType == typeof(XElement)
						? element
						: Convert.ChangeType(element.Value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType, CultureInfo.InvariantCulture);

					property.SetValue(result, value);
				}

				return result;
			}

			private static bool IsNamed(XElement element, string name)
			{
				return string.Equals(element.Name.LocalName, name, StringComparison.OrdinalIgnoreCase);
			}
		}
	}
}
