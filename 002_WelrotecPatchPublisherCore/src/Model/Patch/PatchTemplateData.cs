/*
 * Holds a template name and the numeric template ids parsed from text.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class PatchTemplateData
    {
        public PatchTemplateData(string templateId, string templateName)
        {
            // Splits on single spaces and parses each piece, so "3 7" gives [3, 7]; a doubled
            // space or a non-digit makes int.Parse throw.
            template_id = System.Array.ConvertAll(templateId.Split(' '), int.Parse); 
            template_name = templateName;
        }
        public int[] template_id { get; set; }
        public string template_name { get; set; }
    }
}
