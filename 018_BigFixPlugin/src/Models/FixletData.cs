/*
 * Models a BES Fixlet document as a tree of classes whose JSON property names follow Json.NET's
 * XML-conversion convention. Under that convention "?xml" is the declaration, names starting with
 * "@" become attributes, and "#text" becomes element text. Every nested node is created with
 * defaults, so a new FixletData already has a declaration, a BES root with schema attributes, and
 * a Fixlet containing a MIME field and a default action. Callers fill in the Fixlet's title,
 * relevance and source fields.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BigFixPlugin.Models
{
    public class FixletData
    {
        [JsonProperty("?xml")]
        public XmlDeclareNode xmlNode = new XmlDeclareNode();

        [JsonProperty("BES")]
        public BESNode besNode = new BESNode();
    }

    public class XmlDeclareNode
    {
        [JsonProperty("@version")]
        public string version = "1.0";

        [JsonProperty("@encoding")]
        public string encoding = "utf-8";
    }

    public class BESNode
    {
        /// <summary>
        /// The "@" prefix makes these attributes of the BES element rather than child elements.
        /// </summary>
        [JsonProperty("@xmlns:xsi")]
        public string xmlns = "http://www.w3.org/2001/XMLSchema-instance";

        [JsonProperty("@xsi:noNamespaceSchemaLocation")]
        public string xsi = "BES.xsd";

        [JsonProperty("Fixlet")]
        public FixletNode fixletNode = new FixletNode();
    }

    public class FixletNode
    {
        [JsonProperty("Title")]
        public string Title;

        [JsonProperty("Description")]
        public string Description;

        /// <summary>
        /// As a list, each string becomes its own Relevance element in the converted XML, in list
        /// order.
        /// </summary>
        [JsonProperty("Relevance")]
        public IList<string> Relevance;

        [JsonProperty("Category")]
        public string Category;

        /// <summary>
        /// DownloadSize is a long, matching the summed file sizes that Publish computes.
        /// </summary>
        [JsonProperty("DownloadSize")]
        public long DownloadSize;

        [JsonProperty("Source")]
        public string Source;

        [JsonProperty("SourceID")]
        public string SourceID;

        [JsonProperty("SourceReleaseDate")]
        public string SourceReleaseDate;

        [JsonProperty("SourceSeverity")]
        public string SourceSeverity;

        [JsonProperty("CVENames")]
        public string CVENames;

        [JsonProperty("SANSID")]
        public string SANSID;

        [JsonProperty("Domain")]
        public string Domain;

        [JsonProperty("MIMEField")]
        public MIMEField MIMEField = new MIMEField();

        [JsonProperty("DefaultAction")]
        public DefaultActionNode DefaultAction = new DefaultActionNode();
    }

    public class MIMEField
    {
        [JsonProperty("Name")]
        public string Name = "x-fixlet-modification-time";

        /// <summary>
        /// This modification-time value is a fixed constant and is not updated when a Fixlet is
        /// built.
        /// </summary>
        [JsonProperty("Value")]
        public string Value = "Wed, 09 Oct 2019 02:53:39 +0000";
    }

    public class DefaultActionNode
    {
        [JsonProperty("@ID")]
        public string ID = "Action1";

        [JsonProperty("Description")]
        public DescriptionNode Description = new DescriptionNode();

        [JsonProperty("ActionScript")]
        public ActionScriptNode ActionScript = new ActionScriptNode();

        [JsonProperty("SuccessCriteria")]
        public ActionSuccessCriteriaNode ActionSuccessCriteria = new ActionSuccessCriteriaNode();
    }

    public class DescriptionNode
    {
        [JsonProperty("PreLink")]
        public string PreLink = "Click ";

        [JsonProperty("Link")]
        public string Link = "here";

        [JsonProperty("PostLink")]
        public string PostLink = " to deploy this action.";
    }

    public class ActionScriptNode
    {
        [JsonProperty("@MIMEType")]
        public string MIMEType = "application/x-Fixlet-Windows-Shell";

        /// <summary>
        /// The "#text" key puts this string inside ActionScript as text content, next to the
        /// MIMEType attribute. Until replaced, the text holds a placeholder comment.
        /// </summary>
        [JsonProperty("#text")]
        public string text = "// Enter your action script here";
    }

    public class ActionSuccessCriteriaNode
    {
        /// <summary>
        /// Serialises as an Option attribute on SuccessCriteria.
        /// </summary>
        [JsonProperty("@Option")]
        public string Option = "OriginalRelevance";
    }
}
