namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    partial class PackageSummaryControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageSummaryControl));
            this.layoutControl5 = new DevExpress.XtraLayout.LayoutControl();
            this.tablePanel27 = new DevExpress.Utils.Layout.TablePanel();
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.buttonPublish = new DevExpress.XtraEditors.SimpleButton();
            this.tablePanel26 = new DevExpress.Utils.Layout.TablePanel();
            this.richEditProgressControl = new DevExpress.XtraRichEdit.RichEditControl();
            this.tablePanel25 = new DevExpress.Utils.Layout.TablePanel();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.tablePanel29 = new DevExpress.Utils.Layout.TablePanel();
            this.layoutControlPage5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl5)).BeginInit();
            this.layoutControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel27)).BeginInit();
            this.tablePanel27.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel26)).BeginInit();
            this.tablePanel26.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel25)).BeginInit();
            this.tablePanel25.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPage5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl5
            // 
            this.layoutControl5.Controls.Add(this.tablePanel27);
            this.layoutControl5.Controls.Add(this.tablePanel26);
            this.layoutControl5.Controls.Add(this.tablePanel25);
            this.layoutControl5.Controls.Add(this.tablePanel29);
            this.layoutControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl5.Location = new System.Drawing.Point(0, 0);
            this.layoutControl5.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.layoutControl5.Name = "layoutControl5";
            this.layoutControl5.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1071, 369, 812, 500);
            this.layoutControl5.Root = this.layoutControlPage5;
            this.layoutControl5.Size = new System.Drawing.Size(1011, 700);
            this.layoutControl5.TabIndex = 13;
            this.layoutControl5.Text = "layoutControl5";
            // 
            // tablePanel27
            // 
            this.tablePanel27.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 51.51F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 8.49F)});
            this.tablePanel27.Controls.Add(this.progressBarControl);
            this.tablePanel27.Controls.Add(this.buttonPublish);
            this.tablePanel27.Location = new System.Drawing.Point(2, 642);
            this.tablePanel27.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel27.Name = "tablePanel27";
            this.tablePanel27.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel27.Size = new System.Drawing.Size(1007, 56);
            this.tablePanel27.TabIndex = 97;
            // 
            // progressBarControl
            // 
            this.tablePanel27.SetColumn(this.progressBarControl, 0);
            this.progressBarControl.Location = new System.Drawing.Point(3, 17);
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.progressBarControl.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tablePanel27.SetRow(this.progressBarControl, 0);
            this.progressBarControl.Size = new System.Drawing.Size(859, 22);
            this.progressBarControl.TabIndex = 66;
            // 
            // buttonPublish
            // 
            this.buttonPublish.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPublish.Appearance.Options.UseFont = true;
            this.tablePanel27.SetColumn(this.buttonPublish, 1);
            this.buttonPublish.Location = new System.Drawing.Point(868, 12);
            this.buttonPublish.Name = "buttonPublish";
            this.tablePanel27.SetRow(this.buttonPublish, 0);
            this.buttonPublish.Size = new System.Drawing.Size(136, 31);
            this.buttonPublish.TabIndex = 67;
            this.buttonPublish.Text = "&Add to Publish";
            // 
            // tablePanel26
            // 
            this.tablePanel26.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 37.36F)});
            this.tablePanel26.Controls.Add(this.richEditProgressControl);
            this.tablePanel26.Location = new System.Drawing.Point(2, 97);
            this.tablePanel26.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel26.Name = "tablePanel26";
            this.tablePanel26.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel26.Size = new System.Drawing.Size(1007, 541);
            this.tablePanel26.TabIndex = 97;
            // 
            // richEditProgressControl
            // 
            this.richEditProgressControl.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.richEditProgressControl.Appearance.Text.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richEditProgressControl.Appearance.Text.Options.UseFont = true;
            this.tablePanel26.SetColumn(this.richEditProgressControl, 0);
            this.richEditProgressControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditProgressControl.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.richEditProgressControl.Location = new System.Drawing.Point(3, 3);
            this.richEditProgressControl.Name = "richEditProgressControl";
            this.tablePanel26.SetRow(this.richEditProgressControl, 0);
            this.richEditProgressControl.Size = new System.Drawing.Size(1001, 535);
            this.richEditProgressControl.TabIndex = 68;
            // 
            // tablePanel25
            // 
            this.tablePanel25.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 22.64F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 37.36F)});
            this.tablePanel25.Controls.Add(this.labelControl8);
            this.tablePanel25.Location = new System.Drawing.Point(2, 59);
            this.tablePanel25.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel25.Name = "tablePanel25";
            this.tablePanel25.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel25.Size = new System.Drawing.Size(1007, 34);
            this.tablePanel25.TabIndex = 96;
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl8.Appearance.Options.UseForeColor = true;
            this.tablePanel25.SetColumn(this.labelControl8, 0);
            this.labelControl8.Location = new System.Drawing.Point(2, 6);
            this.labelControl8.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel25.SetRow(this.labelControl8, 0);
            this.labelControl8.Size = new System.Drawing.Size(42, 22);
            this.labelControl8.TabIndex = 61;
            this.labelControl8.Text = "Output";
            this.labelControl8.ToolTip = "The package will be created with the following name. Choose a new name if desired" +
    ".";
            // 
            // tablePanel29
            // 
            this.tablePanel29.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 12.4F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 47.6F)});
            this.tablePanel29.Location = new System.Drawing.Point(2, 2);
            this.tablePanel29.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel29.Name = "tablePanel29";
            this.tablePanel29.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel29.Size = new System.Drawing.Size(1007, 53);
            this.tablePanel29.TabIndex = 98;
            this.tablePanel29.Visible = false;
            // 
            // layoutControlPage5
            // 
            this.layoutControlPage5.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlPage5.GroupBordersVisible = false;
            this.layoutControlPage5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem23,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28});
            this.layoutControlPage5.Name = "Root";
            this.layoutControlPage5.Size = new System.Drawing.Size(1011, 700);
            this.layoutControlPage5.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.tablePanel29;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Size = new System.Drawing.Size(1011, 57);
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.tablePanel25;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 57);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Size = new System.Drawing.Size(1011, 38);
            this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.tablePanel26;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 95);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Size = new System.Drawing.Size(1011, 545);
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.tablePanel27;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 640);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Size = new System.Drawing.Size(1011, 60);
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // PackageSummaryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl5);
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "PackageSummaryControl";
            this.Size = new System.Drawing.Size(1011, 700);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl5)).EndInit();
            this.layoutControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel27)).EndInit();
            this.tablePanel27.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel26)).EndInit();
            this.tablePanel26.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel25)).EndInit();
            this.tablePanel25.ResumeLayout(false);
            this.tablePanel25.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPage5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraLayout.LayoutControl layoutControl5;
        private DevExpress.Utils.Layout.TablePanel tablePanel27;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private DevExpress.XtraEditors.SimpleButton buttonPublish;
        private DevExpress.Utils.Layout.TablePanel tablePanel26;
        private DevExpress.XtraRichEdit.RichEditControl richEditProgressControl;
        private DevExpress.Utils.Layout.TablePanel tablePanel25;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.Utils.Layout.TablePanel tablePanel29;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlPage5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
    }
}
