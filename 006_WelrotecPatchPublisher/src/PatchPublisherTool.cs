/*
 * The main ribbon window of a desktop tool: a side menu picks views, a content area shows the view
 * resolved by name, and a docked output panel collects messages. Ribbon buttons carry command
 * names in their Tag, and a click sends that name through the command invoker; when the command
 * ends, the status bar and button states are reset. Settings are fetched once through the settings
 * service, cached, and passed to each view it resolves. The first close request is cancelled and
 * published as a FormClosingEvent, whose handler asks the user, runs the chosen commands and then
 * closes the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;
using Welrotec.PatchPublisher.Commands;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Controls.Core.EventAggregator;
using Welrotec.PatchPublisher.Core.Exceptions;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Events;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Properties;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.UsageTracker;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views;

namespace Welrotec.PatchPublisher
{
    public class PatchPublisherTool : RibbonForm, IPatchPublisherToolView
    {
        private readonly ISettingsService settingService;
        private readonly IViewResolver viewResolver;
        private readonly IMessageBoxService messageBoxService;
        private readonly IEventAggregator eventAggregator;
        private readonly ICommandInvoker commandInvoker;
        private readonly EditorMenuControl editorMenuControl;
        private readonly OutputControl outputControl;
        private readonly ILog logger;

        /// <summary>
        /// Cached settings: filled by SetToolSettings, read by GetToolSettings, LoadView and the
        /// Help button, and replaced by UpdateToolSettings.
        /// </summary>
        private IPatchPublisherSettings toolSettings;
        /// <summary>
        /// Name of the view last chosen; cleared when the service is restarted or the window is
        /// closing.
        /// </summary>
        private string currentViewName;
        /// <summary>
        /// The control now shown in the content area, returned by GetCurrentControl.
        /// </summary>
        private Control currentControl;
        /// <summary>
        /// Set only after the closing dialog's commands have run, so the next FormClosing is let
        /// through instead of cancelled again.
        /// </summary>
        private bool closeAnswered;

        private System.ComponentModel.IContainer components;
        private RibbonControl ribbonControlMain;
        private RibbonPage ribbonPageHome;
        private RibbonPageGroup ribbonPageGroupFile;
        private RibbonStatusBar ribbonStatusBarMain;
        private RibbonPage ribbonPage2;
        private BarButtonItem barBtnItemRestartService;
        private BarButtonItem barBtnItemSave;
        private DockManager dockManagerMain;
        private DockPanel dockPanelMain;
        private ControlContainer dockPanelMainContainer;
        private BarStaticItem barStaticItem;
        private PanelControl panelMain;
        private SidePanel sidePanel;
        private BarEditItem barEditItemProgressMain;
        private RepositoryItemMarqueeProgressBar repositoryItemMarqueeProgressBar;
        private AutoHideContainer hideContainerBottom;
        private DockPanel dockPanelPreference;
        private ControlContainer dockPanel1_Container;
        private RibbonPageGroup ribbonPageGpSettings;
        private RibbonPageGroup ribbonPageGpHelp;
        private BarButtonItem barButtonCheckIn;
        private BarButtonItem barButtonFeedback;
        private BarButtonItem barButtonAboutEditor;
        private GroupControl groupControlMainContent;
        private BarSubItem barSubItem1;
        private PopupMenu saveAsPopupMenu;
        private BarButtonItem barBtnSaveAsNew;
        private BarButtonItem barBtnItemSaveAsModification;
        private BarButtonItem barButtonItemHelp;
        private BarButtonItem barBtnItemCustomPackage;
        private BarButtonItem barBtnItemAgentDeployment;
        private BarButtonItem barBtnItemSuggestSoftware;
        private BarButtonItem barBtnItemWsusManagement;

        /// <summary>
        /// InitializeComponent must come first, because InitializeControls wires events and
        /// children onto the controls it creates. Usage tracking is held back until the Load event.
        /// </summary>
        public PatchPublisherTool(IViewResolver viewResolver, IMessageBoxService messageBoxService,
            IEventAggregator eventAggregator, ICommandInvoker commandInvoker,
            EditorMenuControl editorMenuControl, OutputControl outputControl, ISettingsService settingService, ILog logger)
        {
            InitializeComponent();

            this.viewResolver = viewResolver;
            this.messageBoxService = messageBoxService;
            this.eventAggregator = eventAggregator;
            this.commandInvoker = commandInvoker;
            this.editorMenuControl = editorMenuControl;
            this.logger = logger;
            this.outputControl = outputControl;
            this.settingService = settingService;

            // Receives the event that PatchPublisher_FormClosing publishes when it cancels the
            // first close.
            this.eventAggregator.Subscribe<FormClosingEvent>(this.OnFormClosed);
            InitializeControls();
            Load += (sender, args) => InitializeUsageTracking();
        }

        /// <summary>
        /// A clicked item's Tag is the command name and its Name is passed along with it. Items
        /// without a Tag are ignored; Feedback and Help have no Tag and are handled by their own
        /// handlers.
        /// </summary>
        private async void RibbonControlMainOnItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (e.Item?.Tag == null)
                    return;

                outputControl.ClearTasksWindow();
                // A service restart forgets the chosen view name.
                if (e.Item.Tag.ToString().Equals("RestartServiceCommand"))
                {
                    currentViewName = null;
                }
                await commandInvoker.InvokeAsync(e.Item.Tag.ToString(), e.Item.Name);
            }
            catch (LicenseNotActiveException inf)
            {
                logger.Error(inf.ToString());
                messageBoxService.ShowInfo(inf.Message, "License not active");
            }
            catch (Exception ex)
            {
                outputControl.ReportProgress(ex.Message);
                outputControl.ReportLogFileMessage();
                logger.Error(ex.ToString());

            }
            finally
            {
                // Whatever the outcome, the status returns to Ready and every button in
                // ButtonItems is enabled, including Custom Package, whose default is disabled.
                SetReadyStatus();
                SetButtonStatusForAll(true);
            }
        }

        /// <summary>
        /// Raised by the side menu: records the name, swaps in the view and tracks its readable
        /// name.
        /// </summary>
        private void ElementSelectionChanged(string controlName)
        {
            currentViewName = controlName;
            LoadView(controlName);
            Tracking.TrackEvent("SVM Patch Publisher Views", GetViewName(controlName), true);
        }

        /// <summary>
        /// Yes saves before closing and No closes without saving. The start-service checkbox is
        /// honoured for either answer. closeAnswered is set before Close so that
        /// PatchPublisher_FormClosing lets this close through.
        /// </summary>
        public async void OnFormClosed(FormClosingEvent formClosing)
        {
            currentViewName = null;
            var dialog = new FormClosingDialog();
            // Cancel returns without saving, and the window stays open.
            var dialogResult = dialog.ShowDialog();
            if (dialogResult == DialogResult.Cancel)
                return;

            if (dialogResult == DialogResult.Yes)
            {
                await commandInvoker.InvokeAsync("SaveCommand", "Save");
            }

            if (dialog.IsStartServiceChecked)
            {
                await commandInvoker.InvokeAsync("RestartServiceCommand", "StartService");
            }

            closeAnswered = true;
            Close();
        }

        /// <summary>
        /// Maps control names to readable names for tracking; for example "PatchManagement" gives
        /// "Patch Management", and an unknown name is returned unchanged.
        /// </summary>
        private string GetViewName(string controlName)
        {
            switch (controlName)
            {
                case "ToolSettingControl":
                    return "Tool Setting";
                case "DistributionSystemsControl":
                    return "Distribution Systems";
                case "PatchManagement":
                    return "Patch Management";
                default:
                    return controlName;
            }
        }

        private void PatchPublisher_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window stays open until the answer's commands have run; OnFormClosed then closes it.
            if (closeAnswered)
                return;
            // Cancelling here keeps the window open while the dialog and its commands run.
            e.Cancel = true;
            eventAggregator.Publish(new FormClosingEvent(string.Empty));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ribbon, status bar, dock panels and main panels. Only Save As Modification
        /// gets its command Tag here; SetCommandTags assigns the other Tags later.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SplashScreenManager manager = new SplashScreenManager(this, typeof(EditorSplashScreen), true, true, true);

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatchPublisherTool));
            SuperToolTip superToolTip = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem = new ToolTipTitleItem();
            ToolTipItem toolTipItem = new ToolTipItem();
            ribbonControlMain = new RibbonControl();
            barBtnItemSave = new BarButtonItem();
            barStaticItem = new BarStaticItem();
            barEditItemProgressMain = new BarEditItem();
            repositoryItemMarqueeProgressBar = new RepositoryItemMarqueeProgressBar();
            barBtnItemRestartService = new BarButtonItem();
            barButtonCheckIn = new BarButtonItem();
            barButtonFeedback = new BarButtonItem();
            barButtonAboutEditor = new BarButtonItem();
            barSubItem1 = new BarSubItem();
            barBtnSaveAsNew = new BarButtonItem();
            barBtnItemSaveAsModification = new BarButtonItem();
            barButtonItemHelp = new BarButtonItem();
            barBtnItemCustomPackage = new BarButtonItem();
            barBtnItemAgentDeployment = new BarButtonItem();
            barBtnItemSuggestSoftware = new BarButtonItem();
            barBtnItemWsusManagement = new BarButtonItem();
            ribbonPageHome = new RibbonPage();
            ribbonPageGroupFile = new RibbonPageGroup();
            ribbonPageGpSettings = new RibbonPageGroup();
            ribbonPageGpHelp = new RibbonPageGroup();
            ribbonStatusBarMain = new RibbonStatusBar();
            saveAsPopupMenu = new PopupMenu(components);
            ribbonPage2 = new RibbonPage();
            dockManagerMain = new DevExpress.XtraBars.Docking.DockManager(components);
            hideContainerBottom = new AutoHideContainer();
            dockPanelMain = new DockPanel();
            dockPanelMainContainer = new ControlContainer();
            dockPanelPreference = new DockPanel();
            dockPanel1_Container = new ControlContainer();
            panelMain = new PanelControl();
            groupControlMainContent = new GroupControl();
            sidePanel = new SidePanel();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveAsPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManagerMain)).BeginInit();
            this.hideContainerBottom.SuspendLayout();
            this.dockPanelMain.SuspendLayout();
            this.dockPanelPreference.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).BeginInit();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlMainContent)).BeginInit();
            this.SuspendLayout();
            // 
            // manager
            // 
            manager.ClosingDelay = 150;
            // 
            // ribbonControlMain
            // 
            this.ribbonControlMain.ExpandCollapseItem.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControlMain.ExpandCollapseItem.Id = 0;
            this.ribbonControlMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControlMain.ExpandCollapseItem,
            this.ribbonControlMain.SearchEditItem,
            this.barBtnItemSave,
            this.barStaticItem,
            this.barEditItemProgressMain,
            this.barBtnItemRestartService,
            this.barButtonCheckIn,
            this.barButtonFeedback,
            this.barButtonAboutEditor,
            this.barSubItem1,
            this.barBtnSaveAsNew,
            this.barBtnItemSaveAsModification,
            this.barButtonItemHelp,
            this.barBtnItemCustomPackage,
            this.barBtnItemAgentDeployment,
            this.barBtnItemSuggestSoftware,
            this.barBtnItemWsusManagement});
            this.ribbonControlMain.Location = new System.Drawing.Point(0, 0);
            this.ribbonControlMain.Margin = new System.Windows.Forms.Padding(118, 148, 118, 148);
            this.ribbonControlMain.MaxItemId = 49;
            this.ribbonControlMain.Name = "ribbonControlMain";
            this.ribbonControlMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHome});
            this.ribbonControlMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMarqueeProgressBar});
            this.ribbonControlMain.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControlMain.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControlMain.Size = new System.Drawing.Size(1100, 193);
            this.ribbonControlMain.StatusBar = this.ribbonStatusBarMain;
            this.ribbonControlMain.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // barBtnItemSave
            // 
            this.barBtnItemSave.Caption = "Save";
            this.barBtnItemSave.Id = 3;
            this.barBtnItemSave.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barBtnItemSave.ImageOptions.Image")));
            this.barBtnItemSave.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barBtnItemSave.ImageOptions.LargeImage")));
            this.barBtnItemSave.Name = "barBtnItemSave";
            // 
            // barStaticItem
            // 
            this.barStaticItem.Caption = "Ready";
            this.barStaticItem.Id = 22;
            this.barStaticItem.Name = "barStaticItem";
            // 
            // barEditItemProgressMain
            // 
            this.barEditItemProgressMain.Edit = this.repositoryItemMarqueeProgressBar;
            this.barEditItemProgressMain.Id = 26;
            this.barEditItemProgressMain.Name = "barEditItemProgressMain";
            // 
            // repositoryItemMarqueeProgressBar
            // 
            this.repositoryItemMarqueeProgressBar.Name = "repositoryItemMarqueeProgressBar";
            // 
            // barBtnItemRestartService
            // 
            this.barBtnItemRestartService.Caption = "Restart Service";
            this.barBtnItemRestartService.Id = 29;
            this.barBtnItemRestartService.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barBtnItemRestartService.ImageOptions.SvgImage")));
            this.barBtnItemRestartService.Name = "barBtnItemRestartService";
            // 
            // barButtonCheckIn
            // 
            this.barButtonCheckIn.Caption = "Force Check-in";
            this.barButtonCheckIn.Id = 30;
            this.barButtonCheckIn.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.datavalidation;
            this.barButtonCheckIn.Name = "barButtonCheckIn";
            // 
            // barButtonFeedback
            // 
            this.barButtonFeedback.Caption = "Feedback";
            this.barButtonFeedback.Id = 32;
            this.barButtonFeedback.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.tooltips;
            this.barButtonFeedback.Name = "barButtonFeedback";
            // 
            // barButtonAboutEditor
            // 
            this.barButtonAboutEditor.Caption = "About SVM Patch Publisher";

            this.barButtonAboutEditor.Id = 33;
            this.barButtonAboutEditor.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.barButtonAboutEditor.Name = "barButtonAboutEditor";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "New Package";
            this.barSubItem1.Id = 36;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barBtnSaveAsNew
            // 
            this.barBtnSaveAsNew.Caption = "New Package";
            this.barBtnSaveAsNew.Id = 39;
            this.barBtnSaveAsNew.ImageOptions.Image = global::Welrotec.PatchPublisher.Properties.Resources.saveandnew_16x16;
            this.barBtnSaveAsNew.ImageOptions.LargeImage = global::Welrotec.PatchPublisher.Properties.Resources.saveandnew_32x32;
            this.barBtnSaveAsNew.Name = "barBtnSaveAsNew";
            // 
            // barBtnItemSaveAsModification
            // 
            this.barBtnItemSaveAsModification.Caption = "Modification Package";
            this.barBtnItemSaveAsModification.Id = 40;
            this.barBtnItemSaveAsModification.ImageOptions.Image = global::Welrotec.PatchPublisher.Properties.Resources.savepagesetup_16x16;
            this.barBtnItemSaveAsModification.ImageOptions.LargeImage = global::Welrotec.PatchPublisher.Properties.Resources.savepagesetup_32x32;
            this.barBtnItemSaveAsModification.Name = "barBtnItemSaveAsModification";
            this.barBtnItemSaveAsModification.Tag = "SaveAsModificationCommand";
            // 
            // barButtonItemHelp
            // 
            this.barButtonItemHelp.Caption = "Help";
            this.barButtonItemHelp.Id = 42;
            this.barButtonItemHelp.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItemHelp.ImageOptions.SvgImage")));
            this.barButtonItemHelp.Name = "barButtonItemHelp";
            // 
            // barBtnItemCustomPackage
            // 
            this.barBtnItemCustomPackage.Caption = "Custom Package";
            this.barBtnItemCustomPackage.Enabled = false;
            this.barBtnItemCustomPackage.Id = 44;
            this.barBtnItemCustomPackage.ImageOptions.Image = global::Welrotec.PatchPublisher.Properties.Resources.insert_16x16;
            this.barBtnItemCustomPackage.ImageOptions.LargeImage = global::Welrotec.PatchPublisher.Properties.Resources.insert_32x32;
            this.barBtnItemCustomPackage.Name = "barBtnItemCustomPackage";
            toolTipTitleItem.Text = "New Custom Package";
            toolTipItem.LeftIndent = 6;
            toolTipItem.Text = "Click here to create New Custom Package";
            superToolTip.Items.Add(toolTipTitleItem);
            superToolTip.Items.Add(toolTipItem);
            this.barBtnItemCustomPackage.SuperTip = superToolTip;
            // 
            // barBtnItemAgentDeployment
            // 
            this.barBtnItemAgentDeployment.Caption = "Agent Deployment";
            this.barBtnItemAgentDeployment.Id = 45;
            this.barBtnItemAgentDeployment.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.enablesearch2;
            this.barBtnItemAgentDeployment.Name = "barBtnItemAgentDeployment";
            // 
            // barBtnItemSuggestSoftware
            // 
            this.barBtnItemSuggestSoftware.Caption = "Suggest Software";
            this.barBtnItemSuggestSoftware.Id = 46;
            this.barBtnItemSuggestSoftware.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barBtnItemSuggestSoftware.ImageOptions.Image")));
            this.barBtnItemSuggestSoftware.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barBtnItemSuggestSoftware.ImageOptions.SvgImage")));
            this.barBtnItemSuggestSoftware.Name = "barBtnItemSuggestSoftware";
            // 
            // barBtnItemWsusManagement
            // 
            this.barBtnItemWsusManagement.Caption = "WSUS \r\nManagement";
            this.barBtnItemWsusManagement.Id = 47;
            this.barBtnItemWsusManagement.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.bo_project;
            this.barBtnItemWsusManagement.Name = "barBtnItemWsusManagement";
            // 
            // ribbonPageHome
            // 
            this.ribbonPageHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupFile,
            this.ribbonPageGpSettings,
            this.ribbonPageGpHelp});
            this.ribbonPageHome.Name = "ribbonPageHome";
            this.ribbonPageHome.Text = "Home";
            // 
            // ribbonPageGroupFile
            // 
            this.ribbonPageGroupFile.AllowTextClipping = false;
            this.ribbonPageGroupFile.ItemLinks.Add(this.barBtnItemRestartService);
            this.ribbonPageGroupFile.Name = "ribbonPageGroupFile";
            this.ribbonPageGroupFile.Text = " ";
            // 
            // ribbonPageGpSettings
            // 
            this.ribbonPageGpSettings.AllowTextClipping = false;
            this.ribbonPageGpSettings.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.datavalidation;
            this.ribbonPageGpSettings.ItemLinks.Add(this.barButtonCheckIn);
            this.ribbonPageGpSettings.ItemLinks.Add(this.barBtnItemSave);
            this.ribbonPageGpSettings.ItemLinks.Add(this.barBtnItemAgentDeployment);
            this.ribbonPageGpSettings.ItemLinks.Add(this.barBtnItemCustomPackage);
            this.ribbonPageGpSettings.ItemLinks.Add(this.barBtnItemSuggestSoftware);
            this.ribbonPageGpSettings.ItemLinks.Add(this.barBtnItemWsusManagement);
            this.ribbonPageGpSettings.Name = "ribbonPageGpSettings";
            this.ribbonPageGpSettings.Text = " ";
            // 
            // ribbonPageGpHelp
            // 
            this.ribbonPageGpHelp.AllowTextClipping = false;
            this.ribbonPageGpHelp.ItemLinks.Add(this.barButtonItemHelp);
            this.ribbonPageGpHelp.ItemLinks.Add(this.barButtonFeedback);
            this.ribbonPageGpHelp.ItemLinks.Add(this.barButtonAboutEditor);
            this.ribbonPageGpHelp.Name = "ribbonPageGpHelp";
            this.ribbonPageGpHelp.Text = " ";
            // 
            // ribbonStatusBarMain
            // 
            this.ribbonStatusBarMain.ItemLinks.Add(this.barStaticItem);
            this.ribbonStatusBarMain.ItemLinks.Add(this.barEditItemProgressMain);
            this.ribbonStatusBarMain.Location = new System.Drawing.Point(0, 878);
            this.ribbonStatusBarMain.Margin = new System.Windows.Forms.Padding(118, 148, 118, 148);
            this.ribbonStatusBarMain.Name = "ribbonStatusBarMain";
            this.ribbonStatusBarMain.Ribbon = this.ribbonControlMain;
            this.ribbonStatusBarMain.Size = new System.Drawing.Size(1100, 30);

            // 
            // saveAsPopupMenu
            // 
            this.saveAsPopupMenu.ItemLinks.Add(this.barBtnSaveAsNew);
            this.saveAsPopupMenu.ItemLinks.Add(this.barBtnItemSaveAsModification);
            this.saveAsPopupMenu.Name = "saveAsPopupMenu";
            this.saveAsPopupMenu.Ribbon = this.ribbonControlMain;
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "ribbonPage2";
            // 
            // dockManagerMain
            // 
            this.dockManagerMain.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerBottom});
            this.dockManagerMain.Form = this;
            this.dockManagerMain.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanelPreference});
            this.dockManagerMain.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl",
            "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl",
            "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl"});
            // 
            // hideContainerBottom
            // 
            this.hideContainerBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.hideContainerBottom.Controls.Add(this.dockPanelMain);
            this.hideContainerBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hideContainerBottom.Location = new System.Drawing.Point(0, 852);
            this.hideContainerBottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.hideContainerBottom.Name = "hideContainerBottom";
            this.hideContainerBottom.Size = new System.Drawing.Size(1100, 26);
            // 
            // dockPanelMain
            // 
            this.dockPanelMain.Controls.Add(this.dockPanelMainContainer);
            this.dockPanelMain.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanelMain.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.dockPanelMain.ID = new System.Guid("d0f18ecb-7fa9-4824-805c-05b90c6f87b0");
            this.dockPanelMain.Location = new System.Drawing.Point(0, 825);
            this.dockPanelMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dockPanelMain.Name = "dockPanelMain";
            this.dockPanelMain.Options.AllowDockTop = false;
            this.dockPanelMain.OriginalSize = new System.Drawing.Size(200, 200);
            this.dockPanelMain.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;

            this.dockPanelMain.SavedIndex = 0;
            this.dockPanelMain.Size = new System.Drawing.Size(1513, 199);
            this.dockPanelMain.Text = "Output";
            this.dockPanelMain.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dockPanelMainContainer
            // 
            this.dockPanelMainContainer.Location = new System.Drawing.Point(3, 39);
            this.dockPanelMainContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dockPanelMainContainer.Name = "dockPanelMainContainer";
            this.dockPanelMainContainer.Size = new System.Drawing.Size(1506, 156);
            this.dockPanelMainContainer.TabIndex = 0;
            // 
            // dockPanelPreference
            // 
            this.dockPanelPreference.Controls.Add(this.dockPanel1_Container);
            this.dockPanelPreference.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanelPreference.ID = new System.Guid("c5394548-6741-4c09-918c-a87ba21732ff");
            this.dockPanelPreference.Location = new System.Drawing.Point(0, 0);
            this.dockPanelPreference.Name = "dockPanelPreference";
            this.dockPanelPreference.Options.AllowDockAsTabbedDocument = false;
            this.dockPanelPreference.Options.AllowDockBottom = false;
            this.dockPanelPreference.Options.AllowDockFill = false;
            this.dockPanelPreference.Options.AllowDockLeft = false;
            this.dockPanelPreference.Options.AllowDockTop = false;
            this.dockPanelPreference.Options.AllowFloating = false;
            this.dockPanelPreference.Options.FloatOnDblClick = false;
            this.dockPanelPreference.Options.ResizeDirection = DevExpress.XtraBars.Docking.Helpers.ResizeDirection.Horizontal;
            this.dockPanelPreference.Options.ShowAutoHideButton = false;
            this.dockPanelPreference.Options.ShowMaximizeButton = false;
            this.dockPanelPreference.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanelPreference.SavedIndex = 0;
            this.dockPanelPreference.Size = new System.Drawing.Size(690, 690);
            this.dockPanelPreference.Text = "Preferences";
            this.dockPanelPreference.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Location = new System.Drawing.Point(4, 26);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(621, 651);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // panelMain
            // 
            this.panelMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelMain.Controls.Add(this.groupControlMainContent);
            this.panelMain.Controls.Add(this.sidePanel);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 193);
            this.panelMain.Margin = new System.Windows.Forms.Padding(118, 148, 118, 148);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1100, 659);
            this.panelMain.TabIndex = 6;
            // 
            // groupControlMainContent
            // 
            this.groupControlMainContent.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControlMainContent.AppearanceCaption.Options.UseFont = true;
            this.groupControlMainContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupControlMainContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControlMainContent.Location = new System.Drawing.Point(438, 0);
            this.groupControlMainContent.Margin = new System.Windows.Forms.Padding(74, 75, 74, 75);
            this.groupControlMainContent.Name = "groupControlMainContent";
            this.groupControlMainContent.Size = new System.Drawing.Size(662, 659);
            this.groupControlMainContent.TabIndex = 1;
            this.groupControlMainContent.Text = "SVM Patch Publisher";
            // 
            // sidePanel
            // 
            this.sidePanel.Dock = DockStyle.Left;
            this.sidePanel.Font = new Font("Tahoma", 7.8f, FontStyle.Regular, GraphicsUnit.Point,
                ((byte)(0)));
            this.sidePanel.Location = new System.Drawing.Point(0, 0);
            this.sidePanel.Margin = new System.Windows.Forms.Padding(118, 148, 118, 148);
            this.sidePanel.MinimumSize = new System.Drawing.Size(438, 625);
            this.sidePanel.Name = "sidePanel";
            this.sidePanel.Size = new System.Drawing.Size(438, 659);
            this.sidePanel.TabIndex = 0;
            // 
            // PatchPublisherTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 908);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.hideContainerBottom);
            this.Controls.Add(this.ribbonStatusBarMain);
            this.Controls.Add(this.ribbonControlMain);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(945, 739);
            this.Name = "PatchPublisherTool";
            this.Ribbon = this.ribbonControlMain;
            this.StatusBar = this.ribbonStatusBarMain;
            this.Text = "SVM Patch Publisher";


            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PatchPublisher_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveAsPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManagerMain)).EndInit();
            this.hideContainerBottom.ResumeLayout(false);
            this.dockPanelMain.ResumeLayout(false);
            this.dockPanelPreference.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).EndInit();
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControlMainContent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Returns the cache when set. Otherwise it runs SetToolSettings on the thread pool and
        /// blocks the calling thread until it finishes, so the first call returns loaded settings.
        /// The token source is never cancelled, so the wait ends only when the fetch completes.
        /// </summary>
        public IPatchPublisherSettings GetToolSettings()
        {
            if (toolSettings != null)
                return toolSettings;

            var source = new CancellationTokenSource();
            Task.Run(SetToolSettings).Wait(source.Token);
            return toolSettings;
        }

        /// <summary>Replaces the cached settings; with none, the cached settings stay as they are.</summary>
        public void UpdateToolSettings(IPatchPublisherSettings settings = null)
        {
            toolSettings = settings ?? toolSettings;
        }

        /// <summary>
        /// Each settings load is followed by a logger reset.
        /// </summary>
        private async Task SetToolSettings()
        {
            toolSettings = await settingService.GetSettingsAsync();
            Logging.Logging.ResetLogger();

        }

        /// <summary>
        /// Clears and reveals the output panel and shows the marquee bar. It returns the view so
        /// calls can be chained.
        /// </summary>
        public IPatchPublisherToolView SetProcessingStatus()
        {
            ClearOutputWindow();
            ShowOutputWindow();
            barEditItemProgressMain.Visibility = BarItemVisibility.Always;
            barStaticItem.Caption = "Processing";
            return this;
        }

        /// <summary>
        /// Hides the marquee and restores the Ready caption; the ribbon click handler calls it in
        /// its finally block.
        /// </summary>
        public IPatchPublisherToolView SetReadyStatus()
        {
            barEditItemProgressMain.Visibility = BarItemVisibility.Never;
            barStaticItem.Caption = "Ready";
            return this;
        }

        /// <summary>
        /// Besides loading the view, publishes ViewChangedEvent so that subscribers learn which
        /// view is now shown.
        /// </summary>
        public IPatchPublisherToolView LoadDefaultView()
        {
            currentViewName = "ToolSettingsControl";
            LoadView(currentViewName);
            eventAggregator.Publish(new ViewChangedEvent("ToolSettingsControl"));
            return this;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; the cache is replaced whenever the
        /// fetch completes.
        /// </summary>
        public async void ReloadSettings()
        {
            await SetToolSettings();
        }

        public Control GetCurrentControl()
        {
            return currentControl;
        }

        public void SetWindowTitle(string title)
        {
            Text = $@"SVM Patch Publisher";
            Refresh();
        }

        public void ShowAboutPage()
        {
            var view = new AboutControl();
            view.ShowDialog();
        }

        public void Publish(string message)
        {
            outputControl.ReportProgress(message + Environment.NewLine);
        }

        public void OpenOutputFile(string filePath)
        {
            ProcessInvoker.OpenFileLocation(filePath);
        }

        /// <summary>
        /// Uses the grid view's row at rowIndex when that row is a T. Otherwise it indexes the
        /// grid's DataSource as a List&lt;T&gt;; for example, if row 2 is of another type, it
        /// returns DataSource[2].
        /// </summary>
        public T GetRowFromGrid<T>(object sender, int rowIndex, ASGridControl gridControl)
        {
            return (sender as DevExpress.XtraGrid.Views.Grid.GridView).GetRow(rowIndex) is T
                           ? (T)(sender as DevExpress.XtraGrid.Views.Grid.GridView).GetRow(rowIndex)
                           : (gridControl.DataSource as List<T>)[rowIndex];
        }

        /// <summary>
        /// A new dictionary is built on each access. Each value is the button's default Enabled
        /// state, and only Custom Package defaults to disabled.
        /// </summary>
        private Dictionary<BarButtonItem, bool> ButtonItems => new Dictionary<BarButtonItem, bool>
        { { barBtnItemRestartService, true },
            { barBtnItemSave, true },
            { barButtonCheckIn, true },
            { barBtnItemCustomPackage, false },
            { barBtnItemAgentDeployment, true },
            { barBtnItemSuggestSoftware, true },
            { barBtnItemWsusManagement, true }};

        private void InitializeProgressBar()
        {
            // The bar is 200 wide and stays hidden until SetProcessingStatus shows it.
            barEditItemProgressMain.Width = 200;
            barEditItemProgressMain.Visibility = BarItemVisibility.Never;
        }

        /// <summary>
        /// The order matters. Tags must be set before LoadDefaultView, because LoadView looks
        /// buttons up by Tag and calls Equals on it. Settings must be cached before the default
        /// view is resolved with them. Default button states are applied last, overriding what
        /// LoadView set.
        /// </summary>
        private void InitializeControls()
        {
            Icon = Resources.AppIcon;
            barBtnItemSave.ItemShortcut = new BarShortcut(Shortcut.CtrlS);
            ribbonControlMain.ItemClick += RibbonControlMainOnItemClick;
            barButtonFeedback.ItemClick += barButtonFeedback_OnItemClick;
            barButtonItemHelp.ItemClick += barButtonItemHelp_ItemClick;
            editorMenuControl.Dock = DockStyle.Fill;
            editorMenuControl.ElementSelectionChanged += ElementSelectionChanged;
            sidePanel.Controls.Add(editorMenuControl);
            eventAggregator.Subscribe<SelectedViewChangedEvent>(e =>
            {
                // Shows the selected view's name as the content area caption.
                groupControlMainContent.Text = e.ViewName;
            });
            dockPanelMainContainer.Controls.Add(outputControl);
            SetCommandTags();
            GetToolSettings();
            LoadDefaultView();
            InitializeProgressBar();
            SetAllButtonStatusToDefault();
        }

        private void barButtonFeedback_OnItemClick(object sender, ItemClickEventArgs e)
        {
            ProcessInvoker.OpenWebLink("https://ideas.vendor.example/ideas?project=SVM");
        }

        /// <summary>
        /// Chooses the help page by server type: Saas gets one page and any other type gets the
        /// other. This needs settings already cached.
        /// </summary>
        private void barButtonItemHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            ProcessInvoker.OpenWebLink(toolSettings.SvmServerType == SvmServerType.Saas ?
                "https://docs.vendor.example/csi/Content/helplibrary/SVM_Patch_Publisher.htm" :
                "https://docs.vendor.example/csionprem/Content/helplibrary/SVM_Patch_Publisher.htm");
        }

        /// <summary>
        /// Each Tag is the command name that the click handler passes to the invoker. Save and New
        /// Package both send "SaveCommand". About is tagged but not in ButtonItems, so button-state
        /// changes never touch it.
        /// </summary>
        private void SetCommandTags()
        {
            barBtnItemSave.Tag = "SaveCommand";
            barBtnItemCustomPackage.Tag = "CustomPackageCommand";
            barBtnItemAgentDeployment.Tag = "AgentDeployCommand";
            barBtnItemSuggestSoftware.Tag = "SuggestSoftwareCommand";
            barBtnItemWsusManagement.Tag = "WsusManagementCommand";
            barBtnItemRestartService.Tag = "RestartServiceCommand";
            barButtonCheckIn.Tag = "SvmForceCheckInCommand";
            barButtonAboutEditor.Tag = "AboutCommand";
            barBtnSaveAsNew.Tag = "SaveCommand";
        }

        internal void ClearDefaultView()
        {
        }

        internal void ClearOutputWindow()
        {
            outputControl.ClearTasksWindow();
        }

        private void ShowOutputWindow()
        {
            dockPanelMain.Show();
            dockPanelMainContainer.Show();
        }

        /// <summary>
        /// A blank name leaves the current view in place. The view is resolved with the cached
        /// settings and replaces whatever the content area held. Views that do not implement
        /// ICustomButtonView get the default button states.
        /// </summary>
        private void LoadView(string viewName)
        {
            if (string.IsNullOrWhiteSpace(viewName))
                return;

            currentControl = viewResolver.Resolve(viewName, toolSettings);
            groupControlMainContent.Controls.Clear();
            groupControlMainContent.Controls.Add(currentControl);
            SetRibbonButtonStatus("TestSvmConnectionCommand");
            HandleButtonStatusForView(currentControl as ICustomButtonView);
        }

        protected override FormShowMode ShowMode => FormShowMode.AfterInitialization;

        public void SetMenuItemStatus(string itemTag, bool status)
        {
            editorMenuControl.SetMenuItemStatus(itemTag, status);
        }

        /// <summary>
        /// When a button in ButtonItems has the given Tag, restores its default Enabled state.
        /// </summary>
        public void SetRibbonButtonStatus(string itemTag)
        {
            var button = ButtonItems.FirstOrDefault(x => x.Key.Tag.Equals(itemTag));
            if (!button.IsNull())
                button.Key.Enabled = button.Value;
        }

        private void SetButtonStatusForAll(bool status)
        {
            ButtonItems.ForEach(x => { x.Key.Enabled = status; });
        }

        private void SetAllButtonStatusToDefault()
        {
            ButtonItems.ForEach(x => { x.Key.Enabled = x.Value; });
        }

        /// <summary>
        /// Sets Enabled on each button in the given list and leaves the others alone.
        /// </summary>
        public void SetButtonStatusExcept(IEnumerable<BarButtonItem> exceptionList, bool status)
        {
            exceptionList.ForEach(x => { x.Enabled = status; });
        }

        public void HandleButtonStatus(ViewStatus commandStatus)
        {
            // InProgress disables all buttons and Completed restores the defaults; any other
            // status changes nothing.
            switch (commandStatus)
            {
                case ViewStatus.InProgress:
                    SetButtonStatusForAll(false);
                    break;
                case ViewStatus.Completed:
                    SetAllButtonStatusToDefault();
                    break;
            }
        }

        /// <summary>
        /// The view gives a pair whose Key lists button Names and whose Value is the state to
        /// apply. For example, {"barBtnItemSave"} with false disables Save. Names are matched
        /// against Name, not Tag, and names not in ButtonItems are skipped.
        /// </summary>
        public void HandleButtonStatusForView(ICustomButtonView view)
        {
            if (view == null)
            {
                SetAllButtonStatusToDefault();
                return;
            }

            var buttonTags = view.GetBarButtonItemNames();

            foreach (var tag in buttonTags.Key)
            {
                var button = ButtonItems.FirstOrDefault(x => x.Key.Name.Equals(tag));
                if (!button.IsNull())
                    button.Key.Enabled = buttonTags.Value;
            }
        }

        /// <summary>
        /// The consent dialog, when tracking needs one, is shown modally before the tracking SDK
        /// starts, and then the tool start is recorded.
        /// </summary>
        private void InitializeUsageTracking()
        {
            Tracking.Initialize(logger);
            if (Tracking.IsCeipRequired())
            {
                var usageQualityControl = new UsageQualityControl();
                usageQualityControl.ShowDialog();
            }
            Tracking.StartSdk();
            Tracking.TrackEvent("SVM Patch Publisher Actions", "Tool Started", true);
        }
    }
}
