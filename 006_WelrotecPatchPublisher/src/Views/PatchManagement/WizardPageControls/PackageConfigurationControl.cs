/*
 * Holds two wizard pages that share IWizardPageControl: LoadControlData fills a page from the
 * wizard's data object, and ValidateControl returns a pass flag with a message.
 * PackageConfigurationControl chooses by the data's runtime type whether to fetch package
 * information, fetch a saved template or start empty. It exposes PackageInfo and TemplateInfo for
 * later use. ApplicabilityCriteriaRulesControl receives that TemplateInfo through its constructor.
 * It prefers the saved template values and falls back to the product's data only when there is no
 * saved document. Each editor's Tag repeats its name, which is the element name read back from a
 * saved template.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Services;

namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    /// <summary>
    /// Page 1 of the SPS wizard: the package's name, description and reference, and its installer
    /// options. Loading it fetches the patch's package information (an SPS product) or the saved
    /// template (a patch template) that the later pages work from.
    /// </summary>
    public class PackageConfigurationControl : XtraUserControl, IWizardPageControl
    {
        private readonly PatchUIHelper uiHelper;
        private readonly IMessageBoxService messageboxService;
        private readonly IProgress<ProgressData> progress;
        private readonly TextEdit packageName;
        private readonly MemoEdit description;
        private readonly TextEdit reference;
        private readonly CheckEdit customNaming;
        private readonly CheckEdit checkEditPackageContent;
        private readonly PanelControl panelOptions;

        public PackageConfigurationControl(SpsPackageType packageType, PatchUIHelper uiHelper, IMessageBoxService messageboxService, IProgress<ProgressData> progress)
        {
            PackageType = packageType;
            this.uiHelper = uiHelper;
            this.messageboxService = messageboxService;
            this.progress = progress;
            Name = "PackageConfigurationControl";

            Controls.Add(new LabelControl { Text = "Package name:", Location = new Point(10, 12), AutoSize = true });
            packageName = new TextEdit { Name = "packageName", Tag = "packageName", Location = new Point(130, 10), Size = new Size(500, 24) };
            Controls.Add(new LabelControl { Text = "Description:", Location = new Point(10, 44), AutoSize = true });
            description = new MemoEdit { Name = "description", Tag = "description", Location = new Point(130, 42), Size = new Size(500, 70) };
            Controls.Add(new LabelControl { Text = "Reference:", Location = new Point(10, 124), AutoSize = true });
            reference = new TextEdit { Name = "reference", Tag = "reference", Location = new Point(130, 122), Size = new Size(500, 24) };
            customNaming = new CheckEdit { Name = "customNaming", Tag = "customNaming", Location = new Point(130, 154), Size = new Size(500, 22) };
            customNaming.Properties.Caption = "Use the package name as it is (no version appended)";
            // Starts checked, and no path of LoadControlData changes it.
            checkEditPackageContent = new CheckEdit { Name = "checkEditPackageContent", Tag = "checkEditPackageContent", Location = new Point(130, 180), Size = new Size(500, 22), Checked = true };
            checkEditPackageContent.Properties.Caption = "Include the patch's files in the package";
            // This empty panel is the slot that AddInstallerOptions fills for an SPS product.
            panelOptions = new PanelControl { Name = "panelOptions", Location = new Point(10, 210), Size = new Size(620, 200) };
            Controls.AddRange(new Control[] { packageName, description, reference, customNaming, checkEditPackageContent, panelOptions });
        }

        public SpsPackageType PackageType { get; set; }

        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        /// <summary>The patch's package information (new GUID included); null for a template.</summary>
        public SpsPackageInfo PackageInfo { get; private set; }

        /// <summary>The saved template being edited; null for anything else.</summary>
        public SpsTemplateInfo TemplateInfo { get; private set; }

        /// <summary>
        /// Any failure shows an error and returns false, and the page stays where it is. A thrown
        /// exception is logged and its message is shown. The CursorWait spans the whole load,
        /// including the server calls.
        /// </summary>
        public async Task<bool> LoadControlData<T>(T data)
        {
            using (new CursorWait())
            {
                try
                {
                    switch (data)
                    {
                        case ProductSps product:
                            // An SPS product fetches its package information from the server. A
                            // null reply counts as a failure.
                            PackageInfo = await uiHelper.GetPatchInfoDetails<SpsPackageInfo>(PatchInfoRequestType.PackageInfo.BuildSpsRequestContextByType(product), progress);
                            if (PackageInfo == null)
                            {
                                messageboxService.ShowError("The patch's package information could not be loaded.", "Error");
                                return false;
                            }
                            // A package without a GUID gets a new one, so the pages that follow
                            // always see a non-empty PackageGuid.
                            if (PackageInfo.PackageGuid == Guid.Empty)
                                PackageInfo.PackageGuid = Guid.NewGuid();
                            // Trim removes only the outer spaces left by empty parts. For example,
                            // a null vendor with "Reader" and "11.0" gives "Reader 11.0", but a
                            // missing middle part still leaves a double space.
                            packageName.Text = $"{product.VendorName} {product.ProductName} {product.PatchedVersion}".Trim();
                            // The product case also fills the options panel, while the template
                            // and default cases leave it empty.
                            await AddInstallerOptions(await uiHelper.CreateSpsInstallerlParameterControl(product));
                            break;
                        case ProductTemplate template:
                            TemplateInfo = await uiHelper.GetTemplateInfo<SpsTemplateInfo>(new SvmTemplateDataRequestContext(template.TemplateId), progress);
                            if (TemplateInfo == null)
                            {
                                messageboxService.ShowError("The patch template could not be loaded.", "Error");
                                return false;
                            }
                            // A template builds fresh package information with a new GUID, and
                            // only the product and vendor names are copied from the template.
                            PackageInfo = new SpsPackageInfo { PackageGuid = Guid.NewGuid(), PatchInfo = new SpsPatchInfo { ProductName = TemplateInfo.ProductName, VendorName = TemplateInfo.VendorName } };
                            // When there is no document or no saved packageName, the template's
                            // own name is used instead.
                            packageName.Text = TemplateInfo.Document?.GetElementValueByNameFromPackageContent<string>("packageName") ?? TemplateInfo.TemplateName;
                            description.Text = TemplateInfo.Document?.GetElementValueByNameFromPackageContent<string>("description");
                            reference.Text = TemplateInfo.Document?.GetElementValueByNameFromPackageContent<string>("reference");
                            // With a null document the bool read becomes nullable, so the ?? makes
                            // a missing document mean unchecked.
                            customNaming.Checked = TemplateInfo.Document?.GetElementValueByNameFromPackageContent<bool>("customNaming") ?? false;
                            break;
                        default:
                            // Agent deployment and custom packages start empty.
                            PackageInfo = new SpsPackageInfo { PackageGuid = Guid.NewGuid(), PatchInfo = new SpsPatchInfo() };
                            // Only the agent deployment type gets a preset name. A custom package
                            // starts with an empty name, which ValidateControl then rejects.
                            if (PackageType == SpsPackageType.AgentDeployment)
                                packageName.Text = Constants.PatchWizardAgentDeploymentConstants.ADProductName;
                            break;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    Logging.Logging.Logger.LogException(ex);
                    messageboxService.ShowError(ex.Message, "Error");
                    return false;
                }
            }
        }

        /// <summary>
        /// Only the package name is required. Text made only of whitespace fails as well.
        /// </summary>
        public KeyValuePair<bool, string> ValidateControl()
            => string.IsNullOrWhiteSpace(packageName.Text)
                ? new KeyValuePair<bool, string>(false, "Enter a package name.")
                : new KeyValuePair<bool, string>(true, string.Empty);

        /// <summary>
        /// The panel is cleared first, so a second load replaces the earlier options instead of
        /// stacking them. A null control leaves the panel empty. The work is synchronous and
        /// returns an already completed task.
        /// </summary>
        private Task AddInstallerOptions(SpsInstallerParamControl options)
        {
            panelOptions.Controls.Clear();
            if (options != null)
            {
                options.Name = "optionalParameters";
                options.Dock = DockStyle.Fill;
                panelOptions.Controls.Add(options);
            }
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Page 4 of the SPS wizard: which computers the package applies to (architecture,
    /// languages) and what it does afterwards.
    /// </summary>
    public class ApplicabilityCriteriaRulesControl : XtraUserControl, IWizardPageControl
    {
        private readonly PatchUIHelper uiHelper;
        private readonly IMessageBoxService messageboxService;
        private readonly IProgress<ProgressData> progress;
        private readonly RadioGroup systemApplicability;
        private readonly CheckEdit rebootRequired;
        private readonly CheckEdit onlyLanguages;
        private readonly CheckedListBoxControl languages;
        private readonly CheckEdit doNotIncludePaths;
        private readonly CheckEdit doNotIncludeBinary;

        public ApplicabilityCriteriaRulesControl(SpsPackageType packageType, PatchUIHelper uiHelper, SpsTemplateInfo templateInfo, IMessageBoxService messageboxService, IProgress<ProgressData> progress)
        {
            PackageType = packageType;
            TemplateInfo = templateInfo;
            this.uiHelper = uiHelper;
            this.messageboxService = messageboxService;
            this.progress = progress;
            Name = "ApplicabilityCriteriaRulesControl";

            Controls.Add(new LabelControl { Text = "Applies to:", Location = new Point(10, 12), AutoSize = true });
            systemApplicability = new RadioGroup { Name = "systemApplicability", Tag = "systemApplicability", Location = new Point(130, 8), Size = new Size(500, 30) };
            // The options are added in the order All, 32-bit, 64-bit, so index 0 means all
            // systems. This order is what LoadControlData's index assignments rely on.
            ASRadioGroup.CreateRadioGroup(systemApplicability, new List<string> { "All systems", "32-bit systems", "64-bit systems" });
            systemApplicability.SelectedIndex = 0;
            rebootRequired = NewCheck("rebootRequired", "The computer must restart after the package is installed", 48);
            doNotIncludePaths = NewCheck("doNotIncludePaths", "Do not make the package applicable by its paths", 74);
            doNotIncludeBinary = NewCheck("doNotIncludeBinary", "Do not include the installer in the package", 100);
            onlyLanguages = NewCheck("onlyLanguages", "Only make package applicable to computers with one of the selected languages.", 126);
            languages = new CheckedListBoxControl { Name = "languages", Tag = "languages", Location = new Point(130, 154), Size = new Size(500, 200), CheckOnClick = true };
            // The list holds the default languages. LoadControlData matches saved names against
            // each item's Value.
            languages.Items.AddRange(PatchModelExtensions.GetDefaultLanguages().ToArray());
            Controls.AddRange(new Control[] { systemApplicability, rebootRequired, doNotIncludePaths, doNotIncludeBinary, onlyLanguages, languages });
        }

        public SpsPackageType PackageType { get; set; }

        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        public SpsTemplateInfo TemplateInfo { get; }

        /// <summary>
        /// Saved template values take precedence. The product's architecture is used only when
        /// there is no saved document. With neither, the constructor defaults remain.
        /// </summary>
        public Task<bool> LoadControlData<T>(T data)
        {
            var saved = TemplateInfo?.Document;
            if (saved != null)
            {
                // A negative saved value is raised to 0, so a missing or invalid entry still
                // selects All systems.
                systemApplicability.SelectedIndex = Math.Max(0, saved.GetElementValueByNameFromPackageContent<int>("systemApplicability"));
                rebootRequired.Checked = saved.GetElementValueByNameFromPackageContent<bool>("rebootRequired");
                onlyLanguages.Checked = saved.GetElementValueByNameFromPackageContent<bool>("onlyLanguages");
                doNotIncludePaths.Checked = saved.GetElementValueByNameFromPackageContent<bool>("doNotIncludePaths");
                doNotIncludeBinary.Checked = saved.GetElementValueByNameFromPackageContent<bool>("doNotIncludeBinary");
                var chosen = saved.GetChildElementsByParentFromPackageContent("languages", "language");
                for (int i = 0; i < languages.Items.Count; i++)
                    languages.Items[i].CheckState = chosen.Contains(languages.Items[i].Value?.ToString()) ? CheckState.Checked : CheckState.Unchecked;
            }
            else if (data is ProductSps product)
            {
                // Arch "21" selects the second option and "22" the third. Any other value, null
                // included, selects All systems.
                systemApplicability.SelectedIndex = product.Arch == "21" ? 1 : product.Arch == "22" ? 2 : 0;
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Fails only when the language restriction is on and no language is checked. Languages
        /// checked while the restriction is off are allowed.
        /// </summary>
        public KeyValuePair<bool, string> ValidateControl()
            => onlyLanguages.Checked && languages.Items.GetCheckedValues().Count == 0
                ? new KeyValuePair<bool, string>(false, "Select at least one language, or clear \"Only make package applicable ...\".")
                : new KeyValuePair<bool, string>(true, string.Empty);

        /// <summary>
        /// Every check box is placed in the same column at the given vertical offset. Its Tag is
        /// set to its name, matching the element names that LoadControlData reads.
        /// </summary>
        private CheckEdit NewCheck(string name, string caption, int y)
        {
            var check = new CheckEdit { Name = name, Tag = name, Location = new Point(130, y), Size = new Size(500, 22) };
            check.Properties.Caption = caption;
            return check;
        }
    }
}
