namespace Welrotec.PatchPublisher.Views.DistributionSystems.WorkspaceOne
{
    partial class WorkspaceOneControl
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
            this.textEditTenantId = new DevExpress.XtraEditors.TextEdit();
            this.textEditUsername = new DevExpress.XtraEditors.TextEdit();
            this.labelUsername = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textEditServer = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.buttonEditWSOneGroup = new DevExpress.XtraEditors.ButtonEdit();
            this.labelPassword = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.textEditOrgGroup = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditAuthType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.textEditConnectionName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.textEditThumbprint = new DevExpress.XtraEditors.TextEdit();
            this.labelThumbprint = new DevExpress.XtraEditors.LabelControl();
            this.buttonEditCertificates = new DevExpress.XtraEditors.ButtonEdit();
            this.listBoxSmartGroups = new DevExpress.XtraEditors.ListBoxControl();
            this.buttonEditWs1SmartGroups = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.checkBoxHideNotification = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTenantId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditWSOneGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOrgGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditAuthType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditThumbprint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditCertificates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxSmartGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditWs1SmartGroups.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxHideNotification.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textEditTenantId
            // 
            this.textEditTenantId.Location = new System.Drawing.Point(196, 266);
            this.textEditTenantId.Name = "textEditTenantId";
            this.textEditTenantId.Size = new System.Drawing.Size(493, 22);
            this.textEditTenantId.TabIndex = 6;
            // 
            // textEditUsername
            // 
            this.textEditUsername.Location = new System.Drawing.Point(196, 166);
            this.textEditUsername.Name = "textEditUsername";
            this.textEditUsername.Size = new System.Drawing.Size(493, 22);
            this.textEditUsername.TabIndex = 4;
            // 
            // labelUsername
            // 
            this.labelUsername.Location = new System.Drawing.Point(36, 169);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(67, 16);
            this.labelUsername.TabIndex = 19;
            this.labelUsername.Text = "Username*:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(36, 119);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(118, 16);
            this.labelControl2.TabIndex = 17;
            this.labelControl2.Text = "Authentication Type*:";
            // 
            // textEditServer
            // 
            this.textEditServer.Location = new System.Drawing.Point(196, 66);
            this.textEditServer.Name = "textEditServer";
            this.textEditServer.Size = new System.Drawing.Size(493, 22);
            this.textEditServer.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(36, 69);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(51, 16);
            this.labelControl1.TabIndex = 14;
            this.labelControl1.Text = "Server*:";
            // 
            // buttonEditWSOneGroup
            // 
            this.buttonEditWSOneGroup.Location = new System.Drawing.Point(695, 316);
            this.buttonEditWSOneGroup.Name = "buttonEditWSOneGroup";
            this.buttonEditWSOneGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditWSOneGroup.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEditWSOneGroup.Size = new System.Drawing.Size(20, 22);
            this.buttonEditWSOneGroup.TabIndex = 8;
            this.buttonEditWSOneGroup.Click += new System.EventHandler(this.buttonEditWSOneGroup_Click);
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(36, 219);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(68, 16);
            this.labelPassword.TabIndex = 22;
            this.labelPassword.Text = "Password*:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(36, 269);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(117, 16);
            this.labelControl3.TabIndex = 26;
            this.labelControl3.Text = "Tenant ID/API Key*:";
            // 
            // textEditPassword
            // 
            this.textEditPassword.Location = new System.Drawing.Point(196, 216);
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.PasswordChar = '*';
            this.textEditPassword.Size = new System.Drawing.Size(493, 22);
            this.textEditPassword.TabIndex = 5;
            // 
            // textEditOrgGroup
            // 
            this.textEditOrgGroup.Location = new System.Drawing.Point(196, 316);
            this.textEditOrgGroup.Name = "textEditOrgGroupId";
            this.textEditOrgGroup.Properties.ReadOnly = true;
            this.textEditOrgGroup.Properties.UseReadOnlyAppearance = false;
            this.textEditOrgGroup.Size = new System.Drawing.Size(493, 22);
            this.textEditOrgGroup.TabIndex = 7;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(36, 319);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(139, 16);
            this.labelControl4.TabIndex = 18;
            this.labelControl4.Text = "Organization Group*:";
            // 
            // comboBoxEditAuthType
            // 
            this.comboBoxEditAuthType.Location = new System.Drawing.Point(196, 116);
            this.comboBoxEditAuthType.Name = "comboBoxEditAuthType";
            this.comboBoxEditAuthType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditAuthType.Properties.Items.AddRange(new object[] {
            "Basic",
            "Certificate"});
            this.comboBoxEditAuthType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditAuthType.Properties.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditAuthType_Properties_SelectedIndexChanged);
            this.comboBoxEditAuthType.Size = new System.Drawing.Size(363, 22);
            this.comboBoxEditAuthType.TabIndex = 3;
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
            this.labelControl7.TabIndex = 29;
            this.labelControl7.Text = "Connection Name*:";
            // 
            // textEditThumbprint
            // 
            this.textEditThumbprint.Location = new System.Drawing.Point(196, 166);
            this.textEditThumbprint.Name = "textEditThumbprint";
            this.textEditThumbprint.Size = new System.Drawing.Size(493, 22);
            this.textEditThumbprint.TabIndex = 30;
            this.textEditThumbprint.Visible = false;
            // 
            // labelThumbprint
            // 
            this.labelThumbprint.Location = new System.Drawing.Point(36, 169);
            this.labelThumbprint.Name = "labelThumbprint";
            this.labelThumbprint.Size = new System.Drawing.Size(79, 16);
            this.labelThumbprint.TabIndex = 31;
            this.labelThumbprint.Text = "Thumbprint*:";
            this.labelThumbprint.Visible = false;
            // 
            // buttonEditCertificates
            // 
            this.buttonEditCertificates.Location = new System.Drawing.Point(695, 166);
            this.buttonEditCertificates.Name = "buttonEditCertificates";
            this.buttonEditCertificates.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditCertificates.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEditCertificates.Size = new System.Drawing.Size(20, 22);
            this.buttonEditCertificates.TabIndex = 32;
            this.buttonEditCertificates.Visible = false;
            this.buttonEditCertificates.Click += new System.EventHandler(this.buttonEditCertificates_Click);
            // 
            // listBoxSmartGroups
            // 
            this.listBoxSmartGroups.Location = new System.Drawing.Point(196, 359);
            this.listBoxSmartGroups.Name = "listBoxSmartGroups";
            this.listBoxSmartGroups.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxSmartGroups.Size = new System.Drawing.Size(494, 134);
            this.listBoxSmartGroups.TabIndex = 35;
            // 
            // buttonEditWs1SmartGroups
            // 
            this.buttonEditWs1SmartGroups.Location = new System.Drawing.Point(696, 360);
            this.buttonEditWs1SmartGroups.Name = "buttonEditWs1SmartGroups";
            this.buttonEditWs1SmartGroups.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditWs1SmartGroups.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEditWs1SmartGroups.Size = new System.Drawing.Size(20, 22);
            this.buttonEditWs1SmartGroups.TabIndex = 34;
            this.buttonEditWs1SmartGroups.Click += new System.EventHandler(this.buttonEditWs1SmartGroups_Click);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(37, 363);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(115, 16);
            this.labelControl5.TabIndex = 33;
            this.labelControl5.Text = "Assignment Groups:";
            // 
            // checkBoxHideNotification
            // 
            this.checkBoxHideNotification.EditValue = true;
            this.checkBoxHideNotification.Location = new System.Drawing.Point(196, 509);
            this.checkBoxHideNotification.Name = "checkBoxHideNotification";
            this.checkBoxHideNotification.Properties.Caption = "Hide Notification";
            this.checkBoxHideNotification.Size = new System.Drawing.Size(338, 24);
            this.checkBoxHideNotification.TabIndex = 55;
            this.checkBoxHideNotification.ToolTip = "Enable this setting to prevent install and uninstall notifications from appearing for this application.";
            // 
            // WorkspaceOneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.checkBoxHideNotification);
            this.Controls.Add(this.listBoxSmartGroups);
            this.Controls.Add(this.buttonEditWs1SmartGroups);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.buttonEditCertificates);
            this.Controls.Add(this.textEditThumbprint);
            this.Controls.Add(this.labelThumbprint);
            this.Controls.Add(this.textEditConnectionName);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.comboBoxEditAuthType);
            this.Controls.Add(this.textEditOrgGroup);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.textEditPassword);
            this.Controls.Add(this.buttonEditWSOneGroup);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textEditTenantId);
            this.Controls.Add(this.textEditUsername);
            this.Controls.Add(this.labelUsername);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEditServer);
            this.Controls.Add(this.labelControl1);
            this.Name = "WorkspaceOneControl";
            this.Size = new System.Drawing.Size(752, 568);
            ((System.ComponentModel.ISupportInitialize)(this.textEditTenantId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditWSOneGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOrgGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditAuthType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditThumbprint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditCertificates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxSmartGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditWs1SmartGroups.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxHideNotification.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.TextEdit textEditTenantId;
        private DevExpress.XtraEditors.TextEdit textEditUsername;
        private DevExpress.XtraEditors.LabelControl labelUsername;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit textEditServer;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ButtonEdit buttonEditWSOneGroup;
        private DevExpress.XtraEditors.LabelControl labelPassword;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraEditors.TextEdit textEditOrgGroup;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditAuthType;
        private DevExpress.XtraEditors.TextEdit textEditConnectionName;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit textEditThumbprint;
        private DevExpress.XtraEditors.LabelControl labelThumbprint;
        private DevExpress.XtraEditors.ButtonEdit buttonEditCertificates;
        private DevExpress.XtraEditors.ListBoxControl listBoxSmartGroups;
        private DevExpress.XtraEditors.ButtonEdit buttonEditWs1SmartGroups;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckEdit checkBoxHideNotification;
    }
}
