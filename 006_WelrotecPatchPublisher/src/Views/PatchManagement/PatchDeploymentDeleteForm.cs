/*
 * Asks to confirm a delete of the row currently selected in a patch view and, on confirmation,
 * deletes that row on the server. The row's runtime type picks both the name shown in the prompt
 * and the server call, with separate branches for deployments, templates and custom rules. The
 * Delete handler closes the dialog with OK when the server reports success and with Abort
 * otherwise, so the caller can tell a failed attempt from Cancel. DeleteAsync is public and can
 * also be called without showing the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    /// <summary>
    /// Asks before deleting the row selected in a patch view (a patch deployment, a patch template
    /// or a custom scan rule) and deletes it on the SVM server.
    /// </summary>
    public class PatchDeploymentDeleteForm : XtraForm
    {
        private readonly IPatchView parent;
        private readonly IPatchPublisherSettings settings;
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IProgress<ProgressData> progress;
        private readonly SimpleButton buttonDelete;

        public PatchDeploymentDeleteForm(IPatchView parent, IPatchPublisherSettings settings, ISvmService svmService, ISvmApiCacheService cacheService, IMessagePublisher messagePublisher, IProgress<ProgressData> progress)
        {
            this.parent = parent;
            this.settings = settings;
            this.svmService = svmService;
            this.cacheService = cacheService;
            this.messagePublisher = messagePublisher;
            // With no progress sink supplied, a Progress is built around the message publisher.
            // Because it is created on the constructing thread, its reports are posted back to
            // that thread's synchronisation context.
            this.progress = progress ?? new Progress<ProgressData>(messagePublisher.ReportProgress);

            Name = "PatchDeploymentDeleteForm";
            Text = "Delete";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 130);
            // The name is read once, when the dialog is built, so the prompt shows the row that
            // was selected at that moment.
            var question = new LabelControl { Name = "labelControlQuestion", Text = $"Do you want to delete \"{ItemName}\"?", Location = new Point(20, 25), AutoSize = true };
            buttonDelete = new SimpleButton { Name = "simpleButtonDelete", Text = "Delete", Location = new Point(260, 85), Size = new Size(85, 28) };
            var cancel = new SimpleButton { Name = "simpleButtonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(355, 85), Size = new Size(85, 28) };
            buttonDelete.Click += async (s, e) =>
            {
                // Disabling the button before the await stops a second click from starting a
                // second delete while the first one is still running.
                buttonDelete.Enabled = false;
                // Any outcome closes the dialog: OK when the server did the delete, and Abort on
                // failure or when no supported row is selected.
                DialogResult = await DeleteAsync() ? DialogResult.OK : DialogResult.Abort;
            };
            Controls.AddRange(new Control[] { question, buttonDelete, cancel });
            CancelButton = cancel;
        }

        private string ItemName
        {
            get
            {
                // A null parent or row falls to the default case and yields null. A row of any
                // other type shows its ToString text.
                switch (parent?.RowSelected)
                {
                    case ProductPatchDeployment deployment: return deployment.PackageName;
                    case ProductTemplate template: return template.TemplateName;
                    case ProductCustomRules rule: return rule.CustomRuleName;
                    default: return parent?.RowSelected?.ToString();
                }
            }
        }

        /// <summary>Deletes the selected row on the server; true when the server did.</summary>
        public async System.Threading.Tasks.Task<bool> DeleteAsync()
        {
            try
            {
                bool done;
                // Each type builds its own request. A deployment is sent by Id, a template by id
                // and name, and a custom rule by CustomId, and only the result's IsSuccess flag is
                // kept.
                switch (parent?.RowSelected)
                {
                    case ProductPatchDeployment deployment:
                        done = (await svmService.DeletePatchDeploymentFromSvm<SvmResult>(settings, deployment.Id, progress)).IsSuccess;
                        break;
                    case ProductTemplate template:
                        done = (await svmService.DeletePatchTemplateFromSvm<SvmResult>(settings, new PatchTemplateData(template.TemplateId, template.TemplateName), progress)).IsSuccess;
                        break;
                    case ProductCustomRules rule:
                        done = (await svmService.DeleteCustomRulesFromSvm<SvmResult>(settings, new CustomRulesData(rule.CustomId), progress)).IsSuccess;
                        break;
                    default:
                        // An unsupported or missing row returns false with no server call and no
                        // message.
                        return false;
                }
                // The name is read again here, after the call, to build the success or failure
                // message.
                messagePublisher.ReportProgress(done ? $"\"{ItemName}\" was deleted." : $"Deleting \"{ItemName}\" failed.");
                return done;
            }
            catch (Exception ex)
            {
                // Exceptions from any branch are logged and reported with an "ERROR: " prefix and
                // turn into false, so the async click handler never receives an exception.
                Logging.Logging.Logger.LogException(ex);
                messagePublisher.ReportProgress("ERROR: " + ex.Message);
                return false;
            }
        }
    }
}
