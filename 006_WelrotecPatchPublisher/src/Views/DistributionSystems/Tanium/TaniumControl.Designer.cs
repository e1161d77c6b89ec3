namespace Welrotec.PatchPublisher.Views.DistributionSystems.Tanium
{
    partial class TaniumControl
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
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textEditUrl = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textEditConnectionName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.textEditToken = new DevExpress.XtraEditors.TextEdit();
            this.lblComputerGroups = new DevExpress.XtraEditors.LabelControl();
            this.listBoxComputerGroups = new DevExpress.XtraEditors.ListBoxControl();
            this.buttonEditTaniumComputerGroups = new DevExpress.XtraEditors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditToken.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxComputerGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditTaniumComputerGroups.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(36, 119);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 16);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "Token*:";
            // 
            // textEditUrl
            // 
            this.textEditUrl.Location = new System.Drawing.Point(196, 66);
            this.textEditUrl.Name = "textEditUrl";
            this.textEditUrl.Size = new System.Drawing.Size(493, 22);
            this.textEditUrl.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(36, 69);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(35, 16);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "URL*:";
            // 
            // textEditConnectionName
            // 
            this.textEditConnectionName.Location = new System.Drawing.Point(196, 16);
            this.textEditConnectionName.Name = "textEditConnectionName";
            this.textEditConnectionName.Size = new System.Drawing.Size(493, 22);
            this.textEditConnectionName.TabIndex = 1;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(36, 19);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(113, 16);
            this.labelControl7.TabIndex = 7;
            this.labelControl7.Text = "Connection Name*:";
            // 
            // textEditToken
            // 
            this.textEditToken.Location = new System.Drawing.Point(196, 116);
            this.textEditToken.Name = "textEditToken";
            this.textEditToken.Properties.UseSystemPasswordChar = true;
            this.textEditToken.Size = new System.Drawing.Size(493, 22);
            this.textEditToken.TabIndex = 3;
            // 
            // lblComputerGroups
            // 
            this.lblComputerGroups.Location = new System.Drawing.Point(36, 169);
            this.lblComputerGroups.Name = "lblComputerGroups";
            this.lblComputerGroups.Size = new System.Drawing.Size(113, 16);
            this.lblComputerGroups.TabIndex = 8;
            this.lblComputerGroups.Text = "Computer Groups:";
            // 
            // listBoxComputerGroups
            // 
            this.listBoxComputerGroups.Location = new System.Drawing.Point(196, 166);
            this.listBoxComputerGroups.Name = "listBoxComputerGroups";
            this.listBoxComputerGroups.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxComputerGroups.Size = new System.Drawing.Size(493, 173);
            this.listBoxComputerGroups.TabIndex = 4;
            // 
            // buttonEditTaniumComputerGroups
            // 
            this.buttonEditTaniumComputerGroups.Location = new System.Drawing.Point(695, 166);
            this.buttonEditTaniumComputerGroups.Name = "buttonEditTaniumComputerGroups";
            this.buttonEditTaniumComputerGroups.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditTaniumComputerGroups.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.buttonEditTaniumComputerGroups.Size = new System.Drawing.Size(20, 22);
            this.buttonEditTaniumComputerGroups.TabIndex = 9;
            this.buttonEditTaniumComputerGroups.Click += new System.EventHandler(this.buttonEditTaniumComputerGroups_OnClick);
            // 
            // TaniumControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.textEditToken);
            this.Controls.Add(this.textEditConnectionName);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEditUrl);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lblComputerGroups);
            this.Controls.Add(this.listBoxComputerGroups);
            this.Controls.Add(this.buttonEditTaniumComputerGroups);
            this.Name = "TaniumControl";
            this.Size = new System.Drawing.Size(752, 568);
            ((System.ComponentModel.ISupportInitialize)(this.textEditUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditToken.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditTaniumComputerGroups.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxComputerGroups)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit textEditUrl;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit textEditConnectionName;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit textEditToken;
        private DevExpress.XtraEditors.LabelControl lblComputerGroups;
        private DevExpress.XtraEditors.ButtonEdit buttonEditTaniumComputerGroups;
        private DevExpress.XtraEditors.ListBoxControl listBoxComputerGroups;
    }
}
