/*
 * Names the template whose details are being requested and tags the request with its data type.
 */
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    /// <summary>
    /// Request context for template detail api
    /// </summary>
    public class SvmTemplateDataRequestContext : ISvmDataRequestContext
    {
        /// <summary>
        /// Always TemplateDetail. It has a public getter and no JsonIgnore, so Newtonsoft writes it
        /// under its property name next to template_id.
        /// </summary>
        public SvmDataRequestType DataRequestType => SvmDataRequestType.TemplateDetail;

        /// <summary>
        /// Template Id - the unique identifier of a component r1,r2,etc
        /// </summary>
        [JsonProperty("template_id")]
        public string TemplateId { get; private set; }

        /// <summary>
        /// The id can be set only here because the setter is private.
        /// </summary>
        public SvmTemplateDataRequestContext(string templateId)
        {
            TemplateId = templateId;
        }
    }
}
