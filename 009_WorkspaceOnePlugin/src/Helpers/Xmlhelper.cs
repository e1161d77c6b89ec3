/*
 * Finds XML elements by local name, qualifying names with the namespace given at construction when
 * one is set.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace WorkspaceOnePlugin.Helpers
{
	internal class XmlHelper
	{
		private readonly XNamespace _docNamespace;

		public XmlHelper(XNamespace docNameSpace)
		{
			_docNamespace = docNameSpace;
		}

		internal IEnumerable<XElement> GetDescendants(XDocument doc, string element)
		{
			// A null namespace means elements are matched by their unqualified names.
			if (_docNamespace != null)
				return doc.Descendants(_docNamespace + element);

			return doc.Descendants(element);
		}

		private string GetElementValue(XElement element, string elementName, bool noNamespace = false)
		{
			// noNamespace forces a bare-name lookup, and a missing child yields an empty string
			// instead of null.
			var foundItem = element.Element(noNamespace ? elementName : _docNamespace + elementName);

			if (foundItem == null)
				   return string.Empty;

			return foundItem.Value;
		}
	}
}
