using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace IntuneMacPlugin.Extraction
{
    /// <summary>
    /// This class stores the pList Data for each file 
    /// </summary>
    public sealed class PList
    {
        private XDocument plist;

        /// <summary>
        /// Default Constructor 
        /// </summary>
        public PList()
        { }

        /// <summary>
        /// PList read from file
        /// </summary>
        /// <param name="file"></param>
        public PList(string file)
        {
            LoadPlist(file);
        }

        public bool IsValidFile
        {
            get { return plist == null ? false : true; }
        }

        private Dictionary<string, object> _featureList { get; set; }

        public bool ResetToPlist(string file)
        {
            return LoadPlist(file);
        }
        /// <summary>
        /// This method loads the file 
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool LoadPlist(string file)
        {
            // A missing file returns false while leaving the previous document and keys in place,
            // so a reused instance can answer from the old file.
            if (!File.Exists(file))
                return false;
            try
            {
                _featureList = new Dictionary<string, object>();
                plist = XDocument.Load(file);

                // Load all the elements and populate them in the FeatureList dictionary
                foreach (var el in plist.Root.Element("dict").Elements())
                {
                    if (el.Name.LocalName != "key")
                        continue;
                    {
                        var nextEl = el.NextNode as XElement;

                        if (nextEl == null)
                            continue;

                        _featureList.Add(el.Value, nextEl);
                    }
                }
            }
            catch
            {
                // A parse failure leaves plist set to any earlier document, so IsValidFile can
                // still be true.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Determines if pList file has the required keys 
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public bool ValidatePlist(string[] keys)
        {
            foreach (string key in keys)
                if (string.IsNullOrEmpty(GetValueByKey(key)))
                    return false;
            return true;
        }
        /// <summary>
        /// Gets the value of a derived XMLPropertyType object for the key passed 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetValueByKey(string key)
        {
            object value;
            if (IsValidFile)
            {
                if (_featureList.TryGetValue(key, out value))
                {
                    // For nested dict or array values, XElement.Value joins all the descendant
                    // text.
                    return ((XElement)value).Value;
                }
            }
            return null;
        }
        /// <summary>
        /// This function is to fetch the plist xml values for the child components 
        /// provided string doesnt follow XML standards
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetValueFromChildren(string xml)
        {
            List<KeyValuePair<string, string>> data = new List<KeyValuePair<string, string>>();
            XDocument xde = XDocument.Load(xml);
            return data;
        }
        /// <summary>
        /// This function checks all the keys to determine of the key exists
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public bool IsKeyPresent(string keyValue)
        {
            // This searches every descendant, nested keys included, unlike GetValueByKey, which
            // sees top-level keys only. It throws if no file has loaded.
            var results = plist.Descendants().Where(x => x.Name.LocalName == "key" && x.Value == keyValue);

            if (results != null && results.Count() > 0)
                return true;
            return false;
        }
    }
}
