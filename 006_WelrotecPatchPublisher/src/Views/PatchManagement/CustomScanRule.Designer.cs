namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class CustomScanRule
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VpmConfigureViewForm));
            this.buttonSave = new DevExpress.XtraEditors.SimpleButton();
            this.labelProductName = new DevExpress.XtraEditors.LabelControl();
            this.labelVendor = new DevExpress.XtraEditors.LabelControl();
            this.simpleCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.textCustomName = new System.Windows.Forms.TextBox();
            this.textFilename = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Enabled = false;
            this.buttonSave.Location = new System.Drawing.Point(510, 96);
            this.buttonSave.Margin = new System.Windows.Forms.Padding(5);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(118, 24);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // labelProductName
            // 
            this.labelProductName.Location = new System.Drawing.Point(12, 23);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(38, 16);
            this.labelProductName.TabIndex = 10;
            this.labelProductName.Text = "Name:";
            // 
            // labelVendor
            // 
            this.labelVendor.Location = new System.Drawing.Point(12, 55);
            this.labelVendor.Name = "labelVendor";
            this.labelVendor.Size = new System.Drawing.Size(57, 16);
            this.labelVendor.TabIndex = 11;
            this.labelVendor.Text = "Filename:";
            // 
            // simpleCancel
            // 
            this.simpleCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleCancel.Location = new System.Drawing.Point(382, 96);
            this.simpleCancel.Margin = new System.Windows.Forms.Padding(5);
            this.simpleCancel.Name = "simpleCancel";
            this.simpleCancel.Size = new System.Drawing.Size(118, 24);
            this.simpleCancel.TabIndex = 23;
            this.simpleCancel.Text = "Cancel";
            this.simpleCancel.Click += new System.EventHandler(this.simpleCancel_Click);
            // 
            // simpleButtonBrowse
            // 
            this.simpleButtonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonBrowse.Location = new System.Drawing.Point(510, 51);
            this.simpleButtonBrowse.Margin = new System.Windows.Forms.Padding(5);
            this.simpleButtonBrowse.Name = "simpleButtonBrowse";
            this.simpleButtonBrowse.Size = new System.Drawing.Size(118, 24);
            this.simpleButtonBrowse.TabIndex = 24;
            this.simpleButtonBrowse.Text = "Browse";
            this.simpleButtonBrowse.Click += new System.EventHandler(this.simpleButtonBrowse_Click);
            // 
            // textCustomName
            // 
            this.textCustomName.Location = new System.Drawing.Point(65, 20);
            this.textCustomName.Name = "textCustomName";
            this.textCustomName.Size = new System.Drawing.Size(563, 23);
            this.textCustomName.TabIndex = 25;
            // 
            // textFilename
            // 
            this.textFilename.Location = new System.Drawing.Point(85, 52);
            this.textFilename.Name = "textFilename";
            this.textFilename.Size = new System.Drawing.Size(415, 23);
            this.textFilename.TabIndex = 26;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // CustomScanRule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 140);
            this.Controls.Add(this.textFilename);
            this.Controls.Add(this.textCustomName);
            this.Controls.Add(this.simpleButtonBrowse);
            this.Controls.Add(this.simpleCancel);
            this.Controls.Add(this.labelVendor);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.buttonSave);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("VpmConfigureViewForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomScanRule";
            this.Text = "Custom Scan Rule";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton buttonSave;
        private DevExpress.XtraEditors.LabelControl labelProductName;
        private DevExpress.XtraEditors.LabelControl labelVendor;
        private DevExpress.XtraEditors.SimpleButton simpleCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBrowse;
        private System.Windows.Forms.TextBox textCustomName;
        private System.Windows.Forms.TextBox textFilename;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
