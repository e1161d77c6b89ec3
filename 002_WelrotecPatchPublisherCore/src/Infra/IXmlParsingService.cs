/*
 * Wraps System.Xml.Linq lookups by name. A caller loads an XDocument from a file, gets elements
 * from it or from other elements, reads or changes attributes, and saves the document.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Welrotec.PatchPublisher.Core.Infra
{
    public interface IXmlParsingService
    {
        XDocument GetDocumentFromFile(string file);
        XElement GetElementByName(XDocument document, string name);
        XElement GetElementFromElementByName(XElement document, string name);
        string GetAttributeValueByName(XElement element, string name);
        /// <summary>
        /// Despite its name, this takes the XAttribute itself, so the caller first gets it with
        /// GetAttributeByName.
        /// </summary>
        void SetAttributeValueByName(XAttribute attribute, string value);
        XAttribute GetAttributeByName(XElement element, string name);

        /// <summary>
        /// Returns every matching element, while GetElementByName and GetElementFromElementByName
        /// return a single one.
        /// </summary>
        IEnumerable<XElement> GetElementsByName(XElement element, string name);
        IEnumerable<XElement> GetElementsFromDocuments(XDocument doc, string name);
        void SaveDocumentToFile(XDocument doc, string file);
    }
}
