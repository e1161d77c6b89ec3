/*
 * Describes what to unsubscribe from for a given view type, either by one id or by a template id
 * and name. Each constructor sets only its own fields and leaves the others null, so which fields
 * are null shows which form was built.
 */
namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class PatchUnsubscriptionData
    {
        public PatchUnsubscriptionData(string vpmId,
            PatchViewType patchViewType)
        {
            VpmId = vpmId;
            PatchViewType = patchViewType;
        }

        public PatchUnsubscriptionData(string templateId,
            string templateName,
             PatchViewType patchViewType)
        {
            TemplateId = templateId;
            TemplateName = templateName;
            PatchViewType = patchViewType;
        }

        public string VpmId { get; set; }

        public string TemplateId { get; set; }

        public string TemplateName { get; set; }

        public PatchViewType PatchViewType { get; set; }
    }
}
