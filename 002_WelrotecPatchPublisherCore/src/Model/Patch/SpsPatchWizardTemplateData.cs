/*
 * Adds a template id and name plus two string flags to the base wizard package data; the flags
 * stay strings, so callers compare text rather than booleans.
 */
using Newtonsoft.Json;
namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SpsPatchWizardTemplateData : SpsPatchWizardPackageData
    {
        [JsonProperty("templateId")]
        public string TemplateId { get; set; }

        [JsonProperty("templateName")]
        public string TemplateName { get; set; }

        [JsonProperty("disregard_arc")]
        public string DisregardArc { get; set; }

        [JsonProperty("is_autodeploy")]
        public string IsAutoDeploy { get; set; }
    }
}
