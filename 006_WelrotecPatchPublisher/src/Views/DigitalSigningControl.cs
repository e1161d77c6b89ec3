using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Services.Signing;
using Welrotec.PatchPublisher.Controller.Services.Signing;
using Welrotec.PatchPublisher.Views.DigitalSignature;
using Welrotec.PatchPublisher.ViewModels;
using ILog = Welrotec.PatchPublisher.Logging.ILog;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Views
{
    /// <summary>
    /// User control wrapper for Digital Signing functionality
    /// </summary>
    public sealed class DigitalSigningControl : XtraUserControl, IView
    {
        private readonly ILog logger;
        private DigitalSignatureWizard digitalSignatureWizard;
        private IContainer components;

        /// <summary>
        /// Embeds the signing wizard as soon as the page is built. A failure while doing so is
        /// logged and swallowed, so the page is still created, just without a wizard.
        /// </summary>
        public DigitalSigningControl(ILog logger)
        {
            Logger.Info("[DigitalSigningControl] Initializing Digital Signing Control");

            InitializeComponent();

            // Set proper docking for embedded control
            this.Dock = DockStyle.Fill;

            // Must be assigned before LoadDigitalSignatureSettings runs, because its catch block
            // writes to this field.
            this.logger = logger;

            LoadDigitalSignatureSettings();

            Logger.Info("[DigitalSigningControl] Digital Signing Control initialized");
        }

        /// <summary>
        /// The null check turns a repeat call into a no-op instead of embedding a second wizard.
        /// </summary>
        private void LoadDigitalSignatureSettings()
        {
            try
            {
                Logger.Info("[DigitalSigningControl] Loading digital signature settings");

                // Only initialize if not already created
                if (digitalSignatureWizard == null)
                {
                    // Create certificate and signing services
                    Logger.Info("[DigitalSigningControl] Initializing certificate and signing services");

                    // The wizard and the package signing service share this one CertificateService
                    // instance.
                    var certificateService = new CertificateService();
                    var signToolService = new SignToolService();
                    var packageSigningService = new PackageSigningService(certificateService, signToolService);

                    // Create and embed the Digital Signature Wizard as a child form
                    Logger.Info("[DigitalSigningControl] Creating embedded Digital Signature Wizard");

                    // WinForms throws when a top-level Form is added to Controls, so TopLevel must
                    // be false before Controls.Add. A child form starts hidden, which is why Show
                    // follows the add.
                    digitalSignatureWizard = new DigitalSignatureWizard(certificateService, packageSigningService)
                    {
                        Dock = DockStyle.Fill  // Force dock fill
                    };

                    // Make the form behave as a child
                    digitalSignatureWizard.TopLevel = false;

                    // Remove form decorations for embedded view
                    digitalSignatureWizard.FormBorderStyle = FormBorderStyle.None;

                    // Add the wizard as a child control
                    this.Controls.Add(digitalSignatureWizard);

                    // Show the embedded wizard
                    digitalSignatureWizard.Show();

                    Logger.Info("[DigitalSigningControl] Digital Signature Wizard embedded successfully");
                }
            }
            catch (Exception ex)
            {
                // The error goes to both the static log and the injected one.
                Logger.Error(ex.Message);
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Load view data from settings.
        /// </summary>
        /// <param name="settings">Application settings</param>
        public void LoadViewData(IPatchPublisherSettings settings)
        {
        }

        /// <summary>
        /// Saves view data to the settings.
        /// </summary>
        public void SaveViewData()
        {
        }

        /// <summary>
        /// Sets the data source for binding.
        /// </summary>
        public void SetDataSource()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DigitalSigningControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DigitalSigningControl";
            this.Size = new System.Drawing.Size(840, 600);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
