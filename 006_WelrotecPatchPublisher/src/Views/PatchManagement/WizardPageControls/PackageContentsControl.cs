/*
 * Serves as the wizard page where the user picks a script type, reviews the generated install
 * script, manages the list of files to package, and can build an SPS executable locally.
 * LoadControlData fills the script-type combo, then LoadScriptEditor takes script text from a
 * per-type cache, the template or the server, and the Set*ScriptValues methods fill its
 * placeholders from PackageInfo and the previous wizard page. Six fields cache the text per script
 * type and per language-aware flag, so switching either control reloads the editor from the cache
 * before fetching again. buttonSpsFile_Click downloads or copies each grid file into the package
 * cache and runs sps.exe from the application folder to bundle script, stub and files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Exceptions;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Plugin.Core;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views.PatchManagement.DialogViews;
using System.IO;
using System.Diagnostics;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Properties;

using SpsScript = Welrotec.PatchPublisher.Core.Model.SPS.SpsScript;

namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    /// <summary>
    /// This is the wizard page control for Package Contents.
    /// </summary>
    public partial class PackageContentsControl : XtraUserControl, IWizardPageControl
    {
        #region Private Variables

        /// <summary>
        /// Used to fetch the sanitised script for a package type and, before a local build, the
        /// configure-view data that carries agent credentials and the customer id.
        /// </summary>
        private readonly PatchUIHelper uiHelper;
        /// <summary>
        /// Supplies the server base URI for agent-deployment file paths and the token appended to
        /// download URLs.
        /// </summary>
        private readonly IPatchPublisherSettings toolSettings;
        private readonly IMessageBoxService messageboxService;
        private readonly IProgress<ProgressData> progress;
        /// <summary>
        /// Its Controls are searched by key for the "packageName" text edit and the
        /// "optionalParameters" installer control. Find(...).First() throws
        /// InvalidOperationException when no control with that name exists, so that page must hold
        /// one.
        /// </summary>
        private readonly BaseWizardPage previousPage;
        /// <summary>
        /// The six script fields below form a cache with one slot per script type and
        /// language-aware flag. SetScriptText writes the slot picked by the combo and
        /// IsMultilingual, and GetScriptText reads it. A null or empty slot means "not loaded yet"
        /// and makes LoadScriptEditor fetch again.
        /// </summary>
        private string JsScriptText;
        private string JsMultiLingualScriptText;
        private string Ps1ScriptText;
        private string Ps1MultiLingualScriptText;
        private string VbsScriptText;
        private string VbsMultiLingualScriptText;
        /// <summary>
        /// Snapshot of the editor's text taken when a local build starts. The agent placeholder is
        /// replaced in this copy, so the cached script fields keep the unreplaced text.
        /// </summary>
        private string editorScriptText;
        /// <summary>
        /// Index of the selected script type in the combo. It starts at 0, is set from the
        /// template's source type when that parses, and is updated by the combo's change handler so
        /// a reload keeps the user's choice.
        /// </summary>
        private int languageScriptSelectedIndex;
        /// <summary>
        /// These captions are both the context-menu labels and the switch cases in
        /// OnContextMenuItem_Click, so renaming one needs the other changed too.
        /// </summary>
        private readonly string[] MenuItems = { "Edit", "Remove" };
        /// <summary>
        /// Extra packages to bundle. Each entry with a non-blank PackageLocalPath is copied into
        /// the cache during a local build and its path is appended to the sps.exe arguments.
        /// </summary>
        public IList<AdditionalPackage> AdditionalPack { get; set; } = new List<AdditionalPackage>();
        private Dictionary<string, PackageCacheEntry> CachedEntries = new Dictionary<string, PackageCacheEntry>();
        /// <summary>
        /// The last optional-parameter line substituted into a script of each type. Once the
        /// placeholder is gone, a later pass finds this exact line and swaps it for a line built
        /// from the current selection.
        /// </summary>
        private string JsScriptOptionalParamLine;
        private string Ps1ScriptOptionalParamLine;
        private string VbsScriptOptionalParamLine;

        /// <summary>
        /// Status texts shown in the grid's Status column: the first marks user-chosen local files,
        /// the second marks URLs fetched at build time.
        /// </summary>
        private const string LocalFile = "Local File Added By User";
        private const string WebFile = "To be dynamically downloaded";
        /// <summary>
        /// Prefix tested case-insensitively for template file entries and case-sensitively, with
        /// StartsWith, for download URIs during a local build.
        /// </summary>
        private const string Http = "http";
        /// <summary>
        /// Splitting a path on this and taking the last piece gives the file name, e.g.
        /// "a/b/setup.exe" gives "setup.exe".
        /// </summary>
        private const char Separator = '/';
        /// <summary>
        /// Replaced by a new instance for every grid row in the build loop, each carrying a
        /// User-Agent header.
        /// </summary>
        HttpClient Client;
        public SpsInstallerParamControl spsInstallerParamControl;
        /// <summary>
        /// Holds the most recent HTTP response from the download retry loop; the loop checks its
        /// reason phrase and status.
        /// </summary>
        public HttpResponseMessage response;
        /// <summary>
        /// One editor instance lives for the whole page; LoadScriptEditor reloads it and puts it
        /// back into the panel each time.
        /// </summary>
        public SpsScriptEditorControl spsScriptEditorControl = new SpsScriptEditorControl();

        #endregion // Private Variables
        #region Constructor(s)
        /// <summary>
        /// Create an instance of PackageContentsControl
        /// </summary>
        /// <param name="packageType"></param>
        /// <param name="uiHelper"></param>
        /// <param name="toolSettings"></param>
        /// <param name="previousPage"></param>
        /// <param name="messageboxService"></param>
        /// <param name="progress"></param>
        public PackageContentsControl(SpsPackageType packageType, PatchUIHelper uiHelper, IPatchPublisherSettings toolSettings, BaseWizardPage previousPage,
                                        SpsPackageInfo packageInfo, SpsTemplateInfo templateInfo, IMessageBoxService messageboxService,
                                        IProgress<ProgressData> progress)
        {
            // Must run first: the fields used below, such as source, the buttons and the checkbox,
            // are created by the designer code.
            InitializeComponent();
            this.uiHelper = uiHelper;
            this.toolSettings = toolSettings;
            this.previousPage = previousPage;
            this.progress = progress;
            this.messageboxService = messageboxService;

            // Set before the handlers are attached, since the handlers and LoadControlData read
            // these properties.
            this.PackageInfo = packageInfo;
            this.TemplateInfo = templateInfo;
            this.PackageType = packageType;

            // Both the script-type combo and the language-aware checkbox reload the editor when
            // changed. The local-build button is wired in the designer; the three add buttons are
            // wired here.
            this.source.SelectedIndexChanged += ComboEditScriptType_SelectedIndexChanged;
            this.checkEditLangAwarInstallation.CheckedChanged += checkEditLangAwarInstallation_CheckChanged;

            this.buttonLocalFile.Click += ButtonLocalFile_Click;
            this.buttonDownloadFile.Click += ButtonDownloadFile_Click;
            this.buttonLocalisationFile.Click += ButtonLocalisationFile_Click;

            // The language-aware checkbox starts disabled in the designer and is enabled only when
            // the package has a language list. PackageInfo must not be null here, or this line
            // throws.
            if (PackageInfo.Languages != null)
            {
                checkEditLangAwarInstallation.Enabled = true;
            }
        }

        #endregion // Constructor(s)
        #region Properties
        /// <summary>
        /// Gets or sets the current package type.
        /// </summary>
        public SpsPackageType PackageType { get; set; }
        /// <summary>
        /// Package information for the wizard
        /// </summary>
        public SpsPackageInfo PackageInfo { get; set; }
        /// <summary>
        /// SPS Template information for the wizard
        /// </summary>
        public SpsTemplateInfo TemplateInfo { get; set; }
        /// <summary>
        /// Filled by buttonSpsFile_Click from uiHelper; supplies the agent UID, host, port and
        /// customer id used to build download URLs and credentials.
        /// </summary>
        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }
        /// <summary>
        /// Selected Product
        /// </summary>
        public Product Product { get; set; }

        /// <summary>
        /// Picks which cache slot pair is used for every script type and mirrors the language-aware
        /// checkbox.
        /// </summary>
        public bool IsMultilingual { get; set; } = false;
        #endregion

        /// <summary>
        /// Loads the specified data into the control.
        /// </summary>
        /// <typeparam name="T">The type of the data to load</typeparam>
        /// <param name="data">The data to load</param>
        public async Task<bool> LoadControlData<T>(T data)
        {
            // Only ProductSps and ProductTemplate are taken as the selected product; data of any
            // other type leaves Product as it was.
            try
            {
                if (data is ProductSps)
                {
                    Product = data as ProductSps;
                }
                else if (data is ProductTemplate)
                {
                    Product = data as ProductTemplate;
                }
            }
            catch
            {
            }

            // Shows a wait cursor for the whole load, including the awaited script fetch;
            // disposing the object at the end of the block restores it.
            using (new CursorWait())
            {
                // Must come before the next line, which reads source.SelectedItem. Setting
                // SelectedIndex there raises SelectedIndexChanged when the index changes, so the
                // combo handler also reloads the editor.
                LoadScriptTypes();

                // The combo shows enum descriptions; GetEnumValueFromDescription turns the
                // selected description back into the SpsScriptType value.
                await LoadScriptEditor(data, ((source.SelectedItem).ToString()).GetEnumValueFromDescription<SpsScriptType>());

                // Uninstall and SPEvaluation packages get no grid rows here. An existing
                // DataSource is kept, so reloading the page keeps files the user added or removed.
                if (PackageType.NotIn(SpsPackageType.Uninstall,
                                      SpsPackageType.SPEvaluation))
                {
                    packageFiles.DataSource = packageFiles.DataSource ?? GetFilePathsToInclude(data);
                }

                // The localisation-file button is hidden only for SPEvaluation packages.
                buttonLocalisationFile.Visible = (PackageType != SpsPackageType.SPEvaluation);

            }

            // Always returns true; failures show up as exceptions from the awaited load.
            return true;
        }

        /// <summary>
        /// Fills the combo with every SpsScriptType description and preselects the template's
        /// script type when the template names one.
        /// </summary>
        private void LoadScriptTypes()
        {
            var scriptTypes = EnumExtensions.GetEnumDescriptionValues(typeof(SpsScriptType));

            // The template's /packageContent/source text is parsed as an enum member name, e.g.
            // "ps1". Its description is then looked up in the list; IndexOf gives -1 when the
            // description is absent. A null TemplateInfo or missing node makes TryParse fail, so
            // the previous index stays.
            if (Enum.TryParse(TemplateInfo?.Document.SelectSingleNode("/packageContent/source")?.InnerText,
                    out SpsScriptType sps_script_type))
            {
                languageScriptSelectedIndex = scriptTypes.IndexOf(sps_script_type.GetEnumDescription());
            }

            // Clearing before AddRange stops repeated loads from adding the items twice.
            source.Properties.Items.Clear();
            source.Properties.Items.AddRange(scriptTypes);
            source.SelectedIndex = languageScriptSelectedIndex;
        }

        /// <summary>
        /// Picks the script text in this order: the cache slot for the current type and flag, then
        /// (Template packages only) the template's execute element, then the server. It then fills
        /// placeholders, stores the result back into the cache and shows it in the editor.
        /// </summary>
        private async Task LoadScriptEditor<T>(T data, SpsScriptType selectedScriptType)
        {

            spsScriptEditorControl.Name = "SpsScriptEditorControl";
            // The cache slot is chosen from the combo's current item, not from selectedScriptType;
            // both callers pass a value read from the combo, so the two agree.
            var script = GetScriptText(IsMultilingual);

            // For a Template package with nothing cached, the template's own execute script is
            // used.
            if (string.IsNullOrEmpty(script) && PackageType == SpsPackageType.Template)
            {
                if (TemplateInfo?.Document != null)
                {
                    script = TemplateInfo.Document.GetElementValueByNameFromPackageContent<string>("execute");
                }
            }
            if (string.IsNullOrEmpty(script))
            {
                // Only reached when neither the cache nor the template gave text. The request
                // carries the product, package type, selected script type and the language-aware
                // flag.
                script = await uiHelper.GetSpsSanitizedScriptByType(BuildSpsScriptRequestContext(data),
                    PackageType,
                    selectedScriptType);
            }
            // Placeholders are filled unless this is a Template package whose template has a
            // non-empty execute element; that template script is shown as it is. Running the fill
            // on cached text is harmless for already-replaced placeholders, since Replace finds
            // nothing, while the optional-parameter line is still refreshed from the previous
            // page.
            if (!(PackageType == SpsPackageType.Template && !string.IsNullOrEmpty(TemplateInfo?.Document.GetElementValueByNameFromPackageContent<string>("execute"))))
            {
                // Script types other than js, ps1 and vbs are shown without placeholder filling.
                switch (selectedScriptType)
                {
                    case SpsScriptType.js:
                        SetScriptValues(ref script, selectedScriptType, PackageType);
                        break;
                    case SpsScriptType.ps1:
                        SetPs1ScriptValues(ref script, selectedScriptType, PackageType);
                        break;
                    case SpsScriptType.vbs:
                        SetVbsScriptValues(ref script, selectedScriptType, PackageType);
                        break;
                }
            }

            // Stored in the slot for the current combo item and IsMultilingual, so switching back
            // later reuses this filled text instead of fetching it again.
            SetScriptText(script);
            spsScriptEditorControl.LoadView(script, selectedScriptType);

            spsScriptEditorControl.Dock = DockStyle.Fill;
            // Clearing the panel before adding keeps exactly one editor instance in it, however
            // many times the editor is reloaded.
            panelScriptEditor.Controls.Clear();
            panelScriptEditor.Controls.Add(spsScriptEditorControl);
        }


        /// <summary>
        /// Builds a request context using the provided information.
        /// </summary>
        /// <typeparam name="T">The type of the provided product information.</typeparam>
        /// <param name="product">The available product information.</param>
        /// <returns>A populated request context.</returns>
        private IPatchInfoRequestContext BuildSpsScriptRequestContext<T>(T product)
        {
            // Template packages build the request from the template and the package's patch info;
            // every other type uses the product, which the as-cast turns into null when it is not
            // a ProductSps. Both paths read the script type from the combo and the language-aware
            // flag from the checkbox at call time.
            switch (PackageType)
            {
                case SpsPackageType.Template:
                    return PatchViewExtensions.BuildTemplateRequestContextByType(
                        PatchInfoRequestType.SpsScript,
                        TemplateInfo,
                        PackageInfo.PatchInfo,
                        PackageType,
                        (source.SelectedItem).ToString().GetEnumValueFromDescription<SpsScriptType>(),
                        checkEditLangAwarInstallation.Checked);
                default:
                    return PatchViewExtensions.BuildSpsRequestContextByType(
                        PatchInfoRequestType.SpsScript,
                        product as ProductSps,
                        PackageType,
                        (source.SelectedItem).ToString().GetEnumValueFromDescription<SpsScriptType>(),
                        checkEditLangAwarInstallation.Checked);
            }
        }

        /// <summary>
        /// Fills the placeholders of a JavaScript script in place. Title and GUID are filled for
        /// every package type; the rest depends on packageType. Each Replace has no effect when its
        /// placeholder is absent, so the method can run again on text that was already filled.
        /// </summary>
        public void SetScriptValues(ref string scriptText, SpsScriptType scriptType, SpsPackageType packageType)
        {
            var controls = previousPage.Controls;
            // The package name comes from the "packageName" text edit on the previous page, found
            // by key among its controls.
            scriptText = scriptText.Replace(PatchWizardScriptConstants.JsTitleText, string.Format(PatchWizardScriptConstants.JsTitleTextReplace, controls.FindControlTextByKey<TextEdit>("packageName")));
            scriptText = scriptText.Replace(PatchWizardScriptConstants.JsGuidText, string.Format(PatchWizardScriptConstants.JsGuidTextReplace, PackageInfo.PackageGuid));

            switch (packageType)
            {
                // Agent-deployment scripts get fixed silent parameters from a constant and nothing
                // else beyond title and GUID.
                case SpsPackageType.AgentDeployment:
                    scriptText = scriptText.Replace(PatchWizardScriptConstants.JsSilentParamsText, string.Format(PatchWizardScriptConstants.JsSilentParamsTextReplace, PatchWizardAgentDeploymentConstants.ADSilentParamText));
                    return;
                case SpsPackageType.Install:
                case SpsPackageType.Template:
                    // Silent install parameters are filled first, so the later check on the same
                    // placeholder normally finds it gone.
                    scriptText = scriptText.Replace(PatchWizardScriptConstants.JsSilentParamsText, string.Format(PatchWizardScriptConstants.JsSilentParamsTextReplace, PackageInfo.PatchInfo.SilentInstallParameters));
                    // The as-cast gives null when the found control is not an
                    // SpsInstallerParamControl; optionalParamsText is then null, which
                    // string.Format renders as empty text.
                    var installerParamControl = controls.Find("optionalParameters", true).First() as SpsInstallerParamControl;
                    string optionalParamsText = installerParamControl?.GetSelectedCommandlines();
                    // First pass: the placeholder is present, so it is replaced and the resulting
                    // line remembered. Later pass: the placeholder is gone, so the remembered line
                    // is swapped for one built from the current selection. E.g. options "/a" give
                    // line L1, stored; the user picks "/b", and the next pass turns L1 into L2 and
                    // stores L2.
                    if (scriptText.Contains(PatchWizardScriptConstants.JsOptionalParamsText))
                    {
                        JsScriptOptionalParamLine = string.Format(PatchWizardScriptConstants.JsOptionalTextReplace, optionalParamsText);
                        scriptText = scriptText.Replace(PatchWizardScriptConstants.JsOptionalParamsText, JsScriptOptionalParamLine);
                        // Both cached variants of this script type get the same replacement, so
                        // the other language-aware variant shows the current options when loaded
                        // from the cache. ScriptReplaceText skips slots still empty.
                        ScriptReplaceText(ref JsMultiLingualScriptText, PatchWizardScriptConstants.JsOptionalParamsText, JsScriptOptionalParamLine);
                        ScriptReplaceText(ref JsScriptText, PatchWizardScriptConstants.JsOptionalParamsText, JsScriptOptionalParamLine);
                    }
                    else
                    if (!string.IsNullOrEmpty(JsScriptOptionalParamLine) && scriptText.Contains(JsScriptOptionalParamLine))
                    {
                        scriptText = scriptText.Replace(JsScriptOptionalParamLine, string.Format(PatchWizardScriptConstants.JsOptionalTextReplace, optionalParamsText));
                        ScriptReplaceText(ref JsMultiLingualScriptText, JsScriptOptionalParamLine, string.Format(PatchWizardScriptConstants.JsOptionalTextReplace, optionalParamsText));
                        ScriptReplaceText(ref JsScriptText, JsScriptOptionalParamLine, string.Format(PatchWizardScriptConstants.JsOptionalTextReplace, optionalParamsText));
                        JsScriptOptionalParamLine = string.Format(PatchWizardScriptConstants.JsOptionalTextReplace, optionalParamsText);
                    }

                    // Each product regex is formatted with the item template and all items are
                    // joined with commas into the list template, e.g. two regexes give
                    // "item1,item2" inside it. With no regexes the placeholder stays as it is.
                    if (PackageInfo.PatchInfo.ProductNameRegexp.Count > 0)
                    {
                        var productRegexpString = new List<string>();
                        foreach (var product in PackageInfo.PatchInfo.ProductNameRegexp)
                        {
                            var temp = string.Format(PatchWizardScriptConstants.JsProductRegExpTextReplace, product);
                            // Backslashes are doubled so that the regex survives being placed
                            // inside a script string literal; for example `a\d` becomes `a\\d`.
                            // The Uninstall branch below does the same.
                            temp = temp.Replace("\\", "\\\\");
                            productRegexpString.Add(temp);
                        }

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.JsProductRegExpsText, string.Format(PatchWizardScriptConstants.JsProductRegExpsTextReplace, string.Join(",", productRegexpString)));
                    }
                    // If the silent-parameter placeholder is still present it is filled again;
                    // otherwise an uninstall-style silent-parameter list is filled.
                    // GetSilentParamArray gives one entry per regex, e.g. three regexes give the
                    // install parameters followed by two empty entries, each formatted and then
                    // comma-joined.
                    if (scriptText.Contains(PatchWizardScriptConstants.JsSilentParamsText))
                    {
                        scriptText = scriptText.Replace(PatchWizardScriptConstants.JsSilentParamsText, string.Format(PatchWizardScriptConstants.JsSilentParamsTextReplace, PackageInfo.PatchInfo.SilentInstallParameters));
                    }
                    else
                    if (scriptText.Contains(PatchWizardScriptConstants.JsUnInstallSilentParamsText))
                    {
                        var silentParams = GetSilentParamArray();
                        scriptText = scriptText.Replace(PatchWizardScriptConstants.JsUnInstallSilentParamsText, string.Format(PatchWizardScriptConstants.JsUnInstallSilentParamsTextReplace, string.Join(",", silentParams.Select(param => string.Format(PatchWizardScriptConstants.JsUnInstallSilentParamTextReplace, param)))));
                    }

                    return;

                // Uninstall scripts get the product regexes and the uninstall silent parameters
                // instead of install parameters.
                case SpsPackageType.Uninstall:

                    if (PackageInfo.PatchInfo.ProductNameRegexp.Count > 0)
                    {
                        var productRegexpString = new List<string>();
                        foreach (var productRegexps in PackageInfo.PatchInfo.ProductNameRegexp)
                        {
                            var temp = string.Format(PatchWizardScriptConstants.JsProductRegExpTextReplace, productRegexps);
                            temp = temp.Replace("\\", "\\\\");
                            productRegexpString.Add(temp);
                        }

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.JsProductRegExpsText, string.Format(PatchWizardScriptConstants.JsProductRegExpsTextReplace, string.Join(",", productRegexpString)));
                    }

                    // Each uninstall parameter is formatted with the item template and the items
                    // are comma-joined into the list template. The optional-parameter placeholder
                    // is emptied only inside this block, so with no uninstall parameters it stays
                    // in the script.
                    if (PackageInfo.PatchInfo.UninstallSilentParams.Count > 0)
                    {
                        var uninstallSilentParams = new List<string>();
                        foreach (var uninstallParam in PackageInfo.PatchInfo.UninstallSilentParams)
                        {
                            var uninstall = string.Format(PatchWizardScriptConstants.JsUnInstallSilentParamTextReplace, uninstallParam);
                            uninstallSilentParams.Add(uninstall);
                        }

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.JsUnInstallSilentParamsText, string.Format(PatchWizardScriptConstants.JsUnInstallSilentParamsTextReplace, string.Join(",", uninstallSilentParams)));

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.JsOptionalParamsText, string.Format(PatchWizardScriptConstants.JsOptionalTextReplace, PatchViewConstants.Empty));
                    }

                    return;

                // SPEvaluation scripts only have the optional-parameter placeholder emptied.
                // Package types not named in this switch get just title and GUID.
                case SpsPackageType.SPEvaluation:
                    scriptText = scriptText.Replace(PatchWizardScriptConstants.JsOptionalParamsText, string.Format(PatchWizardScriptConstants.JsOptionalTextReplace, PatchViewConstants.Empty));
                    break;
            }
        }

        /// <summary>
        /// PowerShell counterpart of SetScriptValues, with the same steps and placeholder constants
        /// taken from the Ps1 set, including the optional-parameter line memory in
        /// Ps1ScriptOptionalParamLine.
        /// </summary>
        public void SetPs1ScriptValues(ref string scriptText, SpsScriptType scriptType, SpsPackageType packageType)
        {
            Control.ControlCollection controls = previousPage.Controls;
            // Package name from the previous page's "packageName" text edit; GUID from
            // PackageInfo.
            scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1TitleText, string.Format(PatchWizardScriptConstants.Ps1TitleTextReplace, controls.FindControlTextByKey<TextEdit>("packageName")));
            scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1GuidText, string.Format(PatchWizardScriptConstants.Ps1GuidTextReplace, PackageInfo.PackageGuid));

            switch (packageType)
            {
                case SpsPackageType.AgentDeployment:
                    scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1SilentParamsText, string.Format(PatchWizardScriptConstants.Ps1SilentParamsTextReplace, PatchWizardAgentDeploymentConstants.ADSilentParamText));
                    return;
                case SpsPackageType.Install:
                case SpsPackageType.Template:
                    // Install parameters first; the later Contains check then usually picks the
                    // uninstall-style list instead.
                    scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1SilentParamsText, string.Format(PatchWizardScriptConstants.Ps1SilentParamsTextReplace, PackageInfo.PatchInfo.SilentInstallParameters));
                    // Throws when the previous page has no "optionalParameters" control; a control
                    // of another type gives null text, formatted as empty.
                    var installerParamControl = controls.Find("optionalParameters", true).First() as SpsInstallerParamControl;
                    string optionalParamsText = installerParamControl?.GetSelectedCommandlines();
                    // Same two-pass handling as the JavaScript method: fill the placeholder and
                    // remember the line, or swap the remembered line for a fresh one; both
                    // PowerShell cache slots are updated too.
                    if (scriptText.Contains(PatchWizardScriptConstants.Ps1OptionalParamsText))
                    {
                        Ps1ScriptOptionalParamLine = string.Format(PatchWizardScriptConstants.Ps1OptionalTextReplace, optionalParamsText);
                        scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1OptionalParamsText, Ps1ScriptOptionalParamLine);
                        ScriptReplaceText(ref Ps1MultiLingualScriptText, PatchWizardScriptConstants.Ps1OptionalParamsText, Ps1ScriptOptionalParamLine);
                        ScriptReplaceText(ref Ps1ScriptText, PatchWizardScriptConstants.Ps1OptionalParamsText, Ps1ScriptOptionalParamLine);
                    }
                    else
                    if (!string.IsNullOrEmpty(Ps1ScriptOptionalParamLine) && scriptText.Contains(Ps1ScriptOptionalParamLine))
                    {
                        scriptText = scriptText.Replace(Ps1ScriptOptionalParamLine, string.Format(PatchWizardScriptConstants.Ps1OptionalTextReplace, optionalParamsText));
                        ScriptReplaceText(ref Ps1MultiLingualScriptText, Ps1ScriptOptionalParamLine, string.Format(PatchWizardScriptConstants.Ps1OptionalTextReplace, optionalParamsText));
                        ScriptReplaceText(ref Ps1ScriptText, Ps1ScriptOptionalParamLine, string.Format(PatchWizardScriptConstants.Ps1OptionalTextReplace, optionalParamsText));
                        Ps1ScriptOptionalParamLine = string.Format(PatchWizardScriptConstants.Ps1OptionalTextReplace, optionalParamsText);
                    }

                    // Regexes are formatted, backslashes doubled, and comma-joined into the list
                    // template.
                    if (PackageInfo.PatchInfo.ProductNameRegexp.Count > 0)
                    {
                        var productRegexpString = new List<string>();
                        foreach (var product in PackageInfo.PatchInfo.ProductNameRegexp)
                        {
                            var temp = string.Format(PatchWizardScriptConstants.Ps1ProductRegExpTextReplace, product);
                            temp = temp.Replace("\\", "\\\\");
                            productRegexpString.Add(temp);
                        }

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1ProductRegExpsText, string.Format(PatchWizardScriptConstants.Ps1ProductRegExpsTextReplace, string.Join(",", productRegexpString)));
                    }
                    // Fills the install placeholder if still present, else an uninstall-style list
                    // with one entry per product regex from GetSilentParamArray.
                    if (scriptText.Contains(PatchWizardScriptConstants.Ps1SilentParamsText))
                    {
                        scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1SilentParamsText, string.Format(PatchWizardScriptConstants.Ps1SilentParamsTextReplace, PackageInfo.PatchInfo.SilentInstallParameters));
                    }
                    else
                    if (scriptText.Contains(PatchWizardScriptConstants.Ps1UnInstallSilentParamsText))
                    {
                        var silentParams = GetSilentParamArray();
                        scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1UnInstallSilentParamsText, string.Format(PatchWizardScriptConstants.Ps1UnInstallSilentParamsTextReplace, string.Join(",", silentParams.Select(param => string.Format(PatchWizardScriptConstants.Ps1UnInstallSilentParamTextReplace, param)))));
                    }

                    return;

                case SpsPackageType.Uninstall:

                    // In this Uninstall branch the regexes are inserted without doubling
                    // backslashes, unlike the Install and Template branch above and the JavaScript
                    // Uninstall branch.
                    if (PackageInfo.PatchInfo.ProductNameRegexp.Count > 0)
                    {
                        var productRegexpString = new List<string>();
                        foreach (var productRegexps in PackageInfo.PatchInfo.ProductNameRegexp)
                        {
                            var temp = string.Format(PatchWizardScriptConstants.Ps1ProductRegExpTextReplace, productRegexps);
                            productRegexpString.Add(temp);
                        }

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1ProductRegExpsText, string.Format(PatchWizardScriptConstants.Ps1ProductRegExpsTextReplace, string.Join(",", productRegexpString)));
                    }

                    // The optional-parameter placeholder is emptied only when there are uninstall
                    // parameters to fill.
                    if (PackageInfo.PatchInfo.UninstallSilentParams.Count > 0)
                    {
                        var uninstallSilentParams = new List<string>();
                        foreach (var uninstallParam in PackageInfo.PatchInfo.UninstallSilentParams)
                        {
                            var uninstall = string.Format(PatchWizardScriptConstants.Ps1UnInstallSilentParamTextReplace, uninstallParam);
                            uninstallSilentParams.Add(uninstall);
                        }

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1UnInstallSilentParamsText, string.Format(PatchWizardScriptConstants.Ps1UnInstallSilentParamsTextReplace, string.Join(",", uninstallSilentParams)));

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1OptionalParamsText, string.Format(PatchWizardScriptConstants.Ps1OptionalTextReplace, PatchViewConstants.Empty));
                    }

                    return;

                // SPEvaluation only empties the optional-parameter placeholder.
                case SpsPackageType.SPEvaluation:
                    scriptText = scriptText.Replace(PatchWizardScriptConstants.Ps1OptionalParamsText, string.Format(PatchWizardScriptConstants.Ps1OptionalTextReplace, PatchViewConstants.Empty));
                    break;
            }
        }
        /// <summary>
        /// VBScript counterpart of SetScriptValues, with the same steps and the Vbs placeholder
        /// constants, remembering the optional-parameter line in VbsScriptOptionalParamLine.
        /// </summary>
        public void SetVbsScriptValues(ref string scriptText, SpsScriptType scriptType, SpsPackageType packageType)
        {
            var controls = previousPage.Controls;
            scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsTitleText, string.Format(PatchWizardScriptConstants.VbsTitleTextReplace, controls.FindControlTextByKey<TextEdit>("packageName")));
            scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsGuidText, string.Format(PatchWizardScriptConstants.VbsGuidTextReplace, PackageInfo.PackageGuid));

            switch (packageType)
            {
                case SpsPackageType.AgentDeployment:
                    scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsSilentParamsText, string.Format(PatchWizardScriptConstants.VbsSilentParamsTextReplace, PatchWizardAgentDeploymentConstants.ADSilentParamText));
                    return;
                case SpsPackageType.Install:
                case SpsPackageType.Template:
                    // Install parameters are filled before the optional-parameter handling, as in
                    // the other two script types.
                    scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsSilentParamsText, string.Format(PatchWizardScriptConstants.VbsSilentParamsTextReplace, PackageInfo.PatchInfo.SilentInstallParameters));
                    var installerParamControl = controls.Find("optionalParameters", true).First() as SpsInstallerParamControl;
                    string optionalParamsText = installerParamControl?.GetSelectedCommandlines();
                    // First pass fills the placeholder and remembers the line; a later pass
                    // replaces the remembered line with one from the current selection, in the
                    // script and in both VBScript cache slots.
                    if (scriptText.Contains(PatchWizardScriptConstants.VbsOptionalParamsText))
                    {
                        VbsScriptOptionalParamLine = string.Format(PatchWizardScriptConstants.VbsOptionalTextReplace, optionalParamsText);
                        scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsOptionalParamsText, VbsScriptOptionalParamLine);
                        ScriptReplaceText(ref VbsMultiLingualScriptText, PatchWizardScriptConstants.VbsOptionalParamsText, VbsScriptOptionalParamLine);
                        ScriptReplaceText(ref VbsScriptText, PatchWizardScriptConstants.VbsOptionalParamsText, VbsScriptOptionalParamLine);
                    }
                    else
                    if (!string.IsNullOrEmpty(VbsScriptOptionalParamLine) && scriptText.Contains(VbsScriptOptionalParamLine))
                    {
                        scriptText = scriptText.Replace(VbsScriptOptionalParamLine, string.Format(PatchWizardScriptConstants.VbsOptionalTextReplace, optionalParamsText));
                        ScriptReplaceText(ref VbsMultiLingualScriptText, VbsScriptOptionalParamLine, string.Format(PatchWizardScriptConstants.VbsOptionalTextReplace, optionalParamsText));
                        ScriptReplaceText(ref VbsScriptText, VbsScriptOptionalParamLine, string.Format(PatchWizardScriptConstants.VbsOptionalTextReplace, optionalParamsText));
                        VbsScriptOptionalParamLine = string.Format(PatchWizardScriptConstants.VbsOptionalTextReplace, optionalParamsText);
                    }

                    // Regexes are formatted, backslashes doubled, and comma-joined into the list
                    // template.
                    if (PackageInfo.PatchInfo.ProductNameRegexp.Count > 0)
                    {
                        var productRegexpString = new List<string>();
                        foreach (var product in PackageInfo.PatchInfo.ProductNameRegexp)
                        {
                            var temp = string.Format(PatchWizardScriptConstants.VbsProductRegExpTextReplace, product);
                            temp = temp.Replace("\\", "\\\\");
                            productRegexpString.Add(temp);
                        }

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsProductRegExpsText, string.Format(PatchWizardScriptConstants.VbsProductRegExpsTextReplace, string.Join(",", productRegexpString)));
                    }
                    // Fills the install placeholder if present, else the uninstall-style list from
                    // GetSilentParamArray.
                    if (scriptText.Contains(PatchWizardScriptConstants.VbsSilentParamsText))
                    {
                        scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsSilentParamsText, string.Format(PatchWizardScriptConstants.VbsSilentParamsTextReplace, PackageInfo.PatchInfo.SilentInstallParameters));
                    }
                    else
                    if (scriptText.Contains(PatchWizardScriptConstants.VbsUnInstallSilentParamsText))
                    {
                        var silentParams = GetSilentParamArray();
                        scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsUnInstallSilentParamsText, string.Format(PatchWizardScriptConstants.VbsUnInstallSilentParamsTextReplace, string.Join(",", silentParams.Select(param => string.Format(PatchWizardScriptConstants.VbsUnInstallSilentParamTextReplace, param)))));
                    }

                    return;

                case SpsPackageType.Uninstall:

                    // As in the PowerShell method, this Uninstall branch inserts the regexes
                    // without doubling backslashes.
                    if (PackageInfo.PatchInfo.ProductNameRegexp.Count > 0)
                    {
                        var productRegexpString = new List<string>();
                        foreach (var productRegexps in PackageInfo.PatchInfo.ProductNameRegexp)
                        {
                            var temp = string.Format(PatchWizardScriptConstants.VbsProductRegExpTextReplace, productRegexps);
                            productRegexpString.Add(temp);
                        }

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsProductRegExpsText, string.Format(PatchWizardScriptConstants.VbsProductRegExpsTextReplace, string.Join(",", productRegexpString)));
                    }

                    // The optional-parameter placeholder is emptied only inside this block, i.e.
                    // only when uninstall parameters exist.
                    if (PackageInfo.PatchInfo.UninstallSilentParams.Count > 0)
                    {
                        var uninstallSilentParams = new List<string>();
                        foreach (var uninstallParam in PackageInfo.PatchInfo.UninstallSilentParams)
                        {
                            var uninstall = string.Format(PatchWizardScriptConstants.VbsUnInstallSilentParamTextReplace, uninstallParam);
                            uninstallSilentParams.Add(uninstall);
                        }

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsUnInstallSilentParamsText, string.Format(PatchWizardScriptConstants.VbsUnInstallSilentParamsTextReplace, string.Join(",", uninstallSilentParams)));

                        scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsOptionalParamsText, string.Format(PatchWizardScriptConstants.VbsOptionalTextReplace, PatchViewConstants.Empty));
                    }

                    return;

                case SpsPackageType.SPEvaluation:
                    scriptText = scriptText.Replace(PatchWizardScriptConstants.VbsOptionalParamsText, string.Format(PatchWizardScriptConstants.VbsOptionalTextReplace, PatchViewConstants.Empty));
                    break;
            }
        }
        /// <summary>
        /// Gets the files directly from the current package information or from the template file.
        /// </summary>
        /// <typeparam name="T">The type of product information for this patch.</typeparam>
        /// <param name="data">The provided patch information data.</param>
        /// <returns>A possibly empty list of files to include in a custom SPS build.</returns>
        private IEnumerable<FilePathToInclude> GetFilePathsToInclude<T>(T data)
        {
            // Agent deployment always gets one web row built from the server's absolute URI plus a
            // fixed path; Template packages take their rows from the template; all other types get
            // one web row or none.
            switch (PackageType)
            {
                case SpsPackageType.AgentDeployment:
                    return new List<FilePathToInclude> { new FilePathToInclude(toolSettings.SvmServer.AbsoluteUri + PatchWizardAgentDeploymentConstants.ADPackageFilePath, WebFile) };
                case SpsPackageType.Template:
                    return BuilPackagePathsForTemplate();
                default:
                    {
                        // The check reads the product's DownloadUrl, but the row added uses
                        // PackageInfo.PatchInfo.DirectDownload. Data that is not a ProductSps
                        // gives an empty list.
                        if (string.IsNullOrEmpty((data as ProductSps)?.DownloadUrl))
                        {
                            return new List<FilePathToInclude>();
                        }
                        else
                        {
                            return new List<FilePathToInclude> { new FilePathToInclude(PackageInfo.PatchInfo.DirectDownload, WebFile) };
                        }
                    }
            }
        }

        /// <summary>
        /// Turns each child node of the template's /packageContent/packageFiles node into a grid
        /// row. The node must exist when TemplateInfo is set, since its ChildNodes are read without
        /// a null check.
        /// </summary>
        private IEnumerable<FilePathToInclude> BuilPackagePathsForTemplate()
        {
            if (TemplateInfo == null)
            {
                return new List<FilePathToInclude>();
            }
            XmlNode packageFiles = TemplateInfo.Document.SelectSingleNode("/packageContent/packageFiles");
            List<FilePathToInclude> fileList = new List<FilePathToInclude>();
            foreach (XmlNode node in packageFiles.ChildNodes)
            {
                fileList.Add(new FilePathToInclude(node.InnerText, node.InnerText.StartsWith(Http, StringComparison.OrdinalIgnoreCase) ? WebFile : LocalFile));
            }
            return fileList;
        }
        /// <summary>
        /// Replaces text in a cache slot passed by ref, so the caller's field is updated. Null or
        /// empty slots are left alone, which keeps unloaded variants empty and lets them be fetched
        /// later.
        /// </summary>
        private void ScriptReplaceText(ref string inputScriptText, string textTobeReplaced, string replacement)
        {
            if (!string.IsNullOrEmpty(inputScriptText))
            {
                inputScriptText = inputScriptText.Replace(textTobeReplaced, replacement);
            }
        }
        /// <summary>
        /// Stores text in exactly one of the six cache slots, chosen by the combo's current script
        /// type and IsMultilingual; other script types store nothing.
        /// </summary>
        private void SetScriptText(string scriptText)
        {
            switch (((source.SelectedItem).ToString()).GetEnumValueFromDescription<SpsScriptType>())
            {
                case SpsScriptType.js:
                    {
                        if (IsMultilingual)
                        {
                            JsMultiLingualScriptText = scriptText;
                        }
                        else
                        {
                            JsScriptText = scriptText;
                        }
                    }
                    break;
                case SpsScriptType.ps1:
                    {
                        if (IsMultilingual)
                        {
                            Ps1MultiLingualScriptText = scriptText;
                        }
                        else
                        {
                            Ps1ScriptText = scriptText;
                        }
                    }
                    break;
                case SpsScriptType.vbs:
                    {
                        if (IsMultilingual)
                        {
                            VbsMultiLingualScriptText = scriptText;
                        }
                        else
                        {
                            VbsScriptText = scriptText;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Reads the cache slot for the combo's current script type and the given language-aware
        /// flag. It returns string.Empty, never null, for an empty slot or an unknown script type,
        /// which tells LoadScriptEditor to fetch the script.
        /// </summary>
        private string GetScriptText(bool _isMultiLingual)
        {
            switch (((source.SelectedItem).ToString()).GetEnumValueFromDescription<SpsScriptType>())
            {
                case SpsScriptType.js:
                    {
                        if (!_isMultiLingual)
                        {
                            if (!string.IsNullOrEmpty(JsScriptText))
                            {
                                return JsScriptText;
                            }
                            return string.Empty;
                        }
                        else
                        if (!string.IsNullOrEmpty(JsMultiLingualScriptText))
                        {
                            return JsMultiLingualScriptText;
                        }
                        return string.Empty;
                    }
                case SpsScriptType.ps1:
                    {
                        if (!_isMultiLingual)
                        {
                            if (!string.IsNullOrEmpty(Ps1ScriptText))
                            {
                                return Ps1ScriptText;
                            }
                            return string.Empty;
                        }
                        else
                        if (!string.IsNullOrEmpty(Ps1MultiLingualScriptText))
                        {
                            return Ps1MultiLingualScriptText;
                        }
                        return string.Empty;
                    }
                case SpsScriptType.vbs:
                    {
                        if (!_isMultiLingual)
                        {
                            if (!string.IsNullOrEmpty(VbsScriptText))
                            {
                                return VbsScriptText;
                            }
                            return string.Empty;
                        }
                        else
                        if (!string.IsNullOrEmpty(VbsMultiLingualScriptText))
                        {
                            return VbsMultiLingualScriptText;
                        }
                        return string.Empty;
                    }
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Reads the template's /packageContent/onlyLanguages text; bool.TryParse accepts "true" or
        /// "false" in any case. Setting Checked raises CheckedChanged when the value changes, which
        /// reloads the editor. Unparsable or missing values change nothing.
        /// </summary>
        private void SetLanguageAwareNessValueInTemplate()
        {

            if (bool.TryParse(TemplateInfo?.Document.SelectSingleNode("/packageContent/onlyLanguages")?.InnerText, out bool onlylanguagesvalue))
            {
                checkEditLangAwarInstallation.Checked = onlylanguagesvalue;
                IsMultilingual = onlylanguagesvalue;
            }
        }

        /// <summary>
        /// Remembers the new index so a later LoadScriptTypes call keeps it, then reloads the
        /// editor for the new type using the product saved by LoadControlData. Being async void,
        /// any exception surfaces on the UI context rather than to a caller.
        /// </summary>
        private async void ComboEditScriptType_SelectedIndexChanged(object sender, EventArgs e)
        {
            languageScriptSelectedIndex = source.SelectedIndex;
            await LoadScriptEditor(Product, ((source.SelectedItem).ToString()).GetEnumValueFromDescription<SpsScriptType>());
        }

        /// <summary>
        /// Flips the cache slot pair first, then reloads; the other variant's cached text is used
        /// if present, otherwise a script is fetched with the new language-aware flag.
        /// </summary>
        private async void checkEditLangAwarInstallation_CheckChanged(object sender, EventArgs e)
        {
            IsMultilingual = checkEditLangAwarInstallation.Checked;
            await LoadScriptEditor(Product, ((source.SelectedItem).ToString()).GetEnumValueFromDescription<SpsScriptType>());
        }
        /// <summary>
        /// A chosen file is added with the local-file status; cancelling the dialog changes
        /// nothing.
        /// </summary>
        private void ButtonLocalFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                packageFiles.AddOrRemoveSinglePathAndRefreshDataSource(new FilePathToInclude(openFileDialog.FileName, LocalFile));
            }
        }

        /// <summary>
        /// Only a Yes result from the dialog adds its path; any other result discards it.
        /// </summary>
        private void ButtonDownloadFile_Click(object sender, EventArgs e)
        {
            AddNewWebFileView addWebFile = new AddNewWebFileView();
            if (addWebFile.ShowDialog() == DialogResult.Yes)
            {
                packageFiles.AddOrRemoveSinglePathAndRefreshDataSource(addWebFile.FilePathToInclude);
            }
        }

        /// <summary>
        /// With no language list an error is shown and nothing changes. Otherwise the dialog gets a
        /// copy of the languages and the current rows, and on Yes its list replaces the grid's data
        /// source as a whole.
        /// </summary>
        private void ButtonLocalisationFile_Click(object sender, EventArgs e)
        {
            if (PackageInfo.Languages == null)
            {
                messageboxService.ShowError("There are no available localised language files for this package.", "No Localised Language Package");
                return;
            }
            var languages = PackageInfo.Languages.Copy();
            AddNewLocalisedFilesView addLocalisedFile = new AddNewLocalisedFilesView();
            addLocalisedFile.LoadView(languages, packageFiles.DataSource as List<FilePathToInclude>);
            if (addLocalisedFile.ShowDialog() == DialogResult.Yes)
            {
                packageFiles.DataSource = addLocalisedFile.FilePathsToInclude;
                packageFiles.RefreshDataSource();
            }
        }
        /// <summary>
        /// Only row menus are changed: the default items are removed and one item per MenuItems
        /// caption is added, each starting its own group and each routed to
        /// OnContextMenuItem_Click.
        /// </summary>
        private void GridViewPackageFiles_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType != GridMenuType.Row)
                return;
            e.Menu.Items.Clear();

            var view = sender as GridView;
            foreach (var item in MenuItems)
            {
                DXMenuItem menuItem = new DXMenuCheckItem(item, view.OptionsView.AllowCellMerge, null, OnContextMenuItem_Click);
                menuItem.BeginGroup = true;
                e.Menu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Acts on the focused row. Edit opens the web-file dialog preloaded with that row and, on
        /// Yes, replaces the row with the dialog's result; Remove calls the add-or-remove helper
        /// with true. Any exception is logged and not rethrown.
        /// </summary>
        private void OnContextMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid has one view, set in the designer, so index 0 is the files view.
                var view = (GridView)packageFiles.Views[0];
                var row = view.GetRow(view.FocusedRowHandle) as FilePathToInclude;
                var menu = (sender as DXMenuCheckItem);
                var caption = menu.Caption;
                switch (caption)
                {
                    case "Edit":
                        var webVM = new AddNewWebFileView();
                        webVM.LoadView(row);
                        if (webVM.ShowDialog() == DialogResult.Yes)
                        {
                            packageFiles.EditSinglePathAndRefreshDataSource(row, webVM.FilePathToInclude);
                        }
                        break;
                    case "Remove":
                        packageFiles.AddOrRemoveSinglePathAndRefreshDataSource(row, true);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
            }

        }

        /// <summary>
        /// Builds one silent-parameter entry per product regex, with at least one: the first holds
        /// the install parameters and the rest are empty. E.g. 0 or 1 regexes give one entry; 3
        /// regexes give the parameters plus two empty strings.
        /// </summary>
        private List<string> GetSilentParamArray()
        {
            var silentParams = new List<string>();
            silentParams.Add(PackageInfo.PatchInfo.SilentInstallParameters);
            for (int i = 1; i < PackageInfo.PatchInfo.ProductNameRegexp.Count; i++)
            {
                silentParams.Add("");
            }

            return silentParams;
        }

        /// <summary>
        /// Uninstall packages always pass. Other types pass only when every grid path passes
        /// DoGridPathValidate; a failure comes back with the applicability path message.
        /// </summary>
        public KeyValuePair<bool, string> ValidateControl()
        {
            if (PackageType == SpsPackageType.Uninstall)
            {
                return new KeyValuePair<bool, string>(true, string.Empty);
            }
            var valid = packageFiles.DoGridPathValidate("");
            return new KeyValuePair<bool, string>(valid, !valid ? PatchWizardMessageConstants.ApplicabilityPathValidationErrorText : string.Empty);
        }

        /// <summary>
        /// Builds an SPS executable from the current editor script and the grid's files. For each
        /// row it works out a download URI and file name by package type, fetches the file into the
        /// package cache with retries, copies local additional packages on the first row, then
        /// calls BuildSpsFile and shows the output path on success.
        /// </summary>
        private async void buttonSpsFile_Click(object sender, EventArgs e)
        {
            var filename = string.Empty;
            PackageCacheOptions options;
            PackageCacheEntry files = null; Uri uri;
            string Csiafilename = "CSIASetup.exe";
            string spsPkgFileName = "sps.exe";
            string overwrite = "Overwrite SPS File";
            PackageCacheEntry file = null;
            List<string> multiplePath = new List<string>();
            IList<PackageCacheEntry> additionalFiles = new List<PackageCacheEntry>();
            // The location label is shown at once; the path box stays hidden until a built file is
            // confirmed to exist.
            this.labelSpsLocation.Visible = true;
            this.layoutControlItem14.Visibility = LayoutVisibility.Never;
            var view = (GridView)packageFiles.Views[0];

            // The package GUID is the cache category of every entry, so downloads, script and
            // output share one cache location.
            Guid category = PackageInfo.PackageGuid;
            // Taken from the editor now, so unsaved edits are built; the cache slots are not
            // updated.
            editorScriptText = spsScriptEditorControl.GetCurrentScript();
            SpsScript script;
            // The script type comes from comparing the combo's selected description with
            // "VBScript" and "PowerShell"; anything else is built as JavaScript.
            if ((source.SelectedItem).Equals("VBScript"))
            {
                script = new SpsScript
                {
                    Script = editorScriptText,
                    Type = SpsScriptType.vbs
                };
            }
            else
            if ((source.SelectedItem).Equals("PowerShell"))
            {
                script = new SpsScript
                {
                    Script = editorScriptText,
                    Type = SpsScriptType.ps1
                };
            }
            else
            {
                script = new SpsScript
                {
                    Script = editorScriptText,
                    Type = SpsScriptType.js
                };
            }
            // Fetched before the try block, so a failure here reaches the UI context unwrapped.
            SvmCheckLoginResult = await uiHelper.GetConfigureViewData();
            try
            {
                // uri, filename and file are overwritten on each row, so the single-file path used
                // later is the last row's, while multiplePath collects every downloaded path.
                for (int row = 0; row < view.DataRowCount; row++)
                {
                    var rowSelected = view.GetRow(row) as FilePathToInclude;
                    // Agent deployment needs a non-empty AgentUid; blank gives an error and stops
                    // the build. A missing row also stops it.
                    if (PackageType == SpsPackageType.AgentDeployment)
                    {
                        if (rowSelected != null)
                        {
                            if (!string.IsNullOrWhiteSpace(SvmCheckLoginResult.AgentUid))
                            {
                                // The first 32 characters of AgentUid are the user and the next 32
                                // the token, so AgentUid needs at least 64 characters; a shorter
                                // one makes Substring throw, which the catch below wraps. Host and
                                // port are added as further switches.
                                string svmcredentials = "/User='" + SvmCheckLoginResult.AgentUid.Substring(0, 32) + "' /Token='" + SvmCheckLoginResult.AgentUid.Substring(32, 32) + "' /Host='" + SvmCheckLoginResult.AgentHost + "' /Port='" + SvmCheckLoginResult.AgentPort + "'";
                                // The agent UID placeholder is replaced in the editor snapshot and
                                // the SpsScript is rebuilt, because the one made above still holds
                                // the unreplaced text.
                                editorScriptText = editorScriptText.Replace("##GALMEVIK_AGENT_UID_PARAMS##", svmcredentials);
                                if ((source.SelectedItem).Equals("VBScript"))
                                {
                                    script = new SpsScript
                                    {
                                        Script = editorScriptText,
                                        Type = SpsScriptType.vbs
                                    };
                                }
                                else
                                if ((source.SelectedItem).Equals("PowerShell"))
                                {
                                    script = new SpsScript
                                    {
                                        Script = editorScriptText,
                                        Type = SpsScriptType.ps1
                                    };
                                }
                                else
                                {
                                    script = new SpsScript
                                    {
                                        Script = editorScriptText,
                                        Type = SpsScriptType.js
                                    };
                                }
                                // Agent deployment always saves under the fixed installer name,
                                // and its URL gets the enhanced rename, token and customer id.
                                filename = Csiafilename;
                                string value = GetUriValueEnhanced(rowSelected.Path, toolSettings.SvmToken, SvmCheckLoginResult.SettingsData.CstId);
                                uri = new Uri(value);
                            }
                            else
                            {
                                messageboxService.ShowError("Unable to connect to SVM Server. Please check logs for more information.", "Error");
                                return;
                            }
                        }
                        else
                        {
                            messageboxService.ShowInfo(PatchWizardMessageConstants.ApplicabilityPathValidationErrorText, "Error");
                            return;
                        }
                    }
                    else if (PackageType == SpsPackageType.SPEvaluation)
                    {
                        // SPEvaluation uses the row path unchanged as the URI and its last '/'
                        // segment as the file name; Uri throws for a relative path.
                        if (rowSelected != null)
                        {
                            string value = rowSelected.Path;
                            uri = new Uri(value);
                            int length = rowSelected.Path.Split(Separator).Length;
                            filename = rowSelected.Path.Split(Separator)[length - 1];
                        }
                        else
                        {
                            messageboxService.ShowInfo(PatchWizardMessageConstants.ApplicabilityPathValidationErrorText, "Error");
                            return;
                        }
                    }
                    else if (PackageType == SpsPackageType.Uninstall)
                    {
                        // Uninstall downloads nothing; a null uri sends this row to the branch
                        // that only creates a cache entry.
                        uri = null;
                    }
                    else
                    {
                        if (rowSelected != null)
                        {
                            // Throws when the previous page lacks "optionalParameters". With no
                            // installer parameter selected the standard file is fetched; otherwise
                            // the "-enhanced" variant is.
                            var optionalParameters = (previousPage.Controls.Find("optionalParameters", true).First() as SpsInstallerParamControl);
                            if (optionalParameters.installerParam == null)
                            {
                                // Contains("SPS") is case-sensitive and matches anywhere in the
                                // path. Such paths get token and customer id appended, and the
                                // name is the path minus the SPS download prefix.
                                if (rowSelected.Path.Contains("SPS"))
                                {
                                    uri = new Uri(GetUriValue(rowSelected.Path, toolSettings.SvmToken, SvmCheckLoginResult.SettingsData.CstId));
                                    filename = rowSelected.Path.Replace("http://dl.galmevik.com/SPS/", "").Trim();
                                }
                                else if (rowSelected.Path.Contains("dl.galmevik.com/") && !rowSelected.Path.Contains("SPS"))
                                {
                                    uri = new Uri(rowSelected.Path);
                                    filename = rowSelected.Path.Replace("http://dl.galmevik.com/", "").Trim();
                                }
                                else
                                {
                                    // Any other URL: fetched as is and named after its last '/'
                                    // segment, e.g. "a/b/setup.exe" gives "setup.exe".
                                    uri = new Uri(rowSelected.Path);
                                    int length = rowSelected.Path.Split(Separator).Length;
                                    filename = rowSelected.Path.Split(Separator)[length - 1];
                                }
                            }
                            else
                            if (rowSelected.Path.Contains("SPS"))
                            {
                                // Enhanced variant: every ".exe" in the name becomes
                                // "-enhanced.exe", e.g. "tool.exe" in the SPS folder gives
                                // "tool-enhanced.exe", matching the URL built by
                                // GetUriValueEnhanced.
                                uri = new Uri(GetUriValueEnhanced(rowSelected.Path, toolSettings.SvmToken, SvmCheckLoginResult.SettingsData.CstId));
                                filename = rowSelected.Path.Replace("http://dl.galmevik.com/SPS/", "").Trim().Replace(".exe", "-enhanced.exe");
                            }
                            else if (rowSelected.Path.Contains("dl.galmevik.com/") && !rowSelected.Path.Contains("SPS"))
                            {
                                uri = new Uri(rowSelected.Path);
                                filename = rowSelected.Path.Replace("http://dl.galmevik.com/", "").Trim().Replace(".exe", "-enhanced.exe");
                            }
                            else
                            {
                                uri = new Uri(rowSelected.Path);
                                int length = rowSelected.Path.Split(Separator).Length;
                                filename = rowSelected.Path.Split(Separator)[length - 1];
                            }
                        }
                        else
                        {
                            messageboxService.ShowInfo(PatchWizardMessageConstants.ApplicabilityPathValidationErrorText, "Error");
                            return;
                        }
                    }
                    // Local additional packages are copied once, on the first grid row, and each
                    // copy uses the package's own file name.
                    foreach (AdditionalPackage Package in this.AdditionalPack)
                    {
                        if (row == 0 && !string.IsNullOrWhiteSpace(Package.PackageLocalPath))
                        {
                            additionalFiles.Add(CopyLocalFile(Package.PackageLocalPath, new PackageCacheOptions(category,
                                                                                                Path.GetFileName(Package.PackageLocalPath),
                                                                                                CacheConflict.Allow,
                                                                                                3,
                                                                                                0.5,
                                                                                                (string)null)));
                        }
                    }
                    // A new client per row, sending a fixed User-Agent header on its requests.
                    Client = new HttpClient();
                    Client.DefaultRequestHeaders.Add("User-Agent", "Software Vulnerability Manager Patch Daemon");
                    // Rows with a URI are fetched; a row without one only gets a cache entry, with
                    // no file written.
                    if (uri != null)
                    {
                        // Downloads use CacheConflict.Rename, while additional packages and the
                        // no-URI entry use CacheConflict.Allow.
                        options = new PackageCacheOptions(uri,
                                                                category,
                                                                filename,
                                                                CacheConflict.Rename,
                                                                3,
                                                                0.5,
                                                                (string)null);
                        // The entry is created before the retry loop so file is non-null even if
                        // the loop ends through a return.
                        file = new PackageCacheEntry(category, options.FileName, uri, options.SubFolder);
                        this.labelSpsLocation.Text = "Downloading required files...";
                        // The delay doubles before each wait: starting from d, the waits are 2d,
                        // 4d and so on, at most MaxAttempts - 1 of them.
                        TimeSpan attemptDelay = options.InitialRetryDelay;
                        for (int attempt = 1; attempt <= options.MaxAttempts; attempt++)
                        {
                            // URIs whose text starts with "http" go through HttpClient; any other
                            // URI, such as a file URI, is copied by DownloadAsyncLocalFile and
                            // ends the loop after one attempt. ResponseHeadersRead returns once
                            // headers arrive, leaving the body for DownloadAsync to read.
                            if (uri.ToString().StartsWith(Http))
                            {
                                response = await Client.GetAsync(uri,
                                                HttpCompletionOption.ResponseHeadersRead);
                            }
                            else
                            {
                                file = await PackageCacheEntry.DownloadAsyncLocalFile(options);
                                multiplePath.Add(file.LocalPath);
                                break;
                            }
                            // A reason phrase containing "Not Found" stops the whole build at
                            // once, with no retry.
                            if (response.ReasonPhrase.Contains("Not Found"))
                            {
                                this.labelSpsLocation.Text = string.Empty;
                                messageboxService.ShowInfo("Failed to download file from the specified URL.", "Error");
                                return;
                            }
                            // A failed status is retried only while attempts remain. A failure on
                            // the last attempt ends the build without saving the response body.
                            if (!response.IsSuccessStatusCode
                                                        && attempt < options.MaxAttempts)
                            {
                                attemptDelay = attemptDelay.Add(attemptDelay);
                                await Task.Delay(attemptDelay);
                            }
                            else
                            {
                                if (!response.IsSuccessStatusCode)
                                {
                                    this.labelSpsLocation.Text = string.Empty;
                                    messageboxService.ShowInfo("Failed to download file from the specified URL.", "Error");
                                    return;
                                }
                                // The body is written into the cache and its path recorded for the
                                // sps.exe arguments.
                                file = await PackageCacheEntry.DownloadAsync(response, options);
                                multiplePath.Add(file.LocalPath);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Uninstall rows end here: an entry with the current file name and a null
                        // URI, so the main file is left out of the build arguments.
                        options = new PackageCacheOptions(category,
                                                                 filename,
                                                                 CacheConflict.Allow,
                                                                 3,
                                                                 0.5,
                                                                 (string)null);
                        file = new PackageCacheEntry(category, options.FileName, uri, options.SubFolder);
                    }
                }
                // Uses the last row's file. An empty grid leaves file null, so a non-Uninstall
                // build ends with the failure message.
                if (file != null && PackageType != SpsPackageType.Uninstall)
                {
                    // With an empty script BuildSpsFile returns the downloaded file unchanged, and
                    // the existence check below then looks at that file.
                    file = BuildSpsFile(category, script, file, additionalFiles, multiplePath, spsPkgFileName);
                    this.buttonSpsFile.Text = overwrite;
                    this.labelSpsLocation.Text = "SPS File Location ";
                    // The success message and path are shown only when the result exists;
                    // otherwise the handler ends with no message.
                    if (File.Exists(file.LocalPath))
                    {
                        this.textEditLocalPath.Text = file.LocalPath;
                        this.layoutControlItem14.Visibility = LayoutVisibility.Always;
                        messageboxService.ShowInfo(PatchWizardMessageConstants.SPSFileDownloadCompleted, "Success");
                        return;
                    }
                }
                else
                {
                    if (PackageType == SpsPackageType.Uninstall)
                    {
                        // Uninstall passes the null files variable as the main file, so the
                        // package holds only the script and additional packages.
                        file = BuildSpsFile(category, script, files, additionalFiles, multiplePath, spsPkgFileName);
                        this.buttonSpsFile.Text = overwrite;
                        this.labelSpsLocation.Text = "SPS File Location ";
                        this.textEditLocalPath.Text = file.LocalPath;
                        this.layoutControlItem14.Visibility = LayoutVisibility.Always;
                        messageboxService.ShowInfo(PatchWizardMessageConstants.SPSFileDownloadCompleted, "Success");
                        return;
                    }
                    messageboxService.ShowInfo(PatchWizardMessageConstants.SPSFileDownloadFailed, "Error");
                }
            }
            catch (Exception ex)
            {
                // Any failure in the build is rethrown as a new Exception whose message is the
                // failure text formatted with the original message; the original is not attached
                // as inner exception.
                throw new Exception(string.Format(PatchWizardMessageConstants.SPSFileDownloadFailed, ex.Message));
            }
        }

        /// <summary>
        /// Paths starting with "skip" are not copied: the path text itself is written into the
        /// cache file. Any other path is copied with overwrite on.
        /// </summary>
        private PackageCacheEntry CopyLocalFile(string localPath, PackageCacheOptions options)
        {
            if (localPath.StartsWith("skip"))
            {
                return AllocateFile(options, (PackageCacheEntry e) =>
                {
                    File.WriteAllText(e.LocalPath, localPath);
                });
            }
            return AllocateFile(options, (PackageCacheEntry e) =>
            {
                File.Copy(localPath, e.LocalPath, (true));
            });

        }
        /// <summary>
        /// With a non-empty script, allocates the output entry named spsPkgFileName in the "Build"
        /// subfolder, replacing an older one, and runs the builder into its path. With a null or
        /// empty script it returns the given file unchanged and builds nothing.
        /// </summary>
        protected static PackageCacheEntry BuildSpsFile(Guid packageId, SpsScript? script, PackageCacheEntry file, IEnumerable<PackageCacheEntry> additionalFiles, List<string> multiplePath, string spsPkgFileName = "sps.exe")
        {
            if (!string.IsNullOrEmpty(script?.Script))
            {
                return (AllocateFile(new PackageCacheOptions(packageId,
                    spsPkgFileName,
                    CacheConflict.Replace,
                    3,
                    0.5,
                    "Build"),
                    e => BuildSpsFile(e.LocalPath,
                                        packageId,
                                        script.Value.Script,
                                        script.Value.Type,
                                        file,
                                        additionalFiles, multiplePath)
                    ));
            }
            return file;
        }
        /// <summary>
        /// Writes the script to a cache file named for its type, checks that sps.exe and the type's
        /// stub exist in the application folder, then runs sps.exe with type switch, stub, output
        /// path, script path and the package files. Throws WorkExecutionException when a required
        /// file is missing or no output appears.
        /// </summary>
        protected static void BuildSpsFile(string spsBuildPath, Guid packageId, string script, SpsScriptType? scriptType, PackageCacheEntry file, IEnumerable<PackageCacheEntry> additionalFiles, List<string> multiplePath)
        {
            var scriptEntry = AllocateFile(new PackageCacheOptions(packageId,
                                                                   scriptType.ScriptFile(),
                                                                   CacheConflict.Replace,
                                                                   3,
                                                                   0.5,
                                                                   (string)null),
                                            e => File.WriteAllText(e.LocalPath, script));
            var spsExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sps.exe");
            if (!File.Exists(spsExe))
            {
                throw new WorkExecutionException("Could not find '" + spsExe + "'.");
            }
            var stubExeFullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, scriptType.StubExeFile());
            if (!File.Exists(stubExeFullPath))
            {
                throw new WorkExecutionException("Could not find '" + stubExeFullPath + "'.");
            }
            // The first four arguments are fixed in this order; the files come after them.
            IList<string> cmdLineArgs = new List<string>{
                                            scriptType.CmdLineArg(),
                                            stubExeFullPath,
                                            spsBuildPath,
                                            scriptEntry.LocalPath
                                        };
            // With zero or one download the main file's path is used, and a null path is dropped
            // later. With several downloads all their paths are passed, e.g. two downloaded rows
            // add both paths.
            if (multiplePath.Count <= 1)
            {
                cmdLineArgs.Add(file?.LocalPath);
            }
            else
            {
                foreach (var filepath in multiplePath)
                {
                    cmdLineArgs.Add(filepath);
                }
            }


            // Additional packages always follow the main files.
            additionalFiles.ToList().ForEach(e => cmdLineArgs.Add(e.LocalPath));

            // Null and empty arguments are dropped and each remaining one is wrapped in double
            // quotes, e.g. ["a", null, "b c"] becomes "a" "b c" with the quotes.
            var proc = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    FileName = spsExe,
                    Arguments = string.Join(" ", cmdLineArgs.Where(e => !string.IsNullOrEmpty(e))
                                                                        .Select(e => "\"" + e + "\"")),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true,
                }
            };
            // ReadToEnd comes before WaitForExit so the child cannot block on a full output pipe
            // while this thread waits for it to exit.
            proc.Start();
            proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            // The exit code of sps.exe is not read. Success is judged only by whether the output
            // file exists. Standard output is read only to drain it.
            if (!File.Exists(spsBuildPath))
            {
                throw new WorkExecutionException("Error building SPS package '" + spsBuildPath + "'.");
            }
        }
        /// <summary>
        /// Creates a cache entry from the options with no URI and lets populate write its content
        /// to entry.LocalPath. A null FileName throws ArgumentException before anything is written.
        /// </summary>
        public static PackageCacheEntry AllocateFile(PackageCacheOptions options, Action<PackageCacheEntry> populate)
        {
            if (options.FileName == null)
            {
                throw new ArgumentException("FileName must not be null");
            }
            var entry = new PackageCacheEntry(options.Category, options.FileName, null, options.SubFolder);
            populate(entry);
            return entry;
        }
        /// <summary>
        /// Swaps the SPS download prefix for the configured replacement URL, renames every ".exe"
        /// to "-enhanced.exe" and appends token and customer id. E.g. the prefix plus "tool.exe"
        /// with token T and id 7 gives the replacement URL plus
        /// "tool-enhanced.exe&amp;token=T&amp;cstid=7".
        /// </summary>
        public string GetUriValueEnhanced(string downloadPath, string SvmToken, int CstId)
        {
            return string.Format("{0}&token={1}&cstid={2}",
                    downloadPath.Replace("http://dl.galmevik.com/SPS/", PatchWizardAgentDeploymentConstants.ADReplaceUrl).Replace(".exe", "-enhanced.exe"),
                    SvmToken,
                    CstId);
        }
        /// <summary>
        /// Same as GetUriValueEnhanced without the rename: the prefix is swapped and
        /// "&amp;token=...&amp;cstid=..." is appended to the path.
        /// </summary>
        public string GetUriValue(string downloadPath, string SvmToken, int CstId)
        {
            return string.Format("{0}&token={1}&cstid={2}",
                    downloadPath.Replace("http://dl.galmevik.com/SPS/", PatchWizardAgentDeploymentConstants.ADReplaceUrl),
                    SvmToken,
                    CstId);
        }
    }
}
