/*
 * A WinForms panel where the user picks a certificate store location and store name, a certificate
 * subject and a timestamp URL, and then browses for or checks a code-signing certificate.
 * LoadConfiguration and SaveConfiguration copy these four values between a SigningConfiguration
 * and the editors. Validate only checks that the two text fields are filled in. The two button
 * handlers call ICertificateService to list or find certificates, and they report results through
 * message boxes and the info label. The constructor must run InitializeComponent before
 * InitializeComboBoxes, because the combo and text fields are null until the designer code creates
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.Signing;
using Welrotec.PatchPublisher.Core.Services.Signing;

namespace Welrotec.PatchPublisher.Views.DigitalSignature
{
    /// <summary>
    /// Certificate Store and Location sub-panel for signing
    /// </summary>
    public class CertStorePanel : XtraUserControl
    {
        private readonly ICertificateService _certificateService;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbStoreLocation;
        private DevExpress.XtraEditors.ComboBoxEdit cmbStoreName;
        private DevExpress.XtraEditors.TextEdit txtCertificateSubject;
        private DevExpress.XtraEditors.SimpleButton btnBrowseCertificates;
        private DevExpress.XtraEditors.TextEdit txtTimestampUrl;
        private DevExpress.XtraEditors.SimpleButton btnTestCertificate;
        private DevExpress.XtraEditors.LabelControl lblCertificateInfo;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;

        /// <summary>
        /// The certificate service is stored first but is used only from the two click handlers, so
        /// the panel needs nothing from it while it is being built.
        /// </summary>
        public CertStorePanel(ICertificateService certificateService)
        {
            _certificateService = certificateService;
            InitializeComponent();
            InitializeComboBoxes();
        }

        /// <summary>
        /// Gets or sets the certificate store location
        /// </summary>
        public CertStoreLocation StoreLocation
        {
            // The combo index is cast straight to the enum, so the order of items added in
            // InitializeComboBoxes must match the enum's numeric values; for example, index 1
            // ("Local Machine") becomes the enum member whose value is 1.
            get { return (CertStoreLocation)cmbStoreLocation.SelectedIndex; }
            set { cmbStoreLocation.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// Gets or sets the certificate store name
        /// </summary>
        public CertStoreName StoreName
        {
            // Same index-to-enum mapping as StoreLocation: the four store names added in
            // InitializeComboBoxes map to enum values 0 through 3 in that order.
            get { return (CertStoreName)cmbStoreName.SelectedIndex; }
            set { cmbStoreName.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// Gets or sets the certificate subject
        /// </summary>
        public string CertificateSubject
        {
            get { return txtCertificateSubject.Text; }
            set { txtCertificateSubject.Text = value; }
        }

        /// <summary>
        /// Gets or sets the timestamp URL
        /// </summary>
        public string TimeStampUrl
        {
            get { return txtTimestampUrl.Text; }
            set { txtTimestampUrl.Text = value; }
        }

        /// <summary>
        /// A null config is ignored and leaves the current editor values as they are.
        /// </summary>
        public void LoadConfiguration(SigningConfiguration config)
        {
            if (config == null)
                return;

            StoreLocation = config.StoreLocation;
            StoreName = config.StoreName;
            // A null subject is shown as an empty box, so a later Validate call reports the
            // subject as required.
            CertificateSubject = config.CertificateSubject ?? string.Empty;
            // Only a null URL falls back to the default that InitializeComboBoxes also sets; an
            // empty string is kept as it is and fails Validate.
            TimeStampUrl = config.TimeStampUrl ?? "http://timestamp.digicert.com";
        }

        /// <summary>
        /// Writes the editor values back without validating them, so callers that need filled-in
        /// values should check Validate first.
        /// </summary>
        public void SaveConfiguration(SigningConfiguration config)
        {
            if (config == null)
                return;

            config.StoreLocation = StoreLocation;
            config.StoreName = StoreName;
            config.CertificateSubject = CertificateSubject;
            config.TimeStampUrl = TimeStampUrl;
        }

        /// <summary>
        /// Validates the panel data
        /// </summary>
        /// <returns>Tuple of Valid (bool) and Message (string)</returns>
        public (bool Valid, string Message) Validate()
        {
            // The subject is checked before the URL, so when both are blank only the subject
            // message is returned; on success the message is null.
            if (string.IsNullOrWhiteSpace(CertificateSubject))
            {
                return (false, "Certificate subject is required.");
            }
            
            if (string.IsNullOrWhiteSpace(TimeStampUrl))
            {
                return (false, "Timestamp URL is required.");
            }

            return (true, null);
        }

        /// <summary>
        /// Fills both combos and picks index 0 in each, so the enum getters start at value 0 rather
        /// than reading an unselected index.
        /// </summary>
        private void InitializeComboBoxes()
        {
            cmbStoreLocation.Properties.Items.Clear();
            cmbStoreLocation.Properties.Items.Add("Current User");
            cmbStoreLocation.Properties.Items.Add("Local Machine");
            cmbStoreLocation.SelectedIndex = 0;

            cmbStoreName.Properties.Items.Clear();
            cmbStoreName.Properties.Items.Add("Personal (My)");
            cmbStoreName.Properties.Items.Add("Trusted Root Certification Authorities");
            cmbStoreName.Properties.Items.Add("Intermediate Certification Authorities");
            cmbStoreName.Properties.Items.Add("Trusted Publishers");
            cmbStoreName.SelectedIndex = 0;

            // Sets the default timestamp URL that LoadConfiguration also uses when a configuration
            // has none.
            txtTimestampUrl.Text = "http://timestamp.digicert.com";
        }

        /// <summary>
        /// Lists the certificates in the chosen store that have a private key, shows them in a
        /// dialog built on the fly, and copies the picked subject into the subject box; any
        /// exception along the way ends in an error box.
        /// </summary>
        private void btnBrowseCertificates_Click(object sender, EventArgs e)
        {
            try
            {
                var certs = _certificateService.GetCertificatesFromStore(StoreLocation, StoreName);
                if (certs == null || certs.Count == 0)
                {
                    XtraMessageBox.Show("No certificates found in the selected store.", "No Certificates",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Cast throws if an item is not an X509Certificate2, and the catch below reports
                // it. Certificates without a private key are dropped, and the rest are sorted by
                // subject text.
                var certList = certs.Cast<System.Security.Cryptography.X509Certificates.X509Certificate2>()
                    .Where(c => c.HasPrivateKey)
                    .OrderBy(c => c.Subject)
                    .ToList();

                if (certList.Count == 0)
                {
                    XtraMessageBox.Show("No certificates with private keys found in the selected store.", 
                        "No Certificates", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The using block disposes the dialog and the controls it owns once the selection
                // has been read.
                using (var form = new Form
                {
                    Text = "Select Certificate",
                    Size = new System.Drawing.Size(600, 400),
                    StartPosition = FormStartPosition.CenterParent
                })
                {
                    var listBox = new ListBox
                    {
                        Dock = DockStyle.Fill,
                        DisplayMember = "Subject"
                    };

                    foreach (var cert in certList)
                    {
                        listBox.Items.Add(new CertificateItem
                        {
                            Subject = cert.Subject,
                            Thumbprint = cert.Thumbprint,
                            ValidFrom = cert.NotBefore,
                            ValidTo = cert.NotAfter
                        });
                    }

                    // The OK button is both the dialog result and the AcceptButton, so pressing
                    // Enter confirms the choice. Closing the window any other way leaves the
                    // subject unchanged.
                    var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                    form.Controls.Add(listBox);
                    form.Controls.Add(btnOk);
                    form.AcceptButton = btnOk;

                    // Pressing OK with nothing selected does nothing. Only the subject and the
                    // label change; the store combos are left as they are.
                    if (form.ShowDialog() == DialogResult.OK && listBox.SelectedItem != null)
                    {
                        var selectedItem = (CertificateItem)listBox.SelectedItem;
                        txtCertificateSubject.Text = selectedItem.Subject;
                        lblCertificateInfo.Text = $"Certificate: {selectedItem.Subject}\nValid: {selectedItem.ValidFrom:d} - {selectedItem.ValidTo:d}";
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show($"Error browsing certificates: {ex.Message}", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs its checks in a fixed order (filled-in fields, found in store, private key, date
        /// window, Code Signing usage) and stops at the first one that fails. The label therefore
        /// shows only that first failure, and a certificate counts as valid only if it passes every
        /// check.
        /// </summary>
        private void btnTestCertificate_Click(object sender, EventArgs e)
        {
            var (isValid, message) = Validate();
            if (!isValid)
            {
                XtraMessageBox.Show(message, "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The lookup uses the current subject text and the store selected in the combos,
                // not a certificate picked earlier through the browse dialog.
                var cert = _certificateService.FindCertificateInStore(CertificateSubject, StoreLocation, StoreName);
                if (cert == null)
                {
                    lblCertificateInfo.Text = "Certificate not found";
                    XtraMessageBox.Show("Certificate not found in the specified store.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                
                if (!cert.HasPrivateKey)
                {
                    lblCertificateInfo.Text = "Certificate has no private key";
                    XtraMessageBox.Show("Certificate does not have a private key.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Check if certificate is outside its validity period
                if (System.DateTime.Now < cert.NotBefore || System.DateTime.Now > cert.NotAfter)
                {
                    // The test compares local time with both ends of the window. For example, a
                    // certificate whose NotAfter was yesterday lands here, and so does one whose
                    // NotBefore is tomorrow, and both get the same expired label.
                    lblCertificateInfo.Text = $"Certificate EXPIRED: {cert.Subject}\nValid: {cert.NotBefore:d} - {cert.NotAfter:d}";
                    XtraMessageBox.Show(
                        $"Certificate is NOT valid!\n\n" +
                        $"Subject: {cert.Subject}\n" +
                        $"Valid From: {cert.NotBefore:d}\n" +
                        $"Valid To: {cert.NotAfter:d}\n\n" +
                        $"The certificate is outside its valid date range.",
                        "Certificate Expired",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                // Check for Code Signing EKU
                bool hasCodeSigningEku = false;
                // Scans every extension. A certificate with no enhanced key usage extension at all
                // leaves the flag false and gets the warning below.
                foreach (System.Security.Cryptography.X509Certificates.X509Extension extension in cert.Extensions)
                {
                    if (extension is System.Security.Cryptography.X509Certificates.X509EnhancedKeyUsageExtension ekuExtension)
                    {
                        foreach (System.Security.Cryptography.Oid oid in ekuExtension.EnhancedKeyUsages)
                        {
                            if (oid.Value == "1.3.6.1.5.5.7.3.3") // Code Signing OID
                            {
                                hasCodeSigningEku = true;
                                // This break leaves only the inner loop over usages; the outer
                                // loop keeps going, but the flag stays true.
                                break;
                            }
                        }
                    }
                }

                // This check only warns, but it still returns early, so the success label and
                // message are not shown.
                if (!hasCodeSigningEku)
                {
                    lblCertificateInfo.Text = $"Certificate missing Code Signing EKU: {cert.Subject}";
                    XtraMessageBox.Show(
                        "Warning: Certificate does not have the Code Signing Enhanced Key Usage (EKU).\n\n" +
                        "Subject: " + cert.Subject + "\n\n" +
                        "SignTool may reject this certificate. Code Signing EKU (OID 1.3.6.1.5.5.7.3.3) is required.",
                        "Missing Code Signing EKU",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                
                // Reached only when every earlier check has passed.
                lblCertificateInfo.Text = $"Certificate: {cert.Subject}\nValid: {cert.NotBefore:d} - {cert.NotAfter:d}";

                XtraMessageBox.Show(
                    $"Certificate is valid!\n\n" +
                    $"Subject: {cert.Subject}\n" +
                    $"Valid From: {cert.NotBefore:d}\n" +
                    $"Valid To: {cert.NotAfter:d}",
                    "Success",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the checks replaces the label text, so a result
                // from an earlier test is not left on screen.
                lblCertificateInfo.Text = "Error validating certificate";
                XtraMessageBox.Show($"Error validating certificate: {ex.Message}", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Holds a snapshot of the fields the browse dialog shows and reads back after a selection.
        /// </summary>
        private class CertificateItem
        {
            public string Subject { get; set; }
            public string Thumbprint { get; set; }
            public System.DateTime ValidFrom { get; set; }
            public System.DateTime ValidTo { get; set; }
            /// <summary>
            /// Gives a readable line such as "CN=Example (Valid: 01/01/2024 - 01/01/2025)", using
            /// the short date format of the current culture.
            /// </summary>
            public override string ToString() => $"{Subject} (Valid: {ValidFrom:d} - {ValidTo:d})";
        }

        /// <summary>
        /// Disposes the designer's component container when it exists, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code: it creates each editor, binds it to a layout item with its
        /// caption, and wires the two button Click handlers. BeginInit/EndInit and
        /// Suspend/ResumeLayout bracket the setup so the layout is computed once. The browse
        /// button's item is held at a fixed width of 31.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.cmbStoreLocation = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbStoreName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtCertificateSubject = new DevExpress.XtraEditors.TextEdit();
            this.btnBrowseCertificates = new DevExpress.XtraEditors.SimpleButton();
            this.txtTimestampUrl = new DevExpress.XtraEditors.TextEdit();
            this.btnTestCertificate = new DevExpress.XtraEditors.SimpleButton();
            this.lblCertificateInfo = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStoreLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStoreName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimestampUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.cmbStoreLocation);
            this.layoutControl1.Controls.Add(this.cmbStoreName);
            this.layoutControl1.Controls.Add(this.txtCertificateSubject);
            this.layoutControl1.Controls.Add(this.btnBrowseCertificates);
            this.layoutControl1.Controls.Add(this.txtTimestampUrl);
            this.layoutControl1.Controls.Add(this.btnTestCertificate);
            this.layoutControl1.Controls.Add(this.lblCertificateInfo);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(845, 179, 812, 500);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(730, 165);
            this.layoutControl1.TabIndex = 0;
            // 
            // cmbStoreLocation
            // 
            this.cmbStoreLocation.Location = new System.Drawing.Point(139, 14);
            this.cmbStoreLocation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbStoreLocation.Name = "cmbStoreLocation";
            this.cmbStoreLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStoreLocation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbStoreLocation.Size = new System.Drawing.Size(556, 22);
            this.cmbStoreLocation.StyleController = this.layoutControl1;
            this.cmbStoreLocation.TabIndex = 0;
            // 
            // cmbStoreName
            // 
            this.cmbStoreName.Location = new System.Drawing.Point(139, 40);
            this.cmbStoreName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbStoreName.Name = "cmbStoreName";
            this.cmbStoreName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStoreName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbStoreName.Size = new System.Drawing.Size(556, 22);
            this.cmbStoreName.StyleController = this.layoutControl1;
            this.cmbStoreName.TabIndex = 1;
            // 
            // txtCertificateSubject
            // 
            this.txtCertificateSubject.Location = new System.Drawing.Point(139, 66);
            this.txtCertificateSubject.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCertificateSubject.Name = "txtCertificateSubject";
            this.txtCertificateSubject.Size = new System.Drawing.Size(525, 22);
            this.txtCertificateSubject.StyleController = this.layoutControl1;
            this.txtCertificateSubject.TabIndex = 2;
            // 
            // btnBrowseCertificates
            // 
            this.btnBrowseCertificates.Location = new System.Drawing.Point(668, 66);
            this.btnBrowseCertificates.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnBrowseCertificates.Name = "btnBrowseCertificates";
            this.btnBrowseCertificates.Size = new System.Drawing.Size(27, 21);
            this.btnBrowseCertificates.StyleController = this.layoutControl1;
            this.btnBrowseCertificates.TabIndex = 3;
            this.btnBrowseCertificates.Text = "...";
            this.btnBrowseCertificates.Click += new System.EventHandler(this.btnBrowseCertificates_Click);
            // 
            // txtTimestampUrl
            // 
            this.txtTimestampUrl.Location = new System.Drawing.Point(139, 92);
            this.txtTimestampUrl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtTimestampUrl.Name = "txtTimestampUrl";
            this.txtTimestampUrl.Size = new System.Drawing.Size(556, 22);
            this.txtTimestampUrl.StyleController = this.layoutControl1;
            this.txtTimestampUrl.TabIndex = 4;
            // 
            // btnTestCertificate
            // 
            this.btnTestCertificate.Location = new System.Drawing.Point(549, 118);
            this.btnTestCertificate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnTestCertificate.Name = "btnTestCertificate";
            this.btnTestCertificate.Size = new System.Drawing.Size(146, 27);
            this.btnTestCertificate.StyleController = this.layoutControl1;
            this.btnTestCertificate.TabIndex = 5;
            this.btnTestCertificate.Text = "Test Certificate";
            this.btnTestCertificate.Click += new System.EventHandler(this.btnTestCertificate_Click);
            // 
            // lblCertificateInfo
            // 
            this.lblCertificateInfo.Location = new System.Drawing.Point(14, 152);
            this.lblCertificateInfo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lblCertificateInfo.Name = "lblCertificateInfo";
            this.lblCertificateInfo.Size = new System.Drawing.Size(681, 16);
            this.lblCertificateInfo.StyleController = this.layoutControl1;
            this.lblCertificateInfo.TabIndex = 6;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(709, 182);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.cmbStoreLocation;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(685, 26);
            this.layoutControlItem1.Text = "Store Location:";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(110, 16);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cmbStoreName;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(685, 26);
            this.layoutControlItem2.Text = "Store Name:";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(110, 16);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.txtCertificateSubject;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 52);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(654, 26);
            this.layoutControlItem3.Text = "Certificate Subject:";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(110, 16);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.btnBrowseCertificates;
            this.layoutControlItem4.Location = new System.Drawing.Point(654, 52);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(31, 25);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(31, 25);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(31, 26);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.txtTimestampUrl;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 78);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(685, 26);
            this.layoutControlItem5.Text = "Timestamp URL:";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(110, 16);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem6.ContentVertAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem6.Control = this.btnTestCertificate;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 104);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(150, 34);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(75, 34);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(685, 34);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.lblCertificateInfo;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 138);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(685, 20);
            this.layoutControlItem7.TextVisible = false;
            // 
            // CertStorePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "CertStorePanel";
            this.Size = new System.Drawing.Size(730, 165);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbStoreLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStoreName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimestampUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
