namespace Welrotec.PatchPublisher.Views.DistributionSystems.Intune
{
    partial class IntuneControl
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
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textEditClientId = new DevExpress.XtraEditors.TextEdit();
            this.textEditTenantId = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlAssignmentGroups = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.textEditAppCategory = new DevExpress.XtraEditors.TextEdit();
            this.textEditClientSecret = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.buttonEditIntuneAssignmentGroups = new DevExpress.XtraEditors.ButtonEdit();
            this.textEditConnectionName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.listBoxAssignmentGroups = new DevExpress.XtraEditors.ListBoxControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.textEditClientId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTenantId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAppCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditClientSecret.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditIntuneAssignmentGroups.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxAssignmentGroups)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(36, 62);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(135, 16);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Application (client) ID*:";
            // 
            // textEditClientId
            // 
            this.textEditClientId.Location = new System.Drawing.Point(196, 59);
            this.textEditClientId.Name = "textEditClientId";
            this.textEditClientId.Size = new System.Drawing.Size(493, 22);
            this.textEditClientId.TabIndex = 2;
            // 
            // textEditTenantId
            // 
            this.textEditTenantId.Location = new System.Drawing.Point(196, 109);
            this.textEditTenantId.Name = "textEditTenantId";
            this.textEditTenantId.Size = new System.Drawing.Size(493, 22);
            this.textEditTenantId.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(36, 112);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(130, 16);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Directory (tenant) ID*:";
            // 
            // labelControlAssignmentGroups
            // 
            this.labelControlAssignmentGroups.Location = new System.Drawing.Point(36, 261);
            this.labelControlAssignmentGroups.Name = "labelControlAssignmentGroups";
            this.labelControlAssignmentGroups.Size = new System.Drawing.Size(115, 16);
            this.labelControlAssignmentGroups.TabIndex = 4;
            this.labelControlAssignmentGroups.Text = "Assignment Groups:";
            this.labelControlAssignmentGroups.Visible = false;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(36, 212);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(82, 16);
            this.labelControl5.TabIndex = 11;
            this.labelControl5.Text = "App Category:";
            // 
            // textEditAppCategory
            // 
            this.textEditAppCategory.Location = new System.Drawing.Point(196, 209);
            this.textEditAppCategory.Name = "textEditAppCategory";
            this.textEditAppCategory.Size = new System.Drawing.Size(493, 22);
            this.textEditAppCategory.TabIndex = 5;
            // 
            // textEditClientSecret
            // 
            this.textEditClientSecret.Location = new System.Drawing.Point(196, 159);
            this.textEditClientSecret.Name = "textEditClientSecret";
            this.textEditClientSecret.Properties.PasswordChar = '*';
            this.textEditClientSecret.Size = new System.Drawing.Size(493, 22);
            this.textEditClientSecret.TabIndex = 4;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(36, 162);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(86, 16);
            this.labelControl6.TabIndex = 8;
            this.labelControl6.Text = "Client Secret*:";
            // 
            // buttonEditIntuneAssignmentGroups
            // 
            this.buttonEditIntuneAssignmentGroups.Location = new System.Drawing.Point(695, 258);
            this.buttonEditIntuneAssignmentGroups.Name = "buttonEditIntuneAssignmentGroups";
            this.buttonEditIntuneAssignmentGroups.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditIntuneAssignmentGroups.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.buttonEditIntuneAssignmentGroups.Size = new System.Drawing.Size(20, 22);
            this.buttonEditIntuneAssignmentGroups.TabIndex = 7;
            this.buttonEditIntuneAssignmentGroups.Visible = false;
            // 
            // textEditConnectionName
            // 
            this.textEditConnectionName.Location = new System.Drawing.Point(196, 9);
            this.textEditConnectionName.Name = "textEditConnectionName";
            this.textEditConnectionName.Size = new System.Drawing.Size(493, 22);
            this.textEditConnectionName.TabIndex = 1;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(36, 12);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(113, 16);
            this.labelControl3.TabIndex = 14;
            this.labelControl3.Text = "Connection Name*:";
            // 
            // listBoxAssignmentGroups
            // 
            this.listBoxAssignmentGroups.Location = new System.Drawing.Point(196, 257);
            this.listBoxAssignmentGroups.Name = "listBoxAssignmentGroups";
            this.listBoxAssignmentGroups.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxAssignmentGroups.Size = new System.Drawing.Size(493, 173);
            this.listBoxAssignmentGroups.TabIndex = 15;
            this.listBoxAssignmentGroups.Visible = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl4.Appearance.Options.UseForeColor = true;
            this.labelControl4.Location = new System.Drawing.Point(196, 237);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(31, 16);
            this.labelControl4.TabIndex = 104;
            this.labelControl4.Text = "Note:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(233, 237);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(394, 16);
            this.labelControl7.TabIndex = 103;
            this.labelControl7.Text = "Intune group feature has moved to Wizard and Subscription window.";
            // 
            // IntuneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.listBoxAssignmentGroups);
            this.Controls.Add(this.textEditConnectionName);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.buttonEditIntuneAssignmentGroups);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.textEditAppCategory);
            this.Controls.Add(this.textEditClientSecret);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControlAssignmentGroups);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEditTenantId);
            this.Controls.Add(this.textEditClientId);
            this.Controls.Add(this.labelControl1);
            this.Name = "IntuneControl";
            this.Size = new System.Drawing.Size(735, 445);
            ((System.ComponentModel.ISupportInitialize)(this.textEditClientId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTenantId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAppCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditClientSecret.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditIntuneAssignmentGroups.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxAssignmentGroups)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit textEditClientId;
        private DevExpress.XtraEditors.TextEdit textEditTenantId;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControlAssignmentGroups;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit textEditAppCategory;
        private DevExpress.XtraEditors.TextEdit textEditClientSecret;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.ButtonEdit buttonEditIntuneAssignmentGroups;
        private DevExpress.XtraEditors.TextEdit textEditConnectionName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ListBoxControl listBoxAssignmentGroups;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl7;
    }
}
