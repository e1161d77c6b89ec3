namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class SpsConfigureViewForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpsConfigureViewForm));
            this.buttonApply = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditGroupProducts = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditEolInsecure = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditSilentUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditMicrosoft = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditUpdatePackages = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditSpsLite = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGroupProducts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEolInsecure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSilentUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMicrosoft.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUpdatePackages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSpsLite.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Location = new System.Drawing.Point(469, 333);
            this.buttonApply.Margin = new System.Windows.Forms.Padding(5);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(118, 36);
            this.buttonApply.TabIndex = 2;
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(597, 333);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(118, 36);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // checkEditGroupProducts
            // 
            this.checkEditGroupProducts.Location = new System.Drawing.Point(12, 58);
            this.checkEditGroupProducts.Name = "checkEditGroupProducts";
            this.checkEditGroupProducts.Properties.Caption = "Group products where patched version and architecture are identical";
            this.checkEditGroupProducts.Size = new System.Drawing.Size(425, 21);
            this.checkEditGroupProducts.TabIndex = 5;
            // 
            // checkEditEolInsecure
            // 
            this.checkEditEolInsecure.Location = new System.Drawing.Point(12, 94);
            this.checkEditEolInsecure.Name = "checkEditEolInsecure";
            this.checkEditEolInsecure.Properties.Caption = "Display only End-of-Life or Insecure products";
            this.checkEditEolInsecure.Size = new System.Drawing.Size(426, 21);
            this.checkEditEolInsecure.TabIndex = 7;
            // 
            // checkEditSilentUpdate
            // 
            this.checkEditSilentUpdate.Location = new System.Drawing.Point(12, 130);
            this.checkEditSilentUpdate.Name = "checkEditSilentUpdate";
            this.checkEditSilentUpdate.Properties.Caption = "Display only products for which silent update packages can be created automatically";
            this.checkEditSilentUpdate.Size = new System.Drawing.Size(503, 21);
            this.checkEditSilentUpdate.TabIndex = 8;
            // 
            // checkEditMicrosoft
            // 
            this.checkEditMicrosoft.Location = new System.Drawing.Point(12, 166);
            this.checkEditMicrosoft.Name = "checkEditMicrosoft";
            this.checkEditMicrosoft.Properties.Caption = "Hide Microsoft products";
            this.checkEditMicrosoft.Size = new System.Drawing.Size(426, 21);
            this.checkEditMicrosoft.TabIndex = 9;
            // 
            // checkEditUpdatePackages
            // 
            this.checkEditUpdatePackages.EditValue = true;
            this.checkEditUpdatePackages.Location = new System.Drawing.Point(12, 203);
            this.checkEditUpdatePackages.Name = "checkEditUpdatePackages";
            this.checkEditUpdatePackages.Properties.Caption = "Highlight products for which update packages have been created";
            this.checkEditUpdatePackages.Size = new System.Drawing.Size(426, 21);
            this.checkEditUpdatePackages.TabIndex = 10;
            // 
            // checkEditSpsLite
            // 
            this.checkEditSpsLite.Location = new System.Drawing.Point(12, 239);
            this.checkEditSpsLite.Name = "checkEditSpsLite";
            this.checkEditSpsLite.Properties.Caption = "Display SPS Lite page";
            this.checkEditSpsLite.Size = new System.Drawing.Size(426, 21);
            this.checkEditSpsLite.TabIndex = 11;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(540, 16);
            this.labelControl1.TabIndex = 15;
            this.labelControl1.Text = "You can customize the view of the products displayed using the following configurable options:";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(56, 283);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(574, 32);
            this.labelControl2.TabIndex = 16;
            this.labelControl2.Text = "The Software Vulnerability Manager should not be used for creating patches for Microsoft products. The updates should come from Microsoft.";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(12, 283);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(38, 32);
            this.labelControl3.TabIndex = 17;
            this.labelControl3.Text = "Note:";
            // 
            // SpsConfigureViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 379);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.checkEditSpsLite);
            this.Controls.Add(this.checkEditUpdatePackages);
            this.Controls.Add(this.checkEditMicrosoft);
            this.Controls.Add(this.checkEditSilentUpdate);
            this.Controls.Add(this.checkEditEolInsecure);
            this.Controls.Add(this.checkEditGroupProducts);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("SpsConfigureViewForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpsConfigureViewForm";
            this.Text = "Configure View";
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGroupProducts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEolInsecure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSilentUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMicrosoft.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUpdatePackages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSpsLite.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton buttonApply;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.CheckEdit checkEditGroupProducts;
        private DevExpress.XtraEditors.CheckEdit checkEditEolInsecure;
        private DevExpress.XtraEditors.CheckEdit checkEditSilentUpdate;
        private DevExpress.XtraEditors.CheckEdit checkEditMicrosoft;
        private DevExpress.XtraEditors.CheckEdit checkEditUpdatePackages;
        private DevExpress.XtraEditors.CheckEdit checkEditSpsLite;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
    }
}
