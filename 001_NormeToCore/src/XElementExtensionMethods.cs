using System.Xml.Linq;

namespace NormeTo.Core
{
	public static class XElementExtensionMethods
	{
		/// <summary>
		/// The value of the element's attribute with the given name, or null if the element has no such attribute.
		/// </summary>
		public static string GetAttributeValueOrDefault(this XElement element, string attributeName)
		{
			// A null element also gives null. The string name becomes an XName with no namespace,
			// so a namespaced attribute never matches.
			return element?.Attribute(attributeName)?.Value;
		}
	}
}
