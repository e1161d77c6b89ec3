/*
 * A dialog for naming a custom scan rule, attaching a file to it and saving it through
 * PatchUIHelper. LoadViewData clears the fields and builds the helper, and
 * LoadPatchInformationView fills the name, filename and rule id from the selected
 * ProductCustomRules row when a rule is edited. Browse reads the chosen file's version metadata
 * into customRuleFileData through Update. Save checks the name, the file data and the version,
 * maps everything into a CustomRulesRequestContext and awaits the helper's save call. The form's
 * shared state is customRuleFileData and CustomRuleId, and only Browse ever sets
 * customRuleFileData.
 */
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Properties;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.IO;
using System.Windows.Forms;
using Welrotec.PatchPublisher.Services;
using DevExpress.XtraEditors;
using System.Diagnostics;
using Microsoft.UpdateServices.Administration;
using DevExpress.XtraGrid.Columns;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class CustomScanRule : DevExpress.XtraEditors.XtraForm, IView
    {
        private readonly IMessagePublisher messagePublisher;

        /// <summary>
        /// The SVM service
        /// </summary>
        private readonly ISvmService svmService;

        /// <summary>
        /// The cache service
        /// </summary>
        private readonly ISvmApiCacheService cacheService;

        /// <summary>
        /// The PatchPublisher progress
        /// </summary>
        private readonly IProgress<ProgressData> progress;

        /// <summary>
        /// The Patch View Object
        /// </summary>
        private readonly IPatchView patchView;

        /// <summary>
        /// The Patch Publisher Tool View Object
        /// </summary>
        protected readonly IPatchPublisherToolView patchPublisherToolView;

        /// <summary>
        /// The Message Box Service
        /// </summary>
        private readonly IMessageBoxService messageBoxService;

        /// <summary>
        /// The Tool Settings
        /// </summary>
        private IPatchPublisherSettings toolSettings;

        /// <summary>
        /// The UI Helper
        /// </summary>
        private PatchUIHelper uiHelper;

        /// <summary>
        /// Stays null until the user picks a file with Browse. Save refuses to run while it is
        /// null, so editing a rule loaded by LoadPatchInformationView still needs the file to be
        /// attached again.
        /// </summary>
        public CustomRuleFileData customRuleFileData;

        // keeps track of the rule being updated
        private string CustomRuleId;
        // Default version  if not mentioned by user
        private readonly string DefaultVersion = "0.0.0.0";
        /// <summary>
        /// Gets the PatchViewType and returns it to Control
        /// </summary>
        public PatchViewType ViewType
        {
            get
            {
                return PatchViewType.VpmConfigure;
            }
        }

        /// <summary>
        /// Stores the services and takes the first settings from the tool view. The helper is not
        /// built here; LoadViewData or the Save click builds it.
        /// </summary>
        public CustomScanRule(IPatchView patchView, ISvmService svmService, ISvmApiCacheService cacheService, IMessagePublisher messagePublisher,
            IPatchPublisherToolView patchPublisherToolView, IMessageBoxService messageBoxService, IProgress<ProgressData> progress)
        {
            this.InitializeComponent();
            this.patchView = patchView;
            this.messagePublisher = messagePublisher;
            this.svmService = svmService;
            this.cacheService = cacheService;
            this.patchPublisherToolView = patchPublisherToolView;
            this.toolSettings = patchPublisherToolView.GetToolSettings();
            this.messageBoxService = messageBoxService;
            this.progress = progress;
        }

        /// <summary>
        /// This function is used by controller to load the data on the view
        /// </summary>
        public void LoadViewData(IPatchPublisherSettings settings)
        {
            using (new CursorWait())
            {
                this.toolSettings = settings;
                this.uiHelper = new PatchUIHelper(this.toolSettings, svmService, cacheService, progress);
                this.textCustomName.Text = string.Empty;
                this.textFilename.Text = string.Empty;
                // Clearing the id means Update later writes an empty id into the file data, unless
                // LoadPatchInformationView sets it again afterwards.
                this.CustomRuleId = string.Empty;
            }
        }

        public void LoadPatchInformationView()
        {
            // Only a ProductCustomRules row fills the form. Any other selection leaves the cleared
            // values in place and Save stays disabled. Enabling Save here does not attach file
            // data.
            if (this.patchView.RowSelected is ProductCustomRules selectedRow)
            {
                this.textCustomName.Text = selectedRow.CustomRuleName;
                this.textFilename.Text = selectedRow.CustomFilename;
                this.CustomRuleId = selectedRow.CustomId;
                buttonSave.Enabled = true;
            }
        }

        /// <summary>
        /// This function is used in controller to save the view data
        /// </summary>
        public void SaveViewData()
        {
        }

        /// <summary>
        /// This function is used to set data soruce of controls
        /// </summary>
        public void SetDataSource()
        {
        }

        /// <summary>
        /// Copies the file's size and version resource into data. Any exception is swallowed, so
        /// the fields assigned before the failure keep their values and the rest stay null; a
        /// missing file leaves every field null, including version.
        /// </summary>
        private void Update(string fileName, ref CustomRuleFileData data)
        {
            try
            {
                FileInfo file = new FileInfo(fileName);
                FileVersionInfo version = FileVersionInfo.GetVersionInfo(fileName);

                data.companyName = version.CompanyName;
                data.filePath = fileName;
                data.fileSize = file.Length.ToString();
                data.fileDescription = version.FileDescription;
                data.fileVersion = version.FileVersion;
                data.fileName = Path.GetFileName(fileName);
                data.internalName = version.InternalName;
                data.legalCopyright = version.LegalCopyright;
                // Falls back to the file name without its extension; for example
                // "C:\tools\app.exe" with a blank ProductName gives "app".
                data.productName = string.IsNullOrWhiteSpace(version.ProductName) ? Path.GetFileNameWithoutExtension(fileName) : version.ProductName;
                data.productVersion = version.ProductVersion;
                data.version = $"{version.FileMajorPart}.{version.FileMinorPart}.{version.FileBuildPart}.{version.FilePrivatePart}";
                // Carries the id of the rule being edited, or an empty string when none was
                // loaded; a null id also becomes empty.
                data.id = string.IsNullOrEmpty(CustomRuleId) ? string.Empty : CustomRuleId;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An async void event handler. Exceptions thrown by the awaited save land in the catch
        /// below rather than escaping.
        /// </summary>
        private async void buttonSave_Click(object sender, EventArgs e)
        {
            if (this.toolSettings != null)
            {
                // Rebuilt on every click, so the save uses the settings held at that moment. If
                // toolSettings is null, the helper built by LoadViewData is reused.
                this.uiHelper = new PatchUIHelper(this.toolSettings, svmService, cacheService, progress);
            }

            // Checked before the wait cursor starts; the dialog stays open so the user can type a
            // name.
            if (string.IsNullOrEmpty(textCustomName.Text))
            {
                MessageBox.Show("Please enter Custom scan rule name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            using (new CursorWait())
            {
                try
                {
                    if (customRuleFileData == null)
                    {
                        // This return and the version check below leave the form open, because
                        // they exit before Close runs.
                        MessageBox.Show("File must be attached again to edit Custom rule.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    var customRulesRequestContext = createCustomRulesRequestContext();
                    if (customRulesRequestContext.Version == DefaultVersion)
                    {
                        MessageBox.Show("Failed to create Custom rule due to missing product version details.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    var svmResult = await this.uiHelper.SaveCustomRuleRequestData<SvmResult>(customRulesRequestContext);
                    if (svmResult.Success)
                    {
                        MessageBox.Show("Custom Scan Rule saved successfully.", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Failed to save Custom rule.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error sending data: " + ex.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                // Reached after success, after a failed result and after an exception, so the
                // dialog closes in each of these cases.
                this.Close();
            }
        }


        /// <summary>
        /// This Function is to create instance Summary context to add data in svm db
        /// used in 'buttonSave_Click'
        /// </summary>
        /// <returns></returns>
        private CustomRulesRequestContext createCustomRulesRequestContext()
        {
            // The rule name comes from the text box. Every other value comes from the metadata
            // captured when the file was browsed, so typing into the filename box after browsing
            // has no effect.
            return new CustomRulesRequestContext()
            {
                Name = textCustomName.Text,
                Companyname = customRuleFileData.companyName,
                Filedescription = customRuleFileData.fileDescription,
                Filename = customRuleFileData.fileName,
                Path = customRuleFileData.filePath,
                Filesize = customRuleFileData.fileSize,
                Fileversion = customRuleFileData.fileVersion,
                Internalname = customRuleFileData.internalName,
                Legalcopyright = customRuleFileData.legalCopyright,
                Productname = customRuleFileData.productName,
                Productversion = customRuleFileData.productVersion,
                Version = customRuleFileData.version,
                Id = customRuleFileData.id
            };
        }

        private void simpleCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Cancelling the dialog keeps any earlier file data and leaves the Save button as it was.
        /// </summary>
        private void simpleButtonBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textFilename.Text = openFileDialog1.FileName;
                // A fresh instance on each pick keeps values from a previously chosen file from
                // leaking into fields that Update fails to set this time.
                customRuleFileData = new CustomScanRule.CustomRuleFileData();
                this.Update(openFileDialog1.FileName, ref customRuleFileData);
                this.buttonSave.Enabled = true;
            }
        }

        /// <summary>
        /// Holds the file metadata as strings. fileSize is the length in bytes as decimal text, and
        /// id links the data to the rule being edited.
        /// </summary>
        public class CustomRuleFileData
        {
            public string companyName;
            public string filePath;
            public string fileSize;
            public string fileDescription;
            public string fileVersion;
            public string fileName;
            public string internalName;
            public string legalCopyright;
            public string productName;
            public string productVersion;
            public string version;
            public string id;
        }
    }

}
