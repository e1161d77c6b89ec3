using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Controls.Core;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views
{
    partial class DistributionSystemsControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistributionSystemsControl));
            this.splitDependencyContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.distributionSystemTreeList = new ASTreeListControl();
            this.treeImageCollection = new DevExpress.Utils.SvgImageCollection(this.components);
            this.panelControlParent = new DevExpress.XtraEditors.PanelControl();
            this.panelControlMain = new DevExpress.XtraEditors.PanelControl();
            this.buttonTest = new DevExpress.XtraEditors.SimpleButton();
            this.panelControlTop = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.comboEditDistributionType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barBtnAddNew = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnDeleteDependencies = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitDependencyContainerControl)).BeginInit();
            this.splitDependencyContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.distributionSystemTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlParent)).BeginInit();
            this.panelControlParent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).BeginInit();
            this.panelControlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboEditDistributionType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // splitDependencyContainerControl
            // 
            this.splitDependencyContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitDependencyContainerControl.Location = new System.Drawing.Point(0, 0);
            this.splitDependencyContainerControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.splitDependencyContainerControl.Name = "splitDependencyContainerControl";
            // 
            // splitDependencyContainerControl.Panel1
            // 
            this.splitDependencyContainerControl.Panel1.Controls.Add(this.distributionSystemTreeList);
            this.splitDependencyContainerControl.Panel1.Text = "Panel1";
            // 
            // splitDependencyContainerControl.Panel2
            // 
            this.splitDependencyContainerControl.Panel2.AutoScroll = true;
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.panelControlParent);
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.barDockControlLeft);
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.barDockControlRight);
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.barDockControlBottom);
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.barDockControlTop);
            this.splitDependencyContainerControl.Panel2.Text = "Panel2";
            this.splitDependencyContainerControl.Size = new System.Drawing.Size(1567, 805);
            this.splitDependencyContainerControl.SplitterPosition = 375;
            this.splitDependencyContainerControl.TabIndex = 5;
            // 
            // distributionSystemTreeList
            // 
            this.distributionSystemTreeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.distributionSystemTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.distributionSystemTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.distributionSystemTreeList.FixedLineWidth = 1;
            this.distributionSystemTreeList.Location = new System.Drawing.Point(0, 0);
            this.distributionSystemTreeList.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.distributionSystemTreeList.MinWidth = 30;
            this.distributionSystemTreeList.Name = "distributionSystemTreeList";
            this.distributionSystemTreeList.OptionsView.ShowColumns = false;
            this.distributionSystemTreeList.RowHeight = 32;
            this.distributionSystemTreeList.SelectImageList = this.treeImageCollection;
            this.distributionSystemTreeList.Size = new System.Drawing.Size(375, 805);
            this.distributionSystemTreeList.TabIndex = 0;
            this.distributionSystemTreeList.TreeLevelWidth = 27;
            // 
            // treeImageCollection
            // 
            this.treeImageCollection.Add("Intune", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("treeImageCollection.Intune"))));
            this.treeImageCollection.Add("Ws1", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("treeImageCollection.Ws1"))));
            this.treeImageCollection.Add("SCCMConnection", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("treeImageCollection.Ws1"))));
            this.treeImageCollection.Add("desktop", "image://svgimages/icon builder/electronics_desktopmac.svg");
            this.treeImageCollection.Add("Wsus", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("treeImageCollection.Wsus"))));
            this.treeImageCollection.Add("BigFix", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("treeImageCollection.BigFix"))));
            // 
            // panelControlParent
            // 
            this.panelControlParent.Appearance.Options.UseFont = true;
            this.panelControlParent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelControlParent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlParent.Controls.Add(this.panelControlMain);
            this.panelControlParent.Controls.Add(this.buttonTest);
            this.panelControlParent.Controls.Add(this.panelControlTop);
            this.panelControlParent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlParent.Location = new System.Drawing.Point(0, 34);
            this.panelControlParent.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelControlParent.Name = "panelControlParent";
            this.panelControlParent.Size = new System.Drawing.Size(1177, 771);
            this.panelControlParent.TabIndex = 56;
            // 
            // panelControlMain
            // 
            this.panelControlMain.AllowTouchScroll = true;
            this.panelControlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlMain.FireScrollEventOnMouseWheel = true;
            this.panelControlMain.Location = new System.Drawing.Point(0, 46);
            this.panelControlMain.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelControlMain.Name = "panelControlMain";
            this.panelControlMain.Size = new System.Drawing.Size(1177, 635);
            this.panelControlMain.TabIndex = 1;
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(13, 705);
            this.buttonTest.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(211, 39);
            this.buttonTest.TabIndex = 51;
            this.buttonTest.Text = "Test && Save Connection";
            this.buttonTest.Click += new System.EventHandler(this.ButtonTest_Click);
            // 
            // panelControlTop
            // 
            this.panelControlTop.Appearance.Options.UseFont = true;
            this.panelControlTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTop.Controls.Add(this.labelControl1);
            this.panelControlTop.Controls.Add(this.comboEditDistributionType);
            this.panelControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlTop.Location = new System.Drawing.Point(0, 0);
            this.panelControlTop.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelControlTop.Name = "panelControlTop";
            this.panelControlTop.Size = new System.Drawing.Size(1177, 46);
            this.panelControlTop.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(21, 20);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(210, 22);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Distribution System Type: ";
            // 
            // comboEditDistributionType
            // 
            this.comboEditDistributionType.Location = new System.Drawing.Point(253, 17);
            this.comboEditDistributionType.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboEditDistributionType.MenuManager = this.barManager;
            this.comboEditDistributionType.Name = "comboEditDistributionType";
            this.comboEditDistributionType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboEditDistributionType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboEditDistributionType.Properties.SelectedIndexChanged += new System.EventHandler(this.ComboEditDistributionType_SelectedIndexChanged);
            this.comboEditDistributionType.Size = new System.Drawing.Size(463, 28);
            this.comboEditDistributionType.TabIndex = 0;
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this.splitDependencyContainerControl.Panel2;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barBtnDeleteDependencies,
            this.barBtnAddNew,
            this.barButtonDelete,
            this.barButtonItem4,
            this.barButtonItem5});
            this.barManager.MainMenu = this.bar2;
            this.barManager.MaxItemId = 10;
            this.barManager.OptionsLayout.AllowAddNewItems = false;
            this.barManager.OptionsLayout.AllowRemoveOldItems = true;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.FloatLocation = new System.Drawing.Point(312, 102);
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnAddNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDelete)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.AutoPopupMode = DevExpress.XtraBars.BarAutoPopupMode.Menu;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barBtnAddNew
            // 
            this.barBtnAddNew.Caption = "Add New";
            this.barBtnAddNew.Hint = "Test Connection Settings";
            this.barBtnAddNew.Id = 3;
            this.barBtnAddNew.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barBtnAddNew.ImageOptions.SvgImage")));
            this.barBtnAddNew.Name = "barBtnAddNew";
            this.barBtnAddNew.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonDelete
            // 
            this.barButtonDelete.Caption = "Delete";
            this.barButtonDelete.Id = 4;
            this.barButtonDelete.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonDelete.ImageOptions.SvgImage")));
            this.barButtonDelete.Name = "barButtonDelete";
            this.barButtonDelete.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarButtonDelete_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.barDockControlTop.Size = new System.Drawing.Size(1177, 34);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 805);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.barDockControlBottom.Size = new System.Drawing.Size(1177, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 34);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 771);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1177, 34);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 771);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Add Dependency";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.actions_addcircled;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barBtnDeleteDependencies
            // 
            this.barBtnDeleteDependencies.Caption = "Delete";
            this.barBtnDeleteDependencies.Id = 1;
            this.barBtnDeleteDependencies.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.delete;
            this.barBtnDeleteDependencies.Name = "barBtnDeleteDependencies";
            this.barBtnDeleteDependencies.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "dsdfsdfsdfsdfsdfsdfsdfsdf";
            this.barButtonItem4.Id = 7;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "sdfsdfsdfsfsdfsdfsdfsdfsdffsdfsdf";
            this.barButtonItem5.Id = 8;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // DistributionSystemsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitDependencyContainerControl);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "DistributionSystemsControl";
            this.Size = new System.Drawing.Size(1567, 805);
            ((System.ComponentModel.ISupportInitialize)(this.splitDependencyContainerControl)).EndInit();
            this.splitDependencyContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.distributionSystemTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlParent)).EndInit();
            this.panelControlParent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).EndInit();
            this.panelControlTop.ResumeLayout(false);
            this.panelControlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboEditDistributionType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barBtnDeleteDependencies;
        private DevExpress.XtraBars.BarButtonItem barBtnAddNew;
        private DevExpress.XtraEditors.SplitContainerControl splitDependencyContainerControl;
        private ASTreeListControl distributionSystemTreeList;
        private DevExpress.Utils.SvgImageCollection treeImageCollection;
        private DevExpress.XtraBars.BarButtonItem barButtonDelete;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboEditDistributionType;
        private DevExpress.XtraEditors.SimpleButton buttonTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraEditors.PanelControl panelControlParent;
        private DevExpress.XtraEditors.PanelControl panelControlMain;
        private DevExpress.XtraEditors.PanelControl panelControlTop;
    }
}
