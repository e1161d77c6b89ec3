namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class VpmPatchInformationForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VpmPatchInformationForm));
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.labelProductName = new DevExpress.XtraEditors.LabelControl();
            this.labelVendor = new DevExpress.XtraEditors.LabelControl();
            this.labelSilentParam = new DevExpress.XtraEditors.LabelControl();
            this.labelArchitecture = new DevExpress.XtraEditors.LabelControl();
            this.labelExtractedFilename = new DevExpress.XtraEditors.LabelControl();
            this.labelPatchedVersion = new DevExpress.XtraEditors.LabelControl();
            this.labelDigitallySigned = new DevExpress.XtraEditors.LabelControl();
            this.labelDateModified = new DevExpress.XtraEditors.LabelControl();
            this.labelFileSize = new DevExpress.XtraEditors.LabelControl();
            this.labelUninstallParam = new DevExpress.XtraEditors.LabelControl();
            this.labelDeployReady = new DevExpress.XtraEditors.LabelControl();
            this.labelDownload = new DevExpress.XtraEditors.LabelControl();
            this.textProductName = new DevExpress.XtraEditors.LabelControl();
            this.textVendor = new DevExpress.XtraEditors.LabelControl();
            this.textPatchedVersion = new DevExpress.XtraEditors.LabelControl();
            this.textDigitallySigned = new DevExpress.XtraEditors.LabelControl();
            this.textArchitecture = new DevExpress.XtraEditors.LabelControl();
            this.textExtractedFilename = new DevExpress.XtraEditors.LabelControl();
            this.textSilentParam = new DevExpress.XtraEditors.LabelControl();
            this.textUninstallParam = new DevExpress.XtraEditors.LabelControl();
            this.textFileSize = new DevExpress.XtraEditors.LabelControl();
            this.textDateModified = new DevExpress.XtraEditors.LabelControl();
            this.textDeployReady = new DevExpress.XtraEditors.LabelControl();
            this.hyperlinkLabelDownload = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.labelType = new DevExpress.XtraEditors.LabelControl();
            this.textType = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOk.Location = new System.Drawing.Point(592, 440);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(5);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(118, 36);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "Close";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelProductName
            // 
            this.labelProductName.Location = new System.Drawing.Point(12, 8);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(85, 16);
            this.labelProductName.TabIndex = 10;
            this.labelProductName.Text = "Product Name:";
            // 
            // labelVendor
            // 
            this.labelVendor.Location = new System.Drawing.Point(12, 40);
            this.labelVendor.Name = "labelVendor";
            this.labelVendor.Size = new System.Drawing.Size(46, 16);
            this.labelVendor.TabIndex = 11;
            this.labelVendor.Text = "Vendor:";
            // 
            // labelPatchedVersion
            // 
            this.labelPatchedVersion.Location = new System.Drawing.Point(12, 74);
            this.labelPatchedVersion.Name = "labelPatchedVersion";
            this.labelPatchedVersion.Size = new System.Drawing.Size(95, 16);
            this.labelPatchedVersion.TabIndex = 12;
            this.labelPatchedVersion.Text = "Patched version:";
            // 
            // labelDigitallySigned
            // 
            this.labelDigitallySigned.Location = new System.Drawing.Point(12, 109);
            this.labelDigitallySigned.Name = "labelDigitallySigned";
            this.labelDigitallySigned.Size = new System.Drawing.Size(92, 16);
            this.labelDigitallySigned.TabIndex = 13;
            this.labelDigitallySigned.Text = "Digitally Signed:";
            // 
            // labelArchitecture
            // 
            this.labelArchitecture.Location = new System.Drawing.Point(12, 142);
            this.labelArchitecture.Name = "labelArchitecture";
            this.labelArchitecture.Size = new System.Drawing.Size(74, 16);
            this.labelArchitecture.TabIndex = 14;
            this.labelArchitecture.Text = "Architecture:";
            // 
            // labelExtractedFilename
            // 
            this.labelExtractedFilename.Location = new System.Drawing.Point(12, 181);
            this.labelExtractedFilename.Name = "labelExtractedFilename";
            this.labelExtractedFilename.Size = new System.Drawing.Size(114, 16);
            this.labelExtractedFilename.TabIndex = 15;
            this.labelExtractedFilename.Text = "Extracted Filename:";
            // 
            // labelSilentParam
            // 
            this.labelSilentParam.Location = new System.Drawing.Point(12, 221);
            this.labelSilentParam.Name = "labelSilentParam";
            this.labelSilentParam.Size = new System.Drawing.Size(107, 16);
            this.labelSilentParam.TabIndex = 16;
            this.labelSilentParam.Text = "Silent parameters:";
            // 
            // labelUninstallParam
            // 
            this.labelUninstallParam.Location = new System.Drawing.Point(12, 261);
            this.labelUninstallParam.Name = "labelUninstallParam";
            this.labelUninstallParam.Size = new System.Drawing.Size(123, 16);
            this.labelUninstallParam.TabIndex = 18;
            this.labelUninstallParam.Text = "Uninstall parameters:";
            // 
            // labelFileSize
            // 
            this.labelFileSize.Location = new System.Drawing.Point(12, 291);
            this.labelFileSize.Name = "labelFileSize";
            this.labelFileSize.Size = new System.Drawing.Size(53, 16);
            this.labelFileSize.TabIndex = 20;
            this.labelFileSize.Text = "File Size:";
            // 
            // labelDateModified
            // 
            this.labelDateModified.Location = new System.Drawing.Point(12, 327);
            this.labelDateModified.Name = "labelDateModified";
            this.labelDateModified.Size = new System.Drawing.Size(84, 16);
            this.labelDateModified.TabIndex = 22;
            this.labelDateModified.Text = "Date modified:";
            // 
            // labelDeployReady
            // 
            this.labelDeployReady.Location = new System.Drawing.Point(12, 364);
            this.labelDeployReady.Name = "labelDeployReady";
            this.labelDeployReady.Size = new System.Drawing.Size(108, 16);
            this.labelDeployReady.TabIndex = 24;
            this.labelDeployReady.Text = "Deployment ready:";
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(12, 398);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(33, 16);
            this.labelType.TabIndex = 19;
            this.labelType.Text = "Type:";
            // 
            // labelDownload
            // 
            this.labelDownload.Location = new System.Drawing.Point(12, 434);
            this.labelDownload.Name = "labelDownload";
            this.labelDownload.Size = new System.Drawing.Size(61, 16);
            this.labelDownload.TabIndex = 26;
            this.labelDownload.Text = "Download:";
            // 
            // textProductName
            // 
            this.textProductName.Location = new System.Drawing.Point(191, 8);
            this.textProductName.Name = "textProductName";
            this.textProductName.Size = new System.Drawing.Size(0, 16);
            this.textProductName.TabIndex = 27;
            // 
            // textVendor
            // 
            this.textVendor.Location = new System.Drawing.Point(191, 40);
            this.textVendor.Name = "textVendor";
            this.textVendor.Size = new System.Drawing.Size(0, 16);
            this.textVendor.TabIndex = 28;
            // 
            // textPatchedVersion
            // 
            this.textPatchedVersion.Location = new System.Drawing.Point(191, 74);
            this.textPatchedVersion.Name = "textPatchedVersion";
            this.textPatchedVersion.Size = new System.Drawing.Size(0, 16);
            this.textPatchedVersion.TabIndex = 29;
            // 
            // textDigitallySigned
            // 
            this.textDigitallySigned.Location = new System.Drawing.Point(191, 109);
            this.textDigitallySigned.Name = "textDigitallySigned";
            this.textDigitallySigned.Size = new System.Drawing.Size(0, 16);
            this.textDigitallySigned.TabIndex = 23;
            // 
            // textArchitecture
            // 
            this.textArchitecture.Location = new System.Drawing.Point(191, 142);
            this.textArchitecture.Name = "textArchitecture";
            this.textArchitecture.Size = new System.Drawing.Size(0, 16);
            this.textArchitecture.TabIndex = 31;
            // 
            // textExtractedFilename
            // 
            this.textExtractedFilename.Location = new System.Drawing.Point(191, 181);
            this.textExtractedFilename.Name = "textExtractedFilename";
            this.textExtractedFilename.Size = new System.Drawing.Size(0, 16);
            this.textExtractedFilename.TabIndex = 32;
            // 
            // textSilentParam
            // 
            this.textSilentParam.Location = new System.Drawing.Point(191, 221);
            this.textSilentParam.Name = "textSilentParam";
            this.textSilentParam.Size = new System.Drawing.Size(0, 16);
            this.textSilentParam.TabIndex = 33;
            // 
            // textUninstallParam
            // 
            this.textUninstallParam.Location = new System.Drawing.Point(191, 261);
            this.textUninstallParam.Name = "textUninstallParam";
            this.textUninstallParam.Size = new System.Drawing.Size(0, 16);
            this.textUninstallParam.TabIndex = 34;
            // 
            // textFileSize
            // 
            this.textFileSize.Location = new System.Drawing.Point(191, 291);
            this.textFileSize.Name = "textFileSize";
            this.textFileSize.Size = new System.Drawing.Size(0, 16);
            this.textFileSize.TabIndex = 35;
            // 
            // textDateModified
            // 
            this.textDateModified.Location = new System.Drawing.Point(191, 327);
            this.textDateModified.Name = "textDateModified";
            this.textDateModified.Size = new System.Drawing.Size(0, 16);
            this.textDateModified.TabIndex = 36;
            // 
            // textDeployReady
            // 
            this.textDeployReady.Location = new System.Drawing.Point(191, 364);
            this.textDeployReady.Name = "textDeployReady";
            this.textDeployReady.Size = new System.Drawing.Size(0, 16);
            this.textDeployReady.TabIndex = 37;
            // 
            // textType
            // 
            this.textType.Location = new System.Drawing.Point(191, 398);
            this.textType.Name = "textType";
            this.textType.Size = new System.Drawing.Size(0, 16);
            this.textType.TabIndex = 38;
            // 
            // hyperlinkLabelDownload
            // 
            this.hyperlinkLabelDownload.Location = new System.Drawing.Point(191, 431);
            this.hyperlinkLabelDownload.Name = "hyperlinkLabelDownload";
            this.hyperlinkLabelDownload.Size = new System.Drawing.Size(129, 16);
            this.hyperlinkLabelDownload.TabIndex = 39;
            this.hyperlinkLabelDownload.Text = "hyperlinkLabelControl1";
            this.hyperlinkLabelDownload.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.hyperlinkLabelDownload_Click);
            // 
            // VpmPatchInformationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(724, 490);
            this.Controls.Add(this.textType);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.hyperlinkLabelDownload);
            this.Controls.Add(this.textDeployReady);
            this.Controls.Add(this.textDateModified);
            this.Controls.Add(this.textFileSize);
            this.Controls.Add(this.textUninstallParam);
            this.Controls.Add(this.textSilentParam);
            this.Controls.Add(this.textDigitallySigned);
            this.Controls.Add(this.textArchitecture);
            this.Controls.Add(this.textExtractedFilename);
            this.Controls.Add(this.textPatchedVersion);
            this.Controls.Add(this.textVendor);
            this.Controls.Add(this.textProductName);
            this.Controls.Add(this.labelDownload);
            this.Controls.Add(this.labelDeployReady);
            this.Controls.Add(this.labelUninstallParam);
            this.Controls.Add(this.labelFileSize);
            this.Controls.Add(this.labelDateModified);
            this.Controls.Add(this.labelDigitallySigned);
            this.Controls.Add(this.labelPatchedVersion);
            this.Controls.Add(this.labelArchitecture);
            this.Controls.Add(this.labelExtractedFilename);
            this.Controls.Add(this.labelSilentParam);
            this.Controls.Add(this.labelVendor);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.buttonOk);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("VpmPatchInformationForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VpmPatchInformationForm";
            this.Text = "Patch Information Form";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.LabelControl labelProductName;
        private DevExpress.XtraEditors.LabelControl labelVendor;
        private DevExpress.XtraEditors.LabelControl labelSilentParam;
        private DevExpress.XtraEditors.LabelControl labelArchitecture;
        private DevExpress.XtraEditors.LabelControl labelExtractedFilename;
        private DevExpress.XtraEditors.LabelControl labelPatchedVersion;
        private DevExpress.XtraEditors.LabelControl labelDigitallySigned;
        private DevExpress.XtraEditors.LabelControl labelDateModified;
        private DevExpress.XtraEditors.LabelControl labelFileSize;
        private DevExpress.XtraEditors.LabelControl labelUninstallParam;
        private DevExpress.XtraEditors.LabelControl labelDeployReady;
        private DevExpress.XtraEditors.LabelControl labelDownload;
        private DevExpress.XtraEditors.LabelControl textProductName;
        private DevExpress.XtraEditors.LabelControl textVendor;
        private DevExpress.XtraEditors.LabelControl textPatchedVersion;
        private DevExpress.XtraEditors.LabelControl textDigitallySigned;
        private DevExpress.XtraEditors.LabelControl textArchitecture;
        private DevExpress.XtraEditors.LabelControl textExtractedFilename;
        private DevExpress.XtraEditors.LabelControl textSilentParam;
        private DevExpress.XtraEditors.LabelControl textUninstallParam;
        private DevExpress.XtraEditors.LabelControl textFileSize;
        private DevExpress.XtraEditors.LabelControl textDateModified;
        private DevExpress.XtraEditors.LabelControl textDeployReady;
        private DevExpress.XtraEditors.HyperlinkLabelControl hyperlinkLabelDownload;
        private DevExpress.XtraEditors.LabelControl labelType;
        private DevExpress.XtraEditors.LabelControl textType;
    }
}
