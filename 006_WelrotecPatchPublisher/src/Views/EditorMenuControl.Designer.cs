namespace Welrotec.PatchPublisher.Views
{
    partial class EditorMenuControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.accordionControl = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.acPackageProperties = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.aceToolSettings = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.aceDistributionSystems = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.aceServiceConnections = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.aceDigitalSigning = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accordionControlSeparator1 = new DevExpress.XtraBars.Navigation.AccordionControlSeparator();
            this.acePatchManagerHeader = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acePatchManager = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acePatchTemplateManager = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.aceAgentDeployment = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.aceVendorPatchManager = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.aceBringYourOwnPatchManager = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.acePatchDeploymentStatus = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.aceHostPatchManager = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.aceCustomScanRules = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accordionControlSeparator2 = new DevExpress.XtraBars.Navigation.AccordionControlSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl)).BeginInit();
            this.SuspendLayout();
            this.accordionControl.AllowItemSelection = true;
            this.accordionControl.AnimationType = DevExpress.XtraBars.Navigation.AnimationType.InertiaProgressiveWithBounce;
            this.accordionControl.Appearance.AccordionControl.Options.UseBorderColor = true;
            this.accordionControl.Appearance.Item.Hovered.BackColor = System.Drawing.Color.White;
            this.accordionControl.Appearance.Item.Hovered.Options.UseBackColor = true;
            this.accordionControl.Appearance.Item.Pressed.BackColor = System.Drawing.Color.White;
            this.accordionControl.Appearance.Item.Pressed.Options.UseBackColor = true;
            this.accordionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accordionControl.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acPackageProperties,
            this.acePatchManagerHeader});
            this.accordionControl.Location = new System.Drawing.Point(0, 0);
            this.accordionControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.accordionControl.Name = "accordionControl";
            this.accordionControl.OptionsMinimizing.AllowMinimizeMode = DevExpress.Utils.DefaultBoolean.False;
            this.accordionControl.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.accordionControl.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
            this.accordionControl.ShowGroupExpandButtons = false;
            this.accordionControl.Size = new System.Drawing.Size(251, 745);
            this.accordionControl.TabIndex = 0;
            this.accordionControl.ViewType = DevExpress.XtraBars.Navigation.AccordionControlViewType.HamburgerMenu;
            // 
            // acPackageProperties
            // 
            this.acPackageProperties.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.aceToolSettings,
            this.aceDistributionSystems,
            this.aceServiceConnections,
            this.aceDigitalSigning,
            this.accordionControlSeparator1});
            this.acPackageProperties.Expanded = true;
            this.acPackageProperties.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl)});
            this.acPackageProperties.Name = "acPackageProperties";
            this.acPackageProperties.Text = "Settings";
            // 
            // aceToolSettings
            // 
            this.aceToolSettings.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl)});
            this.aceToolSettings.Name = "aceToolSettings";
            this.aceToolSettings.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.aceToolSettings.Text = "SVM Connection";
            // 
            // aceDistributionSystems
            // 
            this.aceDistributionSystems.Name = "aceDistributionSystems";
            this.aceDistributionSystems.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.aceDistributionSystems.Text = "Distribution Systems";
            // 
            // aceServiceConnections
            // 
            this.aceServiceConnections.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl)});
            this.aceServiceConnections.Name = "aceServiceConnections";
            this.aceServiceConnections.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.aceServiceConnections.Text = "Service Connections";
            // 
            // aceDigitalSigning
            // 
            this.aceDigitalSigning.Name = "aceDigitalSigning";
            this.aceDigitalSigning.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.aceDigitalSigning.Text = "Digital Signing";
            // 
            // accordionControlSeparator1
            // 
            this.accordionControlSeparator1.Name = "accordionControlSeparator1";
            // 
            // acePatchManagerHeader
            // 
            this.acePatchManagerHeader.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acePatchManager,
            this.acePatchTemplateManager,
            this.aceAgentDeployment,
            this.aceVendorPatchManager,
            this.aceBringYourOwnPatchManager,
            this.acePatchDeploymentStatus,
            this.aceHostPatchManager,
            this.aceCustomScanRules});
            this.acePatchManagerHeader.Expanded = true;
            this.acePatchManagerHeader.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl)});
            this.acePatchManagerHeader.Name = "acePatchManagerHeader";
            this.acePatchManagerHeader.Text = "Manage Patches";
            // 
            // acePatchManager
            // 
            this.acePatchManager.Name = "acePatchManager";
            this.acePatchManager.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acePatchManager.Text = "Welrotec Package System (SPS)";
            // 
            // acePatchTemplateManager
            // 
            this.acePatchTemplateManager.Name = "acePatchTemplateManager";
            this.acePatchTemplateManager.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acePatchTemplateManager.Text = "Patch Template";
            // 
            // aceAgentDeployment
            // 
            this.aceAgentDeployment.Name = "aceAgentDeployment";
            this.aceAgentDeployment.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.aceAgentDeployment.Text = "Agent Deployment";
            // 
            // aceVendorPatchManager
            // 
            this.aceVendorPatchManager.Name = "aceVendorPatchManager";
            this.aceVendorPatchManager.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.aceVendorPatchManager.Text = "Vendor Patch Module";
            // 
            // aceBringYourOwnPatchManager
            // 
            this.aceBringYourOwnPatchManager.Name = "aceBringYourOwnPatchManager";
            this.aceBringYourOwnPatchManager.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.aceBringYourOwnPatchManager.Text = "Bring Your Own Patch (BYOP)";
            // 
            // acePatchDeploymentStatus
            // 
            this.acePatchDeploymentStatus.Name = "acePatchDeploymentStatus";
            this.acePatchDeploymentStatus.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.acePatchDeploymentStatus.Text = "Patch Deployment Status";
            // 
            // aceHostPatchManager
            // 
            this.aceHostPatchManager.Name = "aceHostPatchManager";
            this.aceHostPatchManager.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.aceHostPatchManager.Text = "Devices";
            // 
            // aceCustomScanRules
            // 
            this.aceCustomScanRules.Name = "aceCustomScanRules";
            this.aceCustomScanRules.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.aceCustomScanRules.Text = "Custom Scan Rules";
            // 
            // accordionControlSeparator2
            // 
            this.accordionControlSeparator2.Name = "accordionControlSeparator2";
            // 
            // EditorMenuControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.accordionControl);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "EditorMenuControl";
            this.Size = new System.Drawing.Size(251, 745);
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl)).EndInit();
            this.ResumeLayout(false);

        }


        private DevExpress.XtraBars.Navigation.AccordionControl accordionControl;
        private DevExpress.XtraBars.Navigation.AccordionControlSeparator accordionControlSeparator1;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acePatchManagerHeader;
        private DevExpress.XtraBars.Navigation.AccordionControlElement aceToolSettings;
        private DevExpress.XtraBars.Navigation.AccordionControlElement aceDistributionSystems;
        private DevExpress.XtraBars.Navigation.AccordionControlSeparator accordionControlSeparator2;

        private DevExpress.XtraBars.Navigation.AccordionControlElement acePatchManager;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acPackageProperties;
        private DevExpress.XtraBars.Navigation.AccordionControlElement aceVendorPatchManager;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acePatchTemplateManager;
        private DevExpress.XtraBars.Navigation.AccordionControlElement aceBringYourOwnPatchManager;
        private DevExpress.XtraBars.Navigation.AccordionControlElement aceAgentDeployment;
        private DevExpress.XtraBars.Navigation.AccordionControlElement aceServiceConnections;
        private DevExpress.XtraBars.Navigation.AccordionControlElement aceDigitalSigning;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acePatchDeploymentStatus;
        private DevExpress.XtraBars.Navigation.AccordionControlElement aceCustomScanRules;

        private DevExpress.XtraBars.Navigation.AccordionControlElement aceHostPatchManager;

        #endregion
    }
}
