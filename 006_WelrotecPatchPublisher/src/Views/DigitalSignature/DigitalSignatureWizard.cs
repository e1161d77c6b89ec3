/*
 * Lets the user pick how packages are signed (none, standard with a PFX file or a certificate
 * store, or custom), then loads and saves that choice as a JSON file under the common application
 * data folder. The constructor must run InitializeComponent, then InitializePanels, then
 * LoadConfiguration: the panels need panelContainer, and loading fills the panels. Every radio
 * button's CheckedChanged handler calls UpdatePanelVisibility, so at most one detail panel shows
 * at a time. Save validates the active panel, copies the radio state and that panel's fields into
 * the shared _configuration, and writes it to disk. Test copies the same state into a separate
 * object and only validates it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.Signing;
using Welrotec.PatchPublisher.Core.Services.Signing;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Controller.Services.Signing;

namespace Welrotec.PatchPublisher.Views.DigitalSignature
{
    using Logging = Welrotec.PatchPublisher.Logging.Logging;

    /// <summary>
    /// Main wizard for configuring digital signature settings.
    /// </summary>
    public class DigitalSignatureWizard : XtraForm
    {
        private readonly ICertificateService _certificateService;
        private readonly IPackageSigningService _signingService;

        /// <summary>
        /// The object exposed through Configuration. LoadConfiguration always leaves it non-null,
        /// even when loading fails. SaveConfiguration changes it in place before writing, so a
        /// caller reading Configuration sees whatever the last save attempt set.
        /// </summary>
        private SigningConfiguration _configuration;
        /// <summary>
        /// The three panels are created once in InitializePanels and kept for the life of the form;
        /// only their Visible flags change after that.
        /// </summary>
        private PfxCertificatePanel _pfxPanel;
        private CertStorePanel _certStorePanel;
        private CustomSigningPanel _customPanel;

        /// <summary>
        /// Gets the configured signing configuration.
        /// </summary>
        public SigningConfiguration Configuration => _configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalSignatureWizard"/> class.
        /// </summary>
        public DigitalSignatureWizard(
            ICertificateService certificateService,
            IPackageSigningService signingService)
        {
            Logging.Logger.Info("[DigitalSignatureWizard] Initializing Digital Signature Wizard");

            // Both services are required. The parameterless constructor supplies default
            // instances.
            _certificateService = certificateService ?? throw new ArgumentNullException(nameof(certificateService));
            _signingService = signingService ?? throw new ArgumentNullException(nameof(signingService));

            // Builds the designer controls first, because InitializePanels adds to panelContainer
            // and LoadConfiguration sets the radio buttons.
            InitializeComponent();
            InitializePanels();
            LoadConfiguration();

            Logging.Logger.Info("[DigitalSignatureWizard] Wizard initialization complete");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalSignatureWizard"/> class with default services.
        /// </summary>
        public DigitalSignatureWizard()
            : this(new CertificateService(), new PackageSigningService(new CertificateService(), new SignToolService()))
        {
        }

        /// <summary>
        /// Initializes the signing configuration panels.
        /// </summary>
        private void InitializePanels()
        {
            Logging.Logger.Info("[DigitalSignatureWizard] Initializing signing panels");

            // The PFX and certificate-store panels get the same certificate service instance that
            // the wizard holds.
            _pfxPanel = new PfxCertificatePanel(_certificateService)
            {
                Dock = DockStyle.Fill
            };

            _certStorePanel = new CertStorePanel(_certificateService)
            {
                Dock = DockStyle.Fill
            };

            _customPanel = new CustomSigningPanel
            {
                Dock = DockStyle.Fill
            };

            // All three panels fill the same container and overlap, so their Visible flags alone
            // decide which one the user sees.
            panelContainer.Controls.Add(_pfxPanel);
            panelContainer.Controls.Add(_certStorePanel);
            panelContainer.Controls.Add(_customPanel);

            // Hidden until UpdatePanelVisibility shows the one that matches the radio buttons.
            _pfxPanel.Visible = false;
            _certStorePanel.Visible = false;
            _customPanel.Visible = false;

            Logging.Logger.Info("[DigitalSignatureWizard] Panels initialized successfully");
        }

        /// <summary>
        /// Loads the existing configuration or creates a new one.
        /// </summary>
        private void LoadConfiguration()
        {
            try
            {
                // Get config file path
                string configDir = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "PatchPublisher");
                // SaveConfiguration builds the same path separately, so the two must be changed
                // together.
                string configPath = Path.Combine(configDir, "DigitalSignature.json");

                Logging.Logger.Info($"[DigitalSignatureWizard] Loading configuration from: {configPath}");

                _configuration = DigitalSignatureSettings.LoadConfiguration(configPath);

                // A null result is treated as "no saved file" and replaced with a default of no
                // signing with auto-sign on.
                if (_configuration == null)
                {
                    Logging.Logger.Info("[DigitalSignatureWizard] No existing configuration found, creating default configuration");
                    _configuration = new SigningConfiguration
                    {
                        SigningType = SigningType.None,
                        AutoSignEnabled = true
                    };
                }
                else
                {
                    Logging.Logger.Info($"[DigitalSignatureWizard] Configuration loaded successfully - SigningType: {_configuration.SigningType}, AutoSign: {_configuration.AutoSignEnabled}");
                }

                // Set radio buttons
                switch (_configuration.SigningType)
                {
                    // Setting Checked raises CheckedChanged, which calls UpdatePanelVisibility. An
                    // unlisted SigningType value leaves the designer default, radioNone, checked.
                    case SigningType.None:
                        radioNone.Checked = true;
                        break;
                    case SigningType.Standard:
                        radioStandard.Checked = true;
                        break;
                    case SigningType.Custom:
                        radioCustom.Checked = true;
                        break;
                }

                chkAutoSign.Checked = _configuration.AutoSignEnabled;

                // Load panel-specific configurations
                if (_configuration.SigningType == SigningType.Standard)
                {
                    // Any CertificateType other than PfxFile is treated as the certificate store
                    // here.
                    if (_configuration.CertificateType == CertificateType.PfxFile)
                    {
                        Logging.Logger.Info("[DigitalSignatureWizard] Loading PFX certificate configuration");
                        // The certificate radio is set before the panel loads, so the right panel
                        // becomes visible through the CheckedChanged handler.
                        radioPfxFile.Checked = true;
                        _pfxPanel.LoadConfiguration(_configuration);
                    }
                    else
                    {
                        Logging.Logger.Info("[DigitalSignatureWizard] Loading Certificate Store configuration");
                        radioCertStore.Checked = true;
                        _certStorePanel.LoadConfiguration(_configuration);
                    }
                }
                else if (_configuration.SigningType == SigningType.Custom)
                {
                    Logging.Logger.Info("[DigitalSignatureWizard] Loading Custom Signing configuration");
                    _customPanel.LoadConfiguration(_configuration);
                }

                // Needed because CheckedChanged only fires when the value changes. For example, a
                // loaded None config finds radioNone already checked, so no event fires, and this
                // call still hides all panels and disables the certificate group.
                UpdatePanelVisibility();
            }
            catch (Exception ex)
            {
                // Load errors are reported but not rethrown. If the failure happens before the
                // default is assigned, the default configuration is used.
                if (_configuration == null)
                {
                    _configuration = new SigningConfiguration
                    {
                        SigningType = SigningType.None,
                        AutoSignEnabled = true
                    };
                }
                Logging.Logger.Error(ex.Message);
                // The error is shown, but the constructor still finishes, and the form opens with
                // whatever state was set before the failure.
                XtraMessageBox.Show($"Error loading configuration: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves the configuration; false when saving failed and the error was shown.
        /// </summary>
        private bool SaveConfiguration()
        {
            try
            {
                Logging.Logger.Info("[DigitalSignatureWizard] Saving configuration");

                // Update signing type
                if (radioNone.Checked)
                {
                    // The signing radios share groupSigningType as their parent, so at most one is
                    // checked. If none is, SigningType keeps its previous value.
                    _configuration.SigningType = SigningType.None;
                    Logging.Logger.Info("[DigitalSignatureWizard] Signing type set to: None");
                }
                else if (radioStandard.Checked)
                {
                    _configuration.SigningType = SigningType.Standard;
                    // CertificateType is only updated under Standard. For None or Custom it keeps
                    // whatever value was loaded or saved before.
                    _configuration.CertificateType = radioPfxFile.Checked ? CertificateType.PfxFile : CertificateType.CertificateStore;
                    Logging.Logger.Info($"[DigitalSignatureWizard] Signing type set to: Standard, Certificate type: {_configuration.CertificateType}");
                }
                else if (radioCustom.Checked)
                {
                    _configuration.SigningType = SigningType.Custom;
                    Logging.Logger.Info("[DigitalSignatureWizard] Signing type set to: Custom");
                }

                // The auto-sign flag is saved for every signing type, including None.
                _configuration.AutoSignEnabled = chkAutoSign.Checked;
                Logging.Logger.Info($"[DigitalSignatureWizard] Auto-sign enabled: {_configuration.AutoSignEnabled}");

                // Update panel-specific configurations
                switch (_configuration.SigningType)
                {
                    // None has no case, so no panel writes into the configuration and the panels'
                    // old field values stay as they were.
                    case SigningType.Standard:
                        if (_configuration.CertificateType == CertificateType.PfxFile)
                        {
                            Logging.Logger.Info("[DigitalSignatureWizard] Saving PFX certificate configuration");
                            _pfxPanel.SaveConfiguration(_configuration);
                        }
                        else if (_configuration.CertificateType == CertificateType.CertificateStore)
                        {
                            Logging.Logger.Info("[DigitalSignatureWizard] Saving Certificate Store configuration");
                            _certStorePanel.SaveConfiguration(_configuration);
                        }
                        break;
                    case SigningType.Custom:
                        Logging.Logger.Info("[DigitalSignatureWizard] Saving Custom Signing configuration");
                        _customPanel.SaveConfiguration(_configuration);
                        break;
                }

                // Save configuration
                string configPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "PatchPublisher",
                    "DigitalSignature.json");

                // Writes to CommonApplicationData\PatchPublisher\DigitalSignature.json, the same
                // file LoadConfiguration reads. Any exception from the panel saves or the file
                // write lands in the catch below.
                Logging.Logger.Info($"[DigitalSignatureWizard] Persisting configuration to: {configPath}");
                DigitalSignatureSettings.SaveConfiguration(_configuration, configPath);
                Logging.Logger.Info("[DigitalSignatureWizard] Configuration saved successfully");
                return true;
            }
            catch (Exception ex)
            {
                Logging.Logger.Error(ex.Message);
                XtraMessageBox.Show($"Error saving configuration: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // btnSave_Click stops on false, so the success message and the form close are
                // skipped.
                return false;
            }
        }

        /// <summary>
        /// Updates panel visibility based on selected signing type.
        /// </summary>
        private void UpdatePanelVisibility()
        {
            Logging.Logger.Info("[DigitalSignatureWizard] Updating panel visibility");

            // Resets everything first, so switching from one signing type to another never leaves
            // two panels visible.
            _pfxPanel.Visible = false;
            _certStorePanel.Visible = false;
            _customPanel.Visible = false;
            // The certificate-type group is enabled only while Standard is selected.
            groupCertificateType.Enabled = false;

            if (radioNone.Checked)
            {
                Logging.Logger.Info("[DigitalSignatureWizard] No signing selected - hiding all panels");
                return;
            }

            if (radioStandard.Checked)
            {
                groupCertificateType.Enabled = true;

                // If Standard is checked but neither certificate radio is, the group is enabled
                // and no panel shows.
                if (radioPfxFile.Checked)
                {
                    Logging.Logger.Info("[DigitalSignatureWizard] Showing PFX certificate panel");
                    _pfxPanel.Visible = true;
                }
                else if (radioCertStore.Checked)
                {
                    Logging.Logger.Info("[DigitalSignatureWizard] Showing Certificate Store panel");
                    _certStorePanel.Visible = true;
                }
            }
            else if (radioCustom.Checked)
            {
                Logging.Logger.Info("[DigitalSignatureWizard] Showing Custom Signing panel");
                _customPanel.Visible = true;
            }
        }

        /// <summary>
        /// Validates the configuration.
        /// </summary>
        private bool ValidateConfiguration()
        {
            Logging.Logger.Info("[DigitalSignatureWizard] Validating configuration");

            // Basic validation for None
            if (radioNone.Checked)
            {
                Logging.Logger.Info("[DigitalSignatureWizard] No signing selected - validation passed");
                return true;
            }

            // Validate Standard signing
            if (radioStandard.Checked)
            {
                if (radioPfxFile.Checked)
                {
                    Logging.Logger.Info("[DigitalSignatureWizard] Validating PFX certificate configuration");
                    // Each panel's Validate returns a pair: a success flag and a message. The
                    // message is shown as a warning.
                    var (isValid, error) = _pfxPanel.Validate();
                    if (!isValid)
                    {
                        Logging.Logger.Error($"[DigitalSignatureWizard] PFX validation failed: {error}");
                        XtraMessageBox.Show(error, "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    Logging.Logger.Info("[DigitalSignatureWizard] PFX validation passed");
                }
                else if (radioCertStore.Checked)
                {
                    var (isValid, error) = _certStorePanel.Validate();
                    if (!isValid)
                    {
                        XtraMessageBox.Show(error, "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }

            // Validate Custom signing
            else if (radioCustom.Checked)
            {
                var (isValid, error) = _customPanel.Validate();
                if (!isValid)
                {
                    XtraMessageBox.Show(error, "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            // Also reached when no branch above applied, for example Standard with neither
            // certificate radio checked, which counts as valid.
            return true;
        }

        #region Event Handlers

        /// <summary>
        /// Wired to all three signing-type radios. Switching fires it twice, once for the radio
        /// losing its check and once for the one gaining it. UpdatePanelVisibility gives the same
        /// result either way.
        /// </summary>
        private void radioSigningType_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePanelVisibility();
        }

        /// <summary>
        /// Wired to both certificate-type radios, with the same double firing as above.
        /// </summary>
        private void radioCertificateType_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePanelVisibility();
        }

        /// <summary>
        /// Validation runs before any change to _configuration, so invalid panel input leaves the
        /// stored configuration and the file untouched.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!ValidateConfiguration())
            {
                return;
            }

            if (!SaveConfiguration())
            {
                return;
            }

            XtraMessageBox.Show("Digital signature configuration saved successfully.",
                "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // When the form is hosted inside another form, it stays open and DialogResult is not
            // set after saving.
            if (TopLevel) // If the form is not embedded in another (parent) form.
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving. _configuration keeps the values from loading or from the last
            // successful save.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnTestSigning_Click(object sender, EventArgs e)
        {
            if (!ValidateConfiguration())
            {
                return;
            }

            // Create a temporary configuration for testing
            var testConfig = new SigningConfiguration();

            // testConfig starts from SigningConfiguration defaults. The auto-sign flag and any
            // field the active panel does not write stay at those defaults, and _configuration is
            // never touched.
            if (radioNone.Checked)
            {
                testConfig.SigningType = SigningType.None;
            }
            else if (radioStandard.Checked)
            {
                testConfig.SigningType = SigningType.Standard;
                testConfig.CertificateType = radioPfxFile.Checked ? CertificateType.PfxFile : CertificateType.CertificateStore;

                if (radioPfxFile.Checked)
                {
                    _pfxPanel.SaveConfiguration(testConfig);
                }
                else
                {
                    _certStorePanel.SaveConfiguration(testConfig);
                }
            }
            else if (radioCustom.Checked)
            {
                testConfig.SigningType = SigningType.Custom;
                _customPanel.SaveConfiguration(testConfig);
            }

            // This model-level check runs after the panel checks above passed, so the success
            // message needs both to pass. Nothing is written to disk.
            var (isValid, error) = testConfig.Validate();

            if (isValid)
            {
                XtraMessageBox.Show("Configuration is valid and ready to use!",
                    "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                XtraMessageBox.Show($"Configuration validation failed:\n\n{error}",
                    "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Designer Code

        /// <summary>
        /// Never assigned in InitializeComponent, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.GroupControl groupSigningType;
        private System.Windows.Forms.RadioButton radioCustom;
        private System.Windows.Forms.RadioButton radioStandard;
        /// <summary>
        /// The designer checks radioNone and radioPfxFile by default. LoadConfiguration relies on
        /// this for signing types it does not list.
        /// </summary>
        private System.Windows.Forms.RadioButton radioNone;
        /// <summary>
        /// Starts disabled in the designer. UpdatePanelVisibility enables it only for Standard
        /// signing.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl groupCertificateType;
        private System.Windows.Forms.RadioButton radioCertStore;
        private System.Windows.Forms.RadioButton radioPfxFile;
        /// <summary>
        /// Empty at design time. InitializePanels adds the three signing panels at runtime.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl panelContainer;
        private DevExpress.XtraEditors.CheckEdit chkAutoSign;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnTestSigning;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here. Child controls, including the
            // runtime panels, are disposed by the base form along with its control tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.groupSigningType = new DevExpress.XtraEditors.GroupControl();
            this.radioCustom = new System.Windows.Forms.RadioButton();
            this.radioStandard = new System.Windows.Forms.RadioButton();
            this.radioNone = new System.Windows.Forms.RadioButton();
            this.groupCertificateType = new DevExpress.XtraEditors.GroupControl();
            this.radioCertStore = new System.Windows.Forms.RadioButton();
            this.radioPfxFile = new System.Windows.Forms.RadioButton();
            this.panelContainer = new DevExpress.XtraEditors.PanelControl();
            this.chkAutoSign = new DevExpress.XtraEditors.CheckEdit();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnTestSigning = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSigningType)).BeginInit();
            this.groupSigningType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCertificateType)).BeginInit();
            this.groupCertificateType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoSign.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.groupSigningType);
            this.layoutControl1.Controls.Add(this.groupCertificateType);
            this.layoutControl1.Controls.Add(this.panelContainer);
            this.layoutControl1.Controls.Add(this.chkAutoSign);
            this.layoutControl1.Controls.Add(this.btnSave);
            this.layoutControl1.Controls.Add(this.btnCancel);
            this.layoutControl1.Controls.Add(this.btnTestSigning);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(741, 196, 812, 500);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(876, 694);
            this.layoutControl1.TabIndex = 0;
            // 
            // groupSigningType
            // 
            this.groupSigningType.Controls.Add(this.radioCustom);
            this.groupSigningType.Controls.Add(this.radioStandard);
            this.groupSigningType.Controls.Add(this.radioNone);
            this.groupSigningType.Location = new System.Drawing.Point(14, 14);
            this.groupSigningType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSigningType.Name = "groupSigningType";
            this.groupSigningType.Size = new System.Drawing.Size(936, 146);
            this.groupSigningType.TabIndex = 0;
            this.groupSigningType.Text = "Signing Type";
            // 
            // radioCustom
            // 
            this.radioCustom.AutoSize = true;
            this.radioCustom.Location = new System.Drawing.Point(12, 86);
            this.radioCustom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.radioCustom.Name = "radioCustom";
            this.radioCustom.Size = new System.Drawing.Size(259, 21);
            this.radioCustom.TabIndex = 2;
            this.radioCustom.Text = "Custom Signing (External Script/Tool)";
            this.radioCustom.UseVisualStyleBackColor = true;
            this.radioCustom.CheckedChanged += new System.EventHandler(this.radioSigningType_CheckedChanged);
            // 
            // radioStandard
            // 
            this.radioStandard.AutoSize = true;
            this.radioStandard.Location = new System.Drawing.Point(12, 58);
            this.radioStandard.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.radioStandard.Name = "radioStandard";
            this.radioStandard.Size = new System.Drawing.Size(292, 21);
            this.radioStandard.TabIndex = 1;
            this.radioStandard.Text = "Standard Signing (SignTool with Certificate)";
            this.radioStandard.UseVisualStyleBackColor = true;
            this.radioStandard.CheckedChanged += new System.EventHandler(this.radioSigningType_CheckedChanged);
            // 
            // radioNone
            // 
            this.radioNone.AutoSize = true;
            this.radioNone.Checked = true;
            this.radioNone.Location = new System.Drawing.Point(12, 30);
            this.radioNone.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.radioNone.Name = "radioNone";
            this.radioNone.Size = new System.Drawing.Size(151, 21);
            this.radioNone.TabIndex = 0;
            this.radioNone.TabStop = true;
            this.radioNone.Text = "No Signing (Default)";
            this.radioNone.UseVisualStyleBackColor = true;
            this.radioNone.CheckedChanged += new System.EventHandler(this.radioSigningType_CheckedChanged);
            // 
            // groupCertificateType
            // 
            this.groupCertificateType.Controls.Add(this.radioCertStore);
            this.groupCertificateType.Controls.Add(this.radioPfxFile);
            this.groupCertificateType.Enabled = false;
            this.groupCertificateType.Location = new System.Drawing.Point(14, 164);
            this.groupCertificateType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupCertificateType.Name = "groupCertificateType";
            this.groupCertificateType.Size = new System.Drawing.Size(936, 84);
            this.groupCertificateType.TabIndex = 1;
            this.groupCertificateType.Text = "Certificate Type (Standard Signing Only)";
            // 
            // radioCertStore
            // 
            this.radioCertStore.AutoSize = true;
            this.radioCertStore.Location = new System.Drawing.Point(292, 43);
            this.radioCertStore.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.radioCertStore.Name = "radioCertStore";
            this.radioCertStore.Size = new System.Drawing.Size(186, 21);
            this.radioCertStore.TabIndex = 1;
            this.radioCertStore.Text = "Windows Certificate Store";
            this.radioCertStore.UseVisualStyleBackColor = true;
            this.radioCertStore.CheckedChanged += new System.EventHandler(this.radioCertificateType_CheckedChanged);
            // 
            // radioPfxFile
            // 
            this.radioPfxFile.AutoSize = true;
            this.radioPfxFile.Checked = true;
            this.radioPfxFile.Location = new System.Drawing.Point(12, 43);
            this.radioPfxFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.radioPfxFile.Name = "radioPfxFile";
            this.radioPfxFile.Size = new System.Drawing.Size(151, 21);
            this.radioPfxFile.TabIndex = 0;
            this.radioPfxFile.TabStop = true;
            this.radioPfxFile.Text = "PFX File (PKCS #12)";
            this.radioPfxFile.UseVisualStyleBackColor = true;
            this.radioPfxFile.CheckedChanged += new System.EventHandler(this.radioCertificateType_CheckedChanged);
            // 
            // panelContainer
            // 
            this.panelContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.panelContainer.Location = new System.Drawing.Point(14, 252);
            this.panelContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(936, 308);
            this.panelContainer.TabIndex = 2;
            // 
            // chkAutoSign
            // 
            this.chkAutoSign.Location = new System.Drawing.Point(14, 564);
            this.chkAutoSign.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkAutoSign.Name = "chkAutoSign";
            this.chkAutoSign.Properties.Caption = "Automatically sign packages before publishing";
            this.chkAutoSign.Size = new System.Drawing.Size(936, 24);
            this.chkAutoSign.StyleController = this.layoutControl1;
            this.chkAutoSign.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(201, 614);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(183, 27);
            this.btnSave.StyleController = this.layoutControl1;
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save Configuration";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AllowDrop = true;
            this.btnCancel.Location = new System.Drawing.Point(388, 614);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(183, 27);
            this.btnCancel.StyleController = this.layoutControl1;
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnTestSigning
            // 
            this.btnTestSigning.Location = new System.Drawing.Point(14, 614);
            this.btnTestSigning.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnTestSigning.Name = "btnTestSigning";
            this.btnTestSigning.Size = new System.Drawing.Size(183, 27);
            this.btnTestSigning.StyleController = this.layoutControl1;
            this.btnTestSigning.TabIndex = 6;
            this.btnTestSigning.Text = "Test Configuration";
            this.btnTestSigning.Click += new System.EventHandler(this.btnTestSigning_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.BestFitWeight = 90;
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem4,
            this.layoutControlItem7,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem6});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(964, 673);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.groupSigningType;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(940, 150);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(940, 150);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(940, 150);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.chkAutoSign;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 550);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(940, 50);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(940, 50);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(940, 50);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem7.ContentVertAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem7.Control = this.btnTestSigning;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 600);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(187, 42);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(94, 42);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(187, 49);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.groupCertificateType;
            this.layoutControlItem2.Enabled = false;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 150);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(940, 99);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(940, 87);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(940, 88);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.panelContainer;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 238);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(940, 312);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(940, 312);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(940, 312);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.ContentVertAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem5.Control = this.btnSave;
            this.layoutControlItem5.Location = new System.Drawing.Point(187, 600);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(187, 49);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(186, 49);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(187, 49);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.layoutControlItem6.ContentVertAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem6.Control = this.btnCancel;
            this.layoutControlItem6.Location = new System.Drawing.Point(374, 600);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(187, 49);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(76, 49);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(566, 49);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextVisible = false;
            // 
            // DigitalSignatureWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 694);
            this.Controls.Add(this.layoutControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DigitalSignatureWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Digital Signature Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupSigningType)).EndInit();
            this.groupSigningType.ResumeLayout(false);
            this.groupSigningType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCertificateType)).EndInit();
            this.groupCertificateType.ResumeLayout(false);
            this.groupCertificateType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoSign.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
