/*
 * Fills a wizard page with the applicability criteria of a package: the always-installable flag,
 * the minimum and secure versions, and a checkable grid of file paths with their install counts
 * and CSIDL values. LoadControlData picks, by PackageType, whether to set fixed values or to fetch
 * rows through LoadApplicablilityGridPathsAndVersions. That method asks the UI helper for rows
 * using a context from GetPatchInfoRequestContext, then takes versions from either the template or
 * the fetch result. For an application library template it also re-checks, and adds back, the
 * paths saved in the template document. Adding a path, importing a CSV file and toggling the
 * relevance filter all change the same grid, and ValidateControl checks it before the wizard moves
 * on.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.Views.PatchManagement.DialogViews;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    public partial class ApplicabilityCriteriaPathsControl : XtraUserControl, IWizardPageControl
    {
        #region Properties
        /// <summary>
        /// Fetches the path rows, binds them to the grid and returns the result that the versions
        /// are read from.
        /// </summary>
        private readonly PatchUIHelper uiHelper;
        private readonly IMessageBoxService messageboxService;
        /// <summary>
        /// Lines from the last CSV import, with duplicates removed and the first line dropped.
        /// </summary>
        public IEnumerable<string> csvLines;
        /// <summary>
        /// The product from the last load, as ProductSps, or null if it was not one; the relevance
        /// toggle reuses it to reload the grid.
        /// </summary>
        public ProductSps extendedData;
        public SpsPackageType PackageType { get; set; }
        public SpsPackageInfo PackageInfo { get; set; }
        public SpsTemplateInfo TemplateInfo { get; set; }
        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }
        /// <summary>
        /// Written to IsRelevant as a string: "0" when the show-relevant box is clear and "1" when
        /// it is ticked.
        /// </summary>
        public string showRelevantUnchecked = "0";
        public string showRelevantChecked = "1";
        #endregion

        /// <summary>
        /// The add-path and CSIDL-column handlers are attached here, while the import and relevance
        /// handlers are attached in InitializeComponent. SvmCheckLoginResult is not a parameter and
        /// must be set through its property before a product load, since the fetch reads its Data.
        /// </summary>
        public ApplicabilityCriteriaPathsControl(SpsPackageType packageType, PatchUIHelper uiHelper,
            SpsPackageInfo packageInfo, SpsTemplateInfo templateInfo, IMessageBoxService messageboxService)
        {
            InitializeComponent();

            this.uiHelper = uiHelper;
            this.messageboxService = messageboxService;
            this.PackageInfo = packageInfo;
            this.TemplateInfo = templateInfo;
            this.PackageType = packageType;

            buttonAddPath.Click += ButtonAddPath_Click;
            this.checkEditShowAdvancedOptions.CheckedChanged += CheckEditShowAdvancedOptions_CheckedChanged;
        }


        /// <summary>
        /// Always returns true, even when the fetch fails, so a failure shows up only as an error
        /// box and the version fields left as they were.
        /// </summary>
        public async Task<bool> LoadControlData<T>(T product)
        {
            using (new CursorWait())
            {
                // Reads the saved flag only when a template is present; later branches may
                // overwrite it.
                alwaysInstallable.Checked = TemplateInfo != null && TemplateInfo.Document.GetElementValueByNameFromPackageContent<bool>("applicabilityPaths/alwaysInstallable");
                FileDefinitionPathResult fileDefinitionPathsApplicability;
                switch (PackageType)
                {
                    case SpsPackageType.AgentDeployment:
                        fileDefinitionPathsApplicability = this.uiHelper.LoadFileDefPathGridViewForAgentDeployment(this.PackageType.GetAgentDeploymentFileDefPathResult(), this.applicabilityPaths);
                        minVersion.Text = "1.0.0.0";
                        secureVersion.Text = SvmCheckLoginResult?.CsiaVersion;
                        alwaysInstallable.Checked = true;
                        this.layoutControlShowRelevant.ContentVisible = false;
                        this.layoutControlSelect.ContentVisible = false;
                        this.layoutControlNote.ContentVisible = false;
                        break;
                    // A custom package opened without a product (the ribbon's Custom Package) has no paths to fetch either.
                    case SpsPackageType.Custom when product == null:
                    // Both labels share this body. With no product, nothing is fetched and both
                    // versions become 1.0.0.0.
                    case SpsPackageType.ApplicationTemplate:
                        this.layoutControlShowRelevant.ContentVisible = false;
                        this.layoutControlSelect.ContentVisible = false;
                        this.layoutControlNote.ContentVisible = false;
                        if (product == null)
                        {
                            minVersion.Text = secureVersion.Text = "1.0.0.0";
                            return true;
                        }
                        else
                        {
                            // This branch returns before the CSIDL checkbox is synced, so that box
                            // keeps its current state.
                            fileDefinitionPathsApplicability = await this.LoadApplicablilityGridPathsAndVersions<T>(product);
                            if (fileDefinitionPathsApplicability == null)
                            {
                                // When the fetch gives no result, both versions fall back to the
                                // product's patched version.
                                minVersion.Text = secureVersion.Text = ((Product)(product as ProductSps)).PatchedVersion;
                            }
                            return true;
                        }
                    default:
                        // Ad hoc patching hides the relevance controls, but every other type
                        // reaching here keeps them visible.
                        if (PackageType == SpsPackageType.AdHocPatching)
                        {
                            this.layoutControlShowRelevant.ContentVisible = false;
                            this.layoutControlSelect.ContentVisible = false;
                            this.layoutControlNote.ContentVisible = false;
                        }
                        fileDefinitionPathsApplicability = await this.LoadApplicablilityGridPathsAndVersions<T>(product);
                        if (fileDefinitionPathsApplicability == null)
                        {
                            // Returning true here lets the wizard go on. The versions stay unset,
                            // so ValidateControl is what stops an empty page.
                            this.messageboxService.ShowError("Unable to fetch Applicability paths from SVM. Please check log file for more information.", "Error");
                            return true;
                        }
                        break;
                }
                // Only agent deployment and a successful default fetch reach this line; the result
                // is never null at this point.
                this.checkEditShowAdvancedOptions.Checked = fileDefinitionPathsApplicability.ShowAdvancedOption;
            }
            return true;
        }



        /// <summary>
        /// Returns the fetched result, a newly built empty one, or null. Callers treat null as a
        /// failed fetch.
        /// </summary>
        private async Task<FileDefinitionPathResult> LoadApplicablilityGridPathsAndVersions<T>(T data)
        {
            this.extendedData = data as ProductSps;

            if (this.extendedData != null)
            {
                // Throws if SvmCheckLoginResult has not been set, because its Data is read without
                // a null check.
                this.extendedData.viewSolutions = this.SvmCheckLoginResult.Data.SpsViewSolutions;
                this.extendedData.IsRelevant = checkEditShowRelevantPath.Checked == true ? showRelevantChecked : showRelevantUnchecked;
            }

            // The helper gets a context built from extendedData, which is null when the data was
            // not a ProductSps.
            var getFileDefinitionPaths = await this.uiHelper.LoadFileDefPathGridView(this.GetPatchInfoRequestContext(extendedData), this.applicabilityPaths, this.PackageType);

            // An application library with no template falls through to the else branch and takes
            // its versions from the fetch.
            if (this.PackageType == SpsPackageType.ApplicationLibrary && TemplateInfo != null)
            {
                minVersion.Text = TemplateInfo.MinVersion;
                secureVersion.Text = TemplateInfo.SecureVersion;

                if (TemplateInfo.Document != null)
                {
                    // The saved paths and their options are parallel lists paired by index. A path
                    // with no matching options entry gets an empty string.
                    var applicabilityPathsSaved = TemplateInfo.Document.GetChildElementsByParentFromPackageContent("applicabilityPaths", "applicabilityPath");
                    var applicabilityPathsOptionsSaved = TemplateInfo.Document.GetChildElementsByParentFromPackageContent("applicabilityPaths", "applicabilityPathOptions");

                    if (applicabilityPathsSaved.Count > 0)
                    {
                        // With no fetch result, an empty result is created and bound to the grid
                        // so saved paths can still be shown.
                        if (getFileDefinitionPaths == null)
                        {
                            getFileDefinitionPaths = new FileDefinitionPathResult { Rows = new List<FileDef>() };
                            this.applicabilityPaths.Tag = getFileDefinitionPaths;
                            this.applicabilityPaths.DataSource = getFileDefinitionPaths.Rows;
                        }
                        else if (getFileDefinitionPaths.Rows == null)
                        {
                            getFileDefinitionPaths.Rows = new List<FileDef>();
                        }
                        // Matching ignores case. If a path is saved twice, the options of the
                        // later entry win.
                        var savedOptionsByPath = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < applicabilityPathsSaved.Count; i++)
                        {
                            // Example: paths [A, B] with options ["x, y"] give A → "x, y" and B →
                            // "".
                            savedOptionsByPath[applicabilityPathsSaved[i]] = i < applicabilityPathsOptionsSaved.Count ? applicabilityPathsOptionsSaved[i] : string.Empty;
                        }

                        // Fetched rows that match a saved path are ticked and given its CSIDL
                        // list; other rows are cleared. Rows with a null path are skipped and keep
                        // their Check value.
                        foreach (var row in getFileDefinitionPaths.Rows.Where(r => r?.Path != null))
                        {
                            if (savedOptionsByPath.TryGetValue(row.Path, out var options))
                            {
                                row.Check = true;
                                // Splits on commas, trims each part and drops empty parts, so "a,
                                // ,b" becomes [a, b] and "" becomes an empty list.
                                row.Csidl = string.IsNullOrEmpty(options)
                                    ? new List<string>()
                                    : options.Split(',').Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToList();
                            }
                            else
                            {
                                row.Check = false;
                            }
                        }

                        // Saved paths that the fetch did not return are added back as ticked rows
                        // with Count "0". The exists check runs after each add, so a path saved
                        // twice is added only once.
                        for (int i = 0; i < applicabilityPathsSaved.Count; i++)
                        {
                            var savedPath = applicabilityPathsSaved[i];
                            var exists = getFileDefinitionPaths.Rows.Any(x => string.Equals(x.Path, savedPath, StringComparison.OrdinalIgnoreCase));

                            if (!exists)
                            {
                                var options = i < applicabilityPathsOptionsSaved.Count ? applicabilityPathsOptionsSaved[i] : string.Empty;
                                var csidlList = string.IsNullOrEmpty(options)
                                    ? new List<string>()
                                    : options.Split(',').Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToList();

                                getFileDefinitionPaths.Rows.Add(new FileDef
                                {
                                    Path = savedPath,
                                    Check = true,
                                    Csidl = csidlList,
                                    Count = "0"
                                });
                            }
                        }

                        // Needed so the grid shows the added rows and the changed Check and CSIDL
                        // values.
                        applicabilityPaths.RefreshDataSource();
                    }
                }

                return getFileDefinitionPaths;
            }
            else
            {
                if (getFileDefinitionPaths != null)
                {
                    // The minimum version uses SpecialMinimumVersion first, then MinimumVersion,
                    // then the package's secure version. When the result is null, both fields keep
                    // their current text.
                    minVersion.Text = (!string.IsNullOrEmpty(getFileDefinitionPaths.SpecialMinimumVersion)
                                            ? getFileDefinitionPaths.SpecialMinimumVersion
                                            : !string.IsNullOrEmpty(getFileDefinitionPaths.MinimumVersion)
                                                ? getFileDefinitionPaths.MinimumVersion
                                                : PackageInfo.PatchInfo.SecureVersion);

                    secureVersion.Text = !string.IsNullOrEmpty(getFileDefinitionPaths.SpecialVersion)
                                        ? getFileDefinitionPaths.SpecialVersion
                                        : PackageInfo.PatchInfo.SecureVersion;
                }
                return getFileDefinitionPaths;
            }
        }

        /// <summary>
        /// For an application library, the relevance flag is stored on PackageInfo.PatchInfo and
        /// the data argument is ignored. Every other type builds its context from the product
        /// alone.
        /// </summary>
        private IPatchInfoRequestContext GetPatchInfoRequestContext<T>(T data)
        {

            switch (PackageType)
            {
                case SpsPackageType.ApplicationLibrary:
                    if (this.checkEditShowRelevantPath.Checked == true)
                    {
                        PackageInfo.PatchInfo.IsRelevant = showRelevantChecked;
                    }
                    else
                    {
                        PackageInfo.PatchInfo.IsRelevant = showRelevantUnchecked;
                    }
                    return PatchViewExtensions.BuildTemplateRequestContextByType(PatchInfoRequestType.FileDefPath, TemplateInfo, PackageInfo.PatchInfo, SpsPackageType.AdHocPatching);
                default:
                    return PatchViewExtensions.BuildSpsRequestContextByType(PatchInfoRequestType.FileDefPath, data as ProductSps, SpsPackageType.Install);
            }
        }

        private void CheckEditShowAdvancedOptions_CheckedChanged(object sender, EventArgs e)
        {
            // First throws if no column has this name, so renaming the designer column breaks this
            // handler.
            this.gridViewFilePathDef.Columns.First(x => x.Name.Equals("columnAdvancedOptions")).Visible = checkEditShowAdvancedOptions.Checked;
            this.gridViewFilePathDef.RefreshEditor(true);
        }

        private void ButtonAddPath_Click(object sender, EventArgs e)
        {
            // Only a Yes result from the dialog adds the path; any other result discards it.
            AddNewLocalFileView form = new AddNewLocalFileView();
            if (form.ShowDialog() == DialogResult.Yes)
            {
                this.applicabilityPaths.AddSingleApplicabilityPath(form.FilePathToInclude);
            }
        }

        /// <summary>
        /// Kind of a fail-safe when the required control values are not set and allowing user to continue 
        /// the next page before filling all the required controls data, which would be invalid.        
        /// </summary>
        public KeyValuePair<bool, string> ValidateControl()
        {
            // Validate the tab
            var builder = new StringBuilder();

            // Ensure all required fields are not empty
            if (string.IsNullOrEmpty(this.minVersion.Text) || string.IsNullOrEmpty(this.secureVersion.Text))
            {
                // Both messages can be collected, so one call reports every problem. The page is
                // valid only when nothing was appended.
                builder.Append(PatchWizardMessageConstants.ApplicabilityVersionsValidationErrorText);
                builder.Append(Environment.NewLine);
            }

            if (!this.applicabilityPaths.DoGridPathValidate(""))
            {
                builder.Append(PatchWizardMessageConstants.ApplicabilityPathValidationErrorText);
            }

            return new KeyValuePair<bool, string>(builder.Length <= 0, builder.ToString());
        }

        /// <summary>
        /// The file is opened only when enumeration starts, so read errors are raised by the
        /// consumer, not by this call.
        /// </summary>
        public IEnumerable<string> ReadFileLines(string fileName)
        {
            using (var stream = new StreamReader(fileName))
            {
                while (!stream.EndOfStream)
                {
                    yield return stream.ReadLine();
                }
            }
        }

        private void buttonImportPath_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV Files (*.csv)|*.csv";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                var fileName = openFileDialog.FileName;

                try
                {
                    // ToList forces the whole read inside the try, so errors from opening or
                    // reading reach the catch. Duplicates are removed before the first line is
                    // skipped, so a repeat of the first line is dropped with it. Each whole line
                    // becomes one path, with no splitting on commas.
                    this.csvLines = ReadFileLines(fileName).Select(line => line).Distinct().ToList().Skip(1);
                }
                catch (Exception)
                {
                    // On failure the dialog is shown, nothing is added to the grid, and csvLines
                    // keeps its old value.
                    var formNew = new ImportPathOpenFileFailureForm();
                    formNew.ShowDialog();
                    return;
                }
                List<FileDef> addDerivativeFiles = new List<FileDef>();
                foreach (string line in csvLines)
                {
                    // Imported rows are ticked, have no CSIDL values, and show this text in the
                    // Installations column in place of a count.
                    addDerivativeFiles.Add(new FileDef { Path = line, Csidl = new List<string>(), Count = "User Added Path", Check = true });

                }

                this.applicabilityPaths.AddApplicabilityImportPathsAndRefreshDataSource(addDerivativeFiles);
            }
        }
        /// <summary>
        /// For types other than application library, nothing happens until a product has been
        /// loaded. For an application library the flag is applied in GetPatchInfoRequestContext, so
        /// a null extendedData is allowed there.
        /// </summary>
        private async void checkEditShowRelevantPath_CheckedChanged(object sender, EventArgs e)
        {
            if (this.PackageType != SpsPackageType.ApplicationLibrary)
            {
                if (this.extendedData is null)
                {
                    return;
                }
                this.extendedData.IsRelevant = checkEditShowRelevantPath.Checked == true ? showRelevantChecked : showRelevantUnchecked;
            }

            // Reloads the grid and versions, which for an application library also merges the
            // template's saved paths again.
            await this.LoadApplicablilityGridPathsAndVersions(this.extendedData);
        }
    }
}
