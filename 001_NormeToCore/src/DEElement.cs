using System.Linq;
using System.Xml.Linq;

namespace NormeTo.Core
{
	/// <summary>
	/// A named data element of an XKOLB request; its children are texts or nested elements (null children are left out).
	/// </summary>
	public class DEElement
	{
		private readonly object[] _children;

		public DEElement(string name, params object[] children)
		{
			ArgAssertion.AssertArgumentIsNotNull(name, nameof(name));

			Name = name;
			// Null children are dropped, and the kept children are copied into this element's own
			// array.
			_children = (children ?? new object[0]).Where(child => child != null).ToArray();
		}

		public string Name { get; private set; }

		/// <summary>The text of the element (its text children joined).</summary>
		public string Text
		{
			// Nested elements are skipped: children "a", an element and "b" give "ab".
			get { return string.Concat(_children.OfType<string>()); }
		}

		public XElement ToXml()
		{
			// Any child that is not an element becomes text through ToString.
			return new XElement(Name, _children.Select(child => child is DEElement element ? (object)element.ToXml() : child.ToString()));
		}
	}
}
