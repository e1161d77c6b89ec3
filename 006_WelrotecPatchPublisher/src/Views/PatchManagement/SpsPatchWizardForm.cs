/*
 * Runs a DevExpress wizard that builds an SPS package. Its pages are configuration, contents,
 * applicability paths, applicability rules, connection details, assignments/deployments and a
 * summary. Each page's content control is created the first time the page is shown, stored in
 * PageControlCollection under the page's Tag, and placed back on the page on later visits.
 * SelectedPageChanging decides which pages to skip or redirect to, using the configuration page's
 * content checkbox and the connection control's manage-assignment and publish-as-package settings.
 * It also saves Intune and SCCM choices into the shared assignment lists that the constructor
 * clears. The connection, assignments and summary controls get DoPublish as a callback; it saves
 * the wizard data to SVM and unlocks the completion page. Callers must await LoadDefaultData after
 * construction to show the first page.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Properties;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
using Welrotec.PatchPublisher.Views.PatchManagement.Output;
using Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
	public class SpsPatchWizardForm : XtraForm
	{
		#region Fields
		private readonly ISvmService svmService;
		private readonly ISvmApiCacheService cacheService;
		private readonly IDistributionService distributionService;
		private readonly IMessagePublisher messagePublisher;
		private readonly IMessageBoxService messageboxService;
		private readonly IPatchPublisherSettings toolSettings;
		private readonly PatchUIHelper uiHelper;
		private readonly IPatchView patchView;
		private readonly SpsPackageType packageType;
		/// <summary>
		/// Wraps messagePublisher.ReportProgress in a Progress&lt;T&gt;, which posts each report to
		/// the synchronization context captured here. Built on the UI thread, reports from
		/// background work therefore reach the publisher on the UI thread.
		/// </summary>
		private readonly IProgress<ProgressData> progress;
		public SvmPackagePublishData svmPackagePublishData;
		/// <summary>
		/// Login result handed to every page control as it is loaded; DoPublish fetches it once
		/// through uiHelper when it is still null and keeps it for later calls.
		/// </summary>
		public SvmCheckLoginResult SvmCheckLoginResult;
		/// <summary>
		/// Set when CreateControlByName builds the connection control, and re-read from
		/// PageControlCollection before validation and before the completion page. The navigation
		/// handler reads its manageAssignmentValue on backward and forward moves.
		/// </summary>
		private PackageConnectionControl packageConnectionDetailsControl;
		/// <summary>
		/// Copied from the connection control when moving to the completion page, then passed to
		/// the summary control's constructor when that control is first created.
		/// </summary>
		private PublishType publishType;
		/// <summary>
		/// Taken from the configuration control after the first page loads. Later controls receive
		/// PackageInfo and TemplateInfo in their constructors, so each control sees the values
		/// current when it was first built.
		/// </summary>
		private SpsPackageInfo PackageInfo { get; set; }
		private SpsTemplateInfo TemplateInfo { get; set; }
		/// <summary>
		/// Evaluated on every access, so each page load asks patchView for the product again; it is
		/// null when no view was given.
		/// </summary>
		private Product Product => patchView != null ? patchView.GetProductByType() : null;
		/// <summary>
		/// Keys must equal the Tag strings set on the wizard pages in InitializeComponent; a null
		/// value means that page's control has not been created yet.
		/// </summary>
		private Dictionary<string, IWizardPageControl> PageControlCollection = new Dictionary<string, IWizardPageControl>()
			{
				{ "PackageConfigurationControl" , null },
				{ "PackageContentsControl" , null },
				{ "ApplicabilityCriteriaPathsControl" , null },
				{ "ApplicabilityCriteriaRulesControl", null },
				{ "PackageConnectionControl",null},
				{ "PackageManageAssignmentsControl",null},
				{ "PackageSummaryControl",null },
			};
		#endregion Fields

		#region Constructor
		/// <summary>
		/// Stores the services and builds one PatchUIHelper that shares the tool settings, SVM
		/// services and progress sink with every page control.
		/// </summary>
		public SpsPatchWizardForm(IPatchView patchView, SpsPackageType packageType, IMessagePublisher messagePublisher, IMessageBoxService messageboxService, ISvmService svmService, ISvmApiCacheService cacheService, IPatchPublisherToolView patchPublisherToolView, IDistributionService distributionService)
		{
			InitializeComponent();
			this.messagePublisher = messagePublisher;
			this.messageboxService = messageboxService;
			this.svmService = svmService;
			this.cacheService = cacheService;
			this.distributionService = distributionService;
			this.toolSettings = patchPublisherToolView.GetToolSettings();
			this.patchView = patchView;
			this.packageType = packageType;
			this.progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
			uiHelper = new PatchUIHelper(this.toolSettings, svmService, cacheService, progress);
			this.Icon = Resources.AppIcon;
			// Empties the shared Intune and SCCM lists so that entries from an earlier wizard do
			// not flow into this package.
			ManageIntuneAssignmentsList.ClearAssignmentsList();
			ManageSCCMDeploymentsList.ClearDeploymentsList();
		}
		#endregion Constructor

		#region Public functions
		/// <summary>
		/// Sets the title from the package type's enum description, then loads the configuration
		/// page. Any exception is logged and shown, and the form closes, so a caller never sees a
		/// half-loaded wizard.
		/// </summary>
		public async Task LoadDefaultData()
		{
			try
			{
				#region Title
				this.Text = "Create " + packageType.GetEnumDescription() + " Package Wizard";
				#endregion Title
				await LoadPage1();
			}
			catch (Exception ex)
			{
				Logging.Logging.Logger.LogException(ex);
				messageboxService.ShowError(ex.Message, "Error");
				this.Close();
			}
		}
		#endregion Public functions

		#region Private methods load page1-3
		/// <summary>
		/// The first visit always creates PackageConfigurationControl, because the page Tag maps to
		/// it; the casts rely on that mapping.
		/// </summary>
		private async Task LoadPage1()
		{
			IWizardPageControl pageControl = await LoadControlToPage(Product, wizardPageConfiguration);
			PackageInfo = ((PackageConfigurationControl)pageControl).PackageInfo;
			TemplateInfo = ((PackageConfigurationControl)pageControl).TemplateInfo;
		}

		/// <summary>
		/// Loads the contents control with reloadData set, so it also refreshes when it already
		/// exists. This is used when the contents page is skipped but its data must still be
		/// prepared.
		/// </summary>
		private async Task LoadPage2()
		{
			await LoadControlToPage(Product, wizardPagePackageContents, wizardPageConfiguration, true);
		}

		/// <summary>
		/// Shared publish callback. The parameter publishType hides the field of the same name. If
		/// no wizard data can be built, it reports an error and unlocks the completion page with
		/// Back and Cancel allowed. Otherwise it saves through PatchApiWrapper and reports a
		/// template or package message. On failure the message names
		/// ToolConstants.DefaultUiLogFile.
		/// </summary>
		public async void DoPublish(PublishType publishType, Action<ProgressData> reportProgressMessage)
		{
			var helper = new PackageOutputHelper(spsPatchWizard, reportProgressMessage);
			if (SvmCheckLoginResult == null)
			{
				SvmCheckLoginResult = await uiHelper.GetConfigureViewData();
			}
			helper.SvmCheckLoginResult = SvmCheckLoginResult;
			var wizardData = helper.ConstructSpsWizardData(PackageInfo, Product, packageType, publishType);

			if (wizardData == null)
			{
				reportProgressMessage(new ProgressData { Message = "Unable to build wizard data.", CompletedPercentage = 10, IsError = true});
				HandleCompletionPage(isFailed: true);
				return;
			}
			// Call api to save patch wizard data to svm
			var apiWrapper = new PatchApiWrapper(toolSettings, svmService, cacheService);
			var response = await apiWrapper.SavePatchWizardToSvm(new SavePatchWizardRequestContext<IPatchWizardData>(publishType, wizardData), reportProgressMessage);
			if(publishType != PublishType.Template)
			{
				reportProgressMessage(new ProgressData { Message = response ? PatchWizardMessageConstants.PublishPackageMessageText : string.Format(PatchWizardMessageConstants.PublishPackageFailedMessageText, ToolConstants.DefaultUiLogFile), CompletedPercentage = 10 });
			}
			else
			{
				reportProgressMessage(new ProgressData { Message = response ? PatchWizardMessageConstants.TemplatePackageMessageText : string.Format(PatchWizardMessageConstants.PublishPackageFailedMessageText, ToolConstants.DefaultUiLogFile), CompletedPercentage = 10 });
			}
			HandleCompletionPage(isFailed: !response);
		}

		/// <summary>
		/// Finish is always enabled. Back and Cancel are enabled only after a failure, so after a
		/// successful save the user can only finish; after a failed save the user can return and
		/// retry.
		/// </summary>
		private void HandleCompletionPage(bool isFailed)
		{
			completionWizardPage.AllowFinish = true;
			completionWizardPage.AllowBack = isFailed;
			completionWizardPage.AllowCancel = isFailed;
		}
		#endregion Private methods load page1-3

		#region Common and internal private methods
		/// <summary>
		/// e.Page is the target page. The checks run in order, and the first one that cancels and
		/// redirects returns. Backward rules come first and forward rules after them; any move that
		/// is not cancelled and returned ends in LoadControlToPage.
		/// </summary>
		async void SpsPatchWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
		{
			// The contents page is skipped on the way forward when the content checkbox is
			// unchecked, so going back from paths jumps straight to configuration.
			if (e.Direction == Direction.Backward && e.Page.Name == "wizardPagePackageContents")
			{
				if (!wizardPageConfiguration.GetCheckedStateFromWizardPageControl("checkEditPackageContent"))
				{
					e.Cancel = true;
					spsPatchWizard.SelectedPage = wizardPageConfiguration;
					return;
				}
			}

			// The assignments page is not shown when the manage-assignment radio group is not Yes,
			// so going back from the completion page lands on connection details.
			if (e.Direction == Direction.Backward && e.Page.Name == "wizardPageManageAssignments"
				&& !wizardPageConnectionDetails.IsRadioGroupSelectionYes("radioGroupManageAssignment"))
			{
				e.Cancel = true;
				spsPatchWizard.SelectedPage = wizardPageConnectionDetails;
				return;
			}

			// When going back from any step after Management Assignment step, we need to save any data before leaving the current page
			if (e.Direction == Direction.Backward && e.Page.Name == "wizardPageConnectionDetails" 
				&& packageConnectionDetailsControl.manageAssignmentValue)
			{
				//Saving IntuneAssignment details when we move from any step after Management Assignment to Management Assignment and again from "Management assignment" to "Connections details"
				if (wizardPageManageAssignments.Controls.Count > 0 && wizardPageManageAssignments.Controls[0] is PackageManageAssignmentsControl packageManageAssignmentsControl)
				{
					// Save Intune assignment data
					var intuneAssignmentGroup = packageManageAssignmentsControl.Controls.OfType<IntuneAssignmentsUserControl>().FirstOrDefault();
					// Reads the Intune selections from the hosted control and merges them into the
					// shared assignment list before the page is left.
					if (intuneAssignmentGroup != null)
					{
						ManageIntuneAssignmentsList.AddOrUpdateAssignmentGroupList(PackageConfigurationsHelper.GetIntuneAssignmentsDetails(intuneAssignmentGroup));
						Logging.Logging.Logger.Info("SpsPatchWizardForm - Saved Intune assignments on backward navigation");
					}

					var sccmDeploymentsGroup = packageManageAssignmentsControl.Controls.OfType<SCCMDeploymentsUserControl>().FirstOrDefault();
					if (sccmDeploymentsGroup != null)
					{
						// The SCCM control keeps its own state, so it is asked to save the
						// connection it is currently showing.
						sccmDeploymentsGroup.SaveCurrentConnection();
						Logging.Logging.Logger.Info("SpsPatchWizardForm - Saved SCCM deployments on backward navigation");
					}
				}
			}

			// With manage assignments on but no Intune or ConfigMgr connection selected, the
			// assignments page has nothing to show, so backward moves skip it.
			if (e.Direction == Direction.Backward && e.Page.Name == "wizardPageManageAssignments" && packageConnectionDetailsControl.manageAssignmentValue)
			{
				if (packageConnectionDetailsControl?.GetSelectedIntuneConnections().Count == 0 && packageConnectionDetailsControl?.GetSelectedConfigMgrConnections().Count == 0)
				{
					e.Cancel = true;
					spsPatchWizard.SelectedPage = wizardPageConnectionDetails;
					return;
				}
			}
			// All remaining rules apply only to forward moves.
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			// Contents editing is off, so the move is cancelled, the contents control is still
			// loaded, and the wizard jumps to the paths page.
			if (e.Page.Name == "wizardPagePackageContents" &&
					 false == wizardPageConfiguration.GetCheckedStateFromWizardPageControl("checkEditPackageContent"))

			{
				e.Cancel = true;
				await LoadPage2();
				spsPatchWizard.SelectedPage = wizardPagePaths;
				return;
			}
			// The move is cancelled before validation, so a failed connection check leaves the
			// wizard where it is.
			if (e.Page.Name == "wizardPageManageAssignments" && !packageConnectionDetailsControl.manageAssignmentValue)
			{
				e.Cancel = true;
				// Validate that at least one connection is checked in Connection Details before proceeding
				if (!ValidateCheckedConnections(e))
				{
					return;
				}

				// Without Yes on the radio group, or when not publishing as a package, SCCM
				// deployments are dropped and the wizard jumps to completion. Otherwise execution
				// falls through to the page load at the end of the handler.
				if (!wizardPageConnectionDetails.IsRadioGroupSelectionYes("radioGroupManageAssignment") || !packageConnectionDetailsControl.isPublishAsPackage)
				{
					Logging.Logging.Logger.Info("SpsPatchWizard - Manage Deployments = No, clearing any existing deployment data");
					ManageSCCMDeploymentsList.ClearDeploymentsList();
					spsPatchWizard.SelectedPage = completionWizardPage;
					return;
				}
			}
			// With manage assignments on but no Intune or ConfigMgr connection, both inner
			// branches end on the completion page; only the first one also clears the SCCM
			// deployments.
			if (e.Page.Name == "wizardPageManageAssignments" && packageConnectionDetailsControl.manageAssignmentValue)
			{
				if (packageConnectionDetailsControl?.GetSelectedIntuneConnections().Count == 0 && packageConnectionDetailsControl?.GetSelectedConfigMgrConnections().Count == 0)
				{
					e.Cancel = true;
					// Validate that at least one connection is checked in Connection Details before proceeding
					if (!ValidateCheckedConnections(e))
					{
						return;
					}

					if (!wizardPageConnectionDetails.IsRadioGroupSelectionYes("radioGroupManageAssignment") || !packageConnectionDetailsControl.isPublishAsPackage)
					{
						Logging.Logging.Logger.Info("SpsPatchWizard - No Intune or ConfigMgr connections, clearing deployment data");
						ManageSCCMDeploymentsList.ClearDeploymentsList();
						spsPatchWizard.SelectedPage = completionWizardPage;
						return;
					}
					spsPatchWizard.SelectedPage = completionWizardPage;
					return;
				}
			}
			// At least one connection is selected here. The validation can reject a mixed
			// ConfigMgr and Intune selection, and it retargets e.Page to connection details.
			if (e.Page.Name == "wizardPageManageAssignments" && packageConnectionDetailsControl.manageAssignmentValue)
			{
				// Validate connection selections before proceeding to Management Assignment page
				if (!ValidateCheckedConnections(e))
				{
					return;
				}
			}
			if (e.Page.Name == "completionWizardPage")
			{
				// Set Connection details control here, else it throws NUll when setting its value
				packageConnectionDetailsControl = PageControlCollection["PackageConnectionControl"] as PackageConnectionControl;
				// Finish stays disabled until DoPublish calls HandleCompletionPage.
				publishType = packageConnectionDetailsControl.publishType;
				e.Page.AllowFinish = false;
				// When moving from Management Assignment to Completion page, just save the final state
				if (spsPatchWizard.SelectedPage?.Name == "wizardPageManageAssignments")
				{
					Logging.Logging.Logger.Info("SpsPatchWizard - Moving FORWARD FROM Management Assignment page TO Completion page, saving deployment data");
					// If user is ON Management Assignment page and moves to Completion, save current state
					if (PageControlCollection["PackageManageAssignmentsControl"] is PackageManageAssignmentsControl packageManageAssignmentsControl)
					{
						// ConfigMgr is checked first. For example, with 1 ConfigMgr and 0 Intune
						// connections, the deployments are validated and then saved; with 0
						// ConfigMgr and 2 Intune, only the Intune assignments are saved.
						if (packageConnectionDetailsControl.GetSelectedConfigMgrConnections().Count > 0)
						{
							// Validate deployment data before proceeding 
							if (!packageManageAssignmentsControl.ValidateConfigMgrDeploymentSelections())
							{
								// Stay on the same page if validation fails
								e.Cancel = true;
								// Failed deployment validation keeps the user on the assignments
								// page.
								spsPatchWizard.SelectedPage = wizardPageManageAssignments;
								return;
							}
							
							packageManageAssignmentsControl.SaveDeploymentData();
						}
						else if (packageConnectionDetailsControl.GetSelectedIntuneConnections().Count > 0)
						{
							packageManageAssignmentsControl.SaveIntuneAssignmentData();
						}
					}
				}
			}

			// Only the contents and assignments pages reload their data when already cached; the
			// other pages keep what they loaded on their first visit.
			await LoadControlToPage(Product, e.Page, e.PrevPage,
				(e.Page.Name == "wizardPagePackageContents" || e.Page.Name == "wizardPageManageAssignments"));
		}

		/// <summary>
		/// Runs only for the pages whose PageValidating is wired in InitializeComponent:
		/// configuration, contents, paths and rules. Backward moves always pass.
		/// </summary>
		void SpsWizardPage_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction == Direction.Backward)
			{
				e.Valid = true;
				return;
			}
			var currentPage = sender as WizardPage;
			// The control is looked up by the page's Tag. If none is found, the page passes
			// validation without a check.
			var currentPageControl = currentPage.Controls.FindControlByKey<IWizardPageControl>(currentPage.Tag.ToString());
			if (currentPageControl != null)
			{
				// The key is the pass flag and the value is the error text shown by the wizard.
				var result = currentPageControl.ValidateControl();
				if (!result.Key)
				{
					e.Valid = false;
					e.ErrorText = result.Value;
				}
			}
		}

		void SpsPatchWizard_CancelClick(object sender, CancelEventArgs e)
		{
			// Any answer but Yes cancels the click, and the wizard stays open (UseCancelButton is off).
			var messageResult = messageboxService.ShowQuestion(PatchWizardMessageConstants.AlertMessegeCancel, PatchWizardMessageConstants.AlertTitleCancel);
			if (messageResult != DialogResult.Yes)
			{
				e.Cancel = true;
			}
		}


		#endregion Common and internal private methods

		#region Private methods: LoadControlToPage,CreateControlByName,SetAllowNext

		/// <summary>
		/// Loads the control for currentPage, reusing the cached one if present. The cached path
		/// clears the page, re-adds the control, refreshes the login result and reloads only on
		/// request. If a load fails, the form closes but the control is still returned.
		/// </summary>
		private async Task<IWizardPageControl> LoadControlToPage<T>(T data, BaseWizardPage currentPage, BaseWizardPage prevPage = null, bool reloadData = false)
		{

			var currentPageName = currentPage.Tag.ToString();
			if (PageControlCollection.TryGetValue(currentPageName, out IWizardPageControl pageControl) && pageControl != null)
			{
				currentPage.Controls.Clear();
				((Control)pageControl).Dock = DockStyle.Fill;
				currentPage.Controls.Add(pageControl as Control);
				pageControl.SvmCheckLoginResult = this.SvmCheckLoginResult;
				
				if (reloadData)
				{
					if (!(await pageControl.LoadControlData(data)))
					{
						this.Close();
					}
				}
				return pageControl;
			}

			// Unknown Tags make CreateControlByName return null.
			pageControl = CreateControlByName(prevPage, currentPage.Tag.ToString());
			// A new control takes the form's login result only when it has none of its own.
			if (pageControl.SvmCheckLoginResult == null)
			{
				pageControl.SvmCheckLoginResult = this.SvmCheckLoginResult;
			}
			if (pageControl != null)
			{
				// Next is disabled while the first load runs, so the user cannot move on before
				// the control has its data.
				SetAllowNextBasedOnCurrentPage(currentPage, false);
				if (!(await pageControl.LoadControlData(data)))
				{
					this.Close();
				}
				// Cached under the Tag, so the next visit takes the reuse path above.
				PageControlCollection[currentPage.Tag.ToString()] = pageControl;
				((Control)pageControl).Dock = DockStyle.Fill;
				currentPage.Controls.Add(pageControl as Control);
				SetAllowNextBasedOnCurrentPage(currentPage, true);
			}
			return pageControl;
		}

		/// <summary>
		/// Only the contents control uses prevPage. The assignments control receives whatever
		/// packageConnectionDetailsControl holds at that moment, and that field is set only once
		/// the connection page has been built.
		/// </summary>
		private IWizardPageControl CreateControlByName(BaseWizardPage prevPage, string currentPageName)
		{
			switch (currentPageName)
			{
				case "PackageConfigurationControl":
					return new PackageConfigurationControl(packageType, uiHelper, messageboxService, progress);
				case "PackageContentsControl":
					return new PackageContentsControl(packageType, uiHelper, toolSettings, prevPage, PackageInfo, TemplateInfo, messageboxService, progress);
				case "ApplicabilityCriteriaPathsControl":
					return new ApplicabilityCriteriaPathsControl(packageType, uiHelper, PackageInfo, TemplateInfo, messageboxService);
				case "ApplicabilityCriteriaRulesControl":
					return new ApplicabilityCriteriaRulesControl(packageType, uiHelper, TemplateInfo, messageboxService, progress);
				case "PackageConnectionControl":
					// Also stored in the field, because navigation and validation query this
					// control directly.
					packageConnectionDetailsControl = new PackageConnectionControl(packageType, uiHelper, TemplateInfo, messageboxService,messagePublisher,toolSettings,distributionService, progress, DoPublish);
					return packageConnectionDetailsControl;
				case "PackageManageAssignmentsControl":
					return new PackageManageAssignmentsControl(packageType, uiHelper, TemplateInfo, packageConnectionDetailsControl, messageboxService,messagePublisher, toolSettings, distributionService, progress, DoPublish);
				case "PackageSummaryControl":
					return new PackageSummaryControl(packageType,uiHelper, TemplateInfo, publishType, messageboxService, progress, DoPublish);
				default:
					return null;
			}
		}

		/// <summary>
		/// The nameof values must match the page Tag strings. A Tag with no case, such as
		/// PackageSummaryControl, changes nothing.
		/// </summary>
		private void SetAllowNextBasedOnCurrentPage(BaseWizardPage currentPage, bool allowNext)
		{
			switch (currentPage.Tag)
			{
				case nameof(PackageConfigurationControl):
					wizardPageConfiguration.AllowNext = allowNext;
					break;
				case nameof(PackageContentsControl):
					wizardPagePackageContents.AllowNext = allowNext;
					break;
				case nameof(ApplicabilityCriteriaPathsControl):
					wizardPagePaths.AllowNext = allowNext;
					break;
				case nameof(ApplicabilityCriteriaRulesControl):
					wizardPageRules.AllowNext = allowNext;
					break;
				case nameof(PackageConnectionControl):
					wizardPageRules.AllowNext = allowNext;
					break;
				case nameof(PackageManageAssignmentsControl):
					wizardPageRules.AllowNext = allowNext;
					break;
				case nameof(wizardPageScript):
					wizardPageScript.AllowNext = allowNext;
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Validates that at least one connection is checked in Connection Details page
		/// </summary>
		/// <param name="e">WizardPageChangingEventArgs</param>
		/// <returns>True if validation passes, False if it fails</returns>
		private bool ValidateCheckedConnections(WizardPageChangingEventArgs e)
		{
			// Re-read from the cache so the check uses the control that is actually hosted. With 0
			// connections selected while publishing as a package, it flags the combo box and
			// retargets e.Page.
			packageConnectionDetailsControl = PageControlCollection["PackageConnectionControl"] as PackageConnectionControl;
			if(packageConnectionDetailsControl.selectedConnectionsCount == 0 && packageConnectionDetailsControl.isPublishAsPackage)
			{
				packageConnectionDetailsControl.SetCheckedComboBoxConnectionsError("Connections cannot be empty.");
				e.Page = wizardPageConnectionDetails;
				return false;
			}
			
			// The mixed-type check applies only when manage assignments is on. For example, 2
			// Intune plus 1 ConfigMgr connections fails; 3 Intune plus 0 ConfigMgr passes.
			if (packageConnectionDetailsControl.manageAssignmentValue)
			{
				int intuneConnectionsCount = packageConnectionDetailsControl.GetSelectedIntuneConnections().Count;
				int configMgrConnectionsCount = packageConnectionDetailsControl.GetSelectedConfigMgrConnections().Count;
				
				Logging.Logging.Logger.Info($"SPS Wizard - ValidateCheckedConnections: Intune={intuneConnectionsCount}, ConfigMgr={configMgrConnectionsCount}, ManageAssignments={packageConnectionDetailsControl.manageAssignmentValue}");
				
				// Allow mixed selection when Manage Assignments/Deployments is No
				if (configMgrConnectionsCount > 0 && intuneConnectionsCount > 0)
				{
					Logging.Logging.Logger.Info($"SPS Wizard - MIXED SELECTION DETECTED: ConfigMgr + Intune with ManageAssignments enabled");
					// Show popup instructing user to either uncheck Manage Assignments or select only one connection type
					DevExpress.XtraEditors.XtraMessageBox.Show(
						"Cannot select ConfigMgr together with Intune connection types when Manage Assignments/Deployments set to Yes.\nTo proceed, select only ConfigMgr connections or only Intune connections, or set Manage Assignments/Deployments to No to allow mixed selections.",
						"Invalid Connection Selection for Managed Deployments",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					
					// Auto-uncheck the connection type that conflicts with manage assignment rules
					packageConnectionDetailsControl.UncheckConflictingConnectionsForPageNavigation();
					
					// Sends the move back to connection details after the conflicting connections
					// have been unchecked.
					e.Page = wizardPageConnectionDetails;
					Logging.Logging.Logger.Info($"SPS Wizard - Navigation CANCELLED due to mixed ConfigMgr + Intune selection");
					return false; // Prevent navigation
				}
			}
			
			// All validations passed
			return true;
		}
		#endregion Private methods: LoadControlToPage,CreateControlByName,SetAllowNext

		#region Windows Form Designer generated code
		/// <summary>
		/// Container for components that need disposal along with the form.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the component container first, then the form's own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the wizard and its seven pages. The Pages order sets the forward sequence, each
		/// Name is what SelectedPageChanging compares, and each Tag is the key for
		/// PageControlCollection and CreateControlByName.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpsPatchWizardForm));
			this.spsPatchWizard = new DevExpress.XtraWizard.WizardControl();
			this.wizardPageConfiguration = new DevExpress.XtraWizard.WizardPage();
			this.completionWizardPage = new DevExpress.XtraWizard.CompletionWizardPage();
			this.wizardPagePackageContents = new DevExpress.XtraWizard.WizardPage();
			this.wizardPageRules = new DevExpress.XtraWizard.WizardPage();
			this.wizardPagePaths = new DevExpress.XtraWizard.WizardPage();
			this.wizardPageConnectionDetails = new DevExpress.XtraWizard.WizardPage();
			this.wizardPageManageAssignments = new DevExpress.XtraWizard.WizardPage();
			this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
			this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
			this.propertyInstall = new System.Windows.Forms.PropertyGrid();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
			this.gridControl2 = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
			this.simpleButton7 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.patchWizarditem = new DevExpress.XtraLayout.LayoutControlItem();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.spsPatchWizard)).BeginInit();
			this.spsPatchWizard.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SpsPatchWizardFormlayoutControl1ConvertedLayout)).BeginInit();
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.patchWizarditem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.SuspendLayout();
			// 
			// spsPatchWizard
			// 
			this.spsPatchWizard.AllowAutoScaling = DevExpress.Utils.DefaultBoolean.False;
			this.spsPatchWizard.Controls.Add(this.wizardPageConfiguration);
			this.spsPatchWizard.Controls.Add(this.completionWizardPage);
			this.spsPatchWizard.Controls.Add(this.wizardPagePackageContents);
			this.spsPatchWizard.Controls.Add(this.wizardPageRules);
			this.spsPatchWizard.Controls.Add(this.wizardPagePaths);
			this.spsPatchWizard.Controls.Add(this.wizardPageConnectionDetails);
			this.spsPatchWizard.Controls.Add(this.wizardPageManageAssignments);
			this.spsPatchWizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.spsPatchWizard.Name = "spsPatchWizard";
			this.spsPatchWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
			this.wizardPageConfiguration,
			this.wizardPagePackageContents,
			this.wizardPagePaths,
			this.wizardPageRules,
			this.wizardPageConnectionDetails,
			this.wizardPageManageAssignments,
			this.completionWizardPage});
			this.spsPatchWizard.Size = new System.Drawing.Size(1079, 870);
			this.spsPatchWizard.Text = "Create Patch Wizard";
			this.spsPatchWizard.UseCancelButton = false;
			this.spsPatchWizard.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
			this.spsPatchWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.SpsPatchWizard_SelectedPageChanging);
			this.spsPatchWizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.SpsPatchWizard_CancelClick);
			// 
			// wizardPageConfiguration
			// 
			this.wizardPageConfiguration.CausesValidation = true;
			this.wizardPageConfiguration.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.wizardPageConfiguration.Name = "wizardPageConfiguration";
			this.wizardPageConfiguration.Size = new System.Drawing.Size(1005, 659);
			this.wizardPageConfiguration.Tag = "PackageConfigurationControl";
			this.wizardPageConfiguration.Text = "Package Configuration";
			this.wizardPageConfiguration.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.SpsWizardPage_PageValidating);
			// 
			// completionWizardPage
			// 
			this.completionWizardPage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.completionWizardPage.Name = "completionWizardPage";
			this.completionWizardPage.Size = new System.Drawing.Size(1005, 659);
			this.completionWizardPage.Tag = "PackageSummaryControl";
			// 
			// wizardPagePackageContents
			// 
			this.wizardPagePackageContents.CausesValidation = true;
			this.wizardPagePackageContents.DescriptionText = "File paths we will use to determine if the application should be installed:";
			this.wizardPagePackageContents.Name = "wizardPagePackageContents";
			this.wizardPagePackageContents.Size = new System.Drawing.Size(1005, 659);
			this.wizardPagePackageContents.Tag = "PackageContentsControl";
			this.wizardPagePackageContents.Text = "Package Contents";
			this.wizardPagePackageContents.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.SpsWizardPage_PageValidating);
			// 
			// wizardPageRules
			// 
			this.wizardPageRules.Name = "wizardPageRules";
			this.wizardPageRules.Size = new System.Drawing.Size(1005, 659);
			this.wizardPageRules.Tag = "ApplicabilityCriteriaRulesControl";
			this.wizardPageRules.Text = "Applicability Criteria - Rules";
			this.wizardPageRules.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.SpsWizardPage_PageValidating);
			// 
			// wizardPagePaths
			// 
			this.wizardPagePaths.CausesValidation = true;
			this.wizardPagePaths.Name = "wizardPagePaths";
			this.wizardPagePaths.Size = new System.Drawing.Size(1005, 659);
			this.wizardPagePaths.Tag = "ApplicabilityCriteriaPathsControl";
			this.wizardPagePaths.Text = "Applicability Criteria - Paths";
			this.wizardPagePaths.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.SpsWizardPage_PageValidating);
			// 
			// wizardPageConnectionDetails
			// 
			this.wizardPageConnectionDetails.Name = "wizardPageConnectionDetails";
			this.wizardPageConnectionDetails.Size = new System.Drawing.Size(1005, 659);
			this.wizardPageConnectionDetails.Tag = "PackageConnectionControl";
			this.wizardPageConnectionDetails.Text = "Connection Details";
			// 
			// wizardPageManageAssignments
			// 
			this.wizardPageManageAssignments.Name = "wizardPageManageAssignments";
			this.wizardPageManageAssignments.Size = new System.Drawing.Size(1005, 659);
			this.wizardPageManageAssignments.Tag = "PackageManageAssignmentsControl";
			this.wizardPageManageAssignments.Text = "Manage Assignments/Deployments";
			// 
			// radioGroup1
			// 
			this.radioGroup1.Location = new System.Drawing.Point(197, 34);
			this.radioGroup1.Name = "radioGroup1";
			this.radioGroup1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioGroup1.Properties.Appearance.Options.UseFont = true;
			this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "None", true, null, ""),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Remove all prior versions regardless of architecture")});
			this.radioGroup1.Size = new System.Drawing.Size(335, 73);
			this.radioGroup1.TabIndex = 55;
			// 
			// labelControl11
			// 
			this.labelControl11.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl11.Appearance.Options.UseFont = true;
			this.labelControl11.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl11.AppearanceDisabled.Options.UseFont = true;
			this.labelControl11.Location = new System.Drawing.Point(14, 34);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new System.Drawing.Size(170, 22);
			this.labelControl11.TabIndex = 54;
			this.labelControl11.Text = "Clean Install Options:";
			// 
			// labelControl10
			// 
			this.labelControl10.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl10.Appearance.Options.UseFont = true;
			this.labelControl10.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl10.AppearanceDisabled.Options.UseFont = true;
			this.labelControl10.Location = new System.Drawing.Point(14, 11);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(641, 22);
			this.labelControl10.TabIndex = 53;
			this.labelControl10.Text = "Options to configure the installation settings used when installing the application.\r\n";
			// 
			// propertyInstall
			// 
			this.propertyInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			// PropertyGrid.DisabledItemForeColor (.NET 4.7.1) is missing from Mono's Windows Forms; setting it stopped the form from opening.
			this.propertyInstall.Location = new System.Drawing.Point(14, 112);
			this.propertyInstall.Margin = new System.Windows.Forms.Padding(2);
			this.propertyInstall.Name = "propertyInstall";
			this.propertyInstall.Size = new System.Drawing.Size(982, 497);
			this.propertyInstall.TabIndex = 3;
			// 
			// simpleButton3
			// 
			this.simpleButton3.Location = new System.Drawing.Point(849, 581);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(146, 31);
			this.simpleButton3.TabIndex = 57;
			this.simpleButton3.Text = "Re-generate Script";
			// 
			// comboBoxEdit2
			// 
			this.comboBoxEdit2.Location = new System.Drawing.Point(232, 42);
			this.comboBoxEdit2.Name = "comboBoxEdit2";
			this.comboBoxEdit2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBoxEdit2.Properties.Appearance.Options.UseFont = true;
			this.comboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
			"Jscript(Javascript)"});
			this.comboBoxEdit2.Size = new System.Drawing.Size(206, 30);
			this.comboBoxEdit2.TabIndex = 56;
			// 
			// checkEdit4
			// 
			this.checkEdit4.Location = new System.Drawing.Point(16, 75);
			this.checkEdit4.Name = "checkEdit4";
			this.checkEdit4.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkEdit4.Properties.Appearance.Options.UseFont = true;
			this.checkEdit4.Properties.Caption = "Language Aware Installation";
			this.checkEdit4.Size = new System.Drawing.Size(251, 28);
			this.checkEdit4.TabIndex = 45;
			// 
			// labelControl13
			// 
			this.labelControl13.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl13.Appearance.Options.UseFont = true;
			this.labelControl13.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl13.AppearanceDisabled.Options.UseFont = true;
			this.labelControl13.Location = new System.Drawing.Point(16, 45);
			this.labelControl13.Name = "labelControl13";
			this.labelControl13.Size = new System.Drawing.Size(97, 22);
			this.labelControl13.TabIndex = 55;
			this.labelControl13.Text = "Script Type:";
			// 
			// labelControl12
			// 
			this.labelControl12.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl12.Appearance.Options.UseFont = true;
			this.labelControl12.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl12.AppearanceDisabled.Options.UseFont = true;
			this.labelControl12.Location = new System.Drawing.Point(16, 12);
			this.labelControl12.Name = "labelControl12";
			this.labelControl12.Size = new System.Drawing.Size(209, 22);
			this.labelControl12.TabIndex = 54;
			this.labelControl12.Text = "Edit your installation script";
			// 
			// gridControl2
			// 
			this.gridControl2.Location = new System.Drawing.Point(6, 79);
			this.gridControl2.MainView = this.gridView2;
			this.gridControl2.Name = "gridControl2";
			this.gridControl2.Size = new System.Drawing.Size(987, 479);
			this.gridControl2.TabIndex = 63;
			this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView2});
			// 
			// gridView2
			// 
			this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumn1,
			this.gridColumn2});
			this.gridView2.GridControl = this.gridControl2;
			this.gridView2.Name = "gridView2";
			// 
			// gridColumn1
			// 
			this.gridColumn1.Caption = "Files";
			this.gridColumn1.MinWidth = 25;
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			this.gridColumn1.Width = 94;
			// 
			// gridColumn2
			// 
			this.gridColumn2.Caption = "Status";
			this.gridColumn2.MinWidth = 25;
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 1;
			this.gridColumn2.Width = 94;
			// 
			// labelControl14
			// 
			this.labelControl14.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl14.Appearance.Options.UseFont = true;
			this.labelControl14.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelControl14.AppearanceDisabled.Options.UseFont = true;
			this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl14.Location = new System.Drawing.Point(6, 11);
			this.labelControl14.Name = "labelControl14";
			this.labelControl14.Size = new System.Drawing.Size(975, 62);
			this.labelControl14.TabIndex = 62;
			this.labelControl14.Text = resources.GetString("labelControl14.Text");
			// 
			// simpleButton7
			// 
			this.simpleButton7.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.simpleButton7.Appearance.Options.UseFont = true;
			this.simpleButton7.Location = new System.Drawing.Point(847, 564);
			this.simpleButton7.Name = "simpleButton7";
			this.simpleButton7.Size = new System.Drawing.Size(146, 31);
			this.simpleButton7.TabIndex = 61;
			this.simpleButton7.Text = "Add Local File\r\n";
			// 
			// simpleButton6
			// 
			this.simpleButton6.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.simpleButton6.Appearance.Options.UseFont = true;
			this.simpleButton6.Location = new System.Drawing.Point(695, 564);
			this.simpleButton6.Name = "simpleButton6";
			this.simpleButton6.Size = new System.Drawing.Size(146, 31);
			this.simpleButton6.TabIndex = 60;
			this.simpleButton6.Text = "Add Download Link\r\n";
			// 
			// simpleButton5
			// 
			this.simpleButton5.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.simpleButton5.Appearance.Options.UseFont = true;
			this.simpleButton5.Location = new System.Drawing.Point(543, 564);
			this.simpleButton5.Name = "simpleButton5";
			this.simpleButton5.Size = new System.Drawing.Size(146, 31);
			this.simpleButton5.TabIndex = 59;
			this.simpleButton5.Text = "Add Localization File\r\n";
			// 
			// simpleButton4
			// 
			this.simpleButton4.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.simpleButton4.Appearance.Options.UseFont = true;
			this.simpleButton4.Location = new System.Drawing.Point(391, 564);
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size(146, 31);
			this.simpleButton4.TabIndex = 58;
			this.simpleButton4.Text = "&Remove Selected Items\r\n";
			// 
			// SpsPatchWizardFormlayoutControl1ConvertedLayout
			// 
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Controls.Add(this.spsPatchWizard);
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Name = "SpsPatchWizardFormlayoutControl1ConvertedLayout";
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1490, 829, 975, 600);
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Size = new System.Drawing.Size(1103, 894);
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.TabIndex = 1;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.patchWizarditem});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Size = new System.Drawing.Size(1103, 894);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// patchWizarditem
			// 
			this.patchWizarditem.Control = this.spsPatchWizard;
			this.patchWizarditem.Location = new System.Drawing.Point(0, 0);
			this.patchWizarditem.MinSize = new System.Drawing.Size(103, 104);
			this.patchWizarditem.Name = "patchWizarditem";
			this.patchWizarditem.Size = new System.Drawing.Size(1083, 874);
			this.patchWizarditem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.patchWizarditem.TextSize = new System.Drawing.Size(0, 0);
			this.patchWizarditem.TextVisible = false;
			// 
			// gridView3
			// 
			this.gridView3.Name = "gridView3";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "All files (*.*)|*.*";
			// 
			// SpsPatchWizardForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1103, 894);
			this.Controls.Add(this.SpsPatchWizardFormlayoutControl1ConvertedLayout);
			this.Name = "SpsPatchWizardForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Create/Update Package Wizard";
			((System.ComponentModel.ISupportInitialize)(this.spsPatchWizard)).EndInit();
			this.spsPatchWizard.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SpsPatchWizardFormlayoutControl1ConvertedLayout)).EndInit();
			this.SpsPatchWizardFormlayoutControl1ConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.patchWizarditem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Passed to PackageOutputHelper in DoPublish and used for every page redirect.
		/// </summary>
		internal DevExpress.XtraWizard.WizardControl spsPatchWizard;
		internal DevExpress.XtraWizard.WizardPage wizardPageConfiguration;
		internal DevExpress.XtraWizard.CompletionWizardPage completionWizardPage;
		internal DevExpress.XtraWizard.WizardPage wizardPagePackageContents;
		internal DevExpress.XtraWizard.WizardPage wizardPageInstallParameters;
		internal DevExpress.XtraWizard.WizardPage wizardPageScript;
		internal DevExpress.XtraWizard.WizardPage wizardPageSetupFiles;
		internal DevExpress.XtraWizard.WizardPage wizardPageRules;
		private System.Windows.Forms.PropertyGrid propertyInstall;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.LabelControl labelControl10;
		private DevExpress.XtraEditors.RadioGroup radioGroup1;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.LabelControl labelControl12;
		private DevExpress.XtraEditors.CheckEdit checkEdit4;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.SimpleButton simpleButton7;
		private DevExpress.XtraEditors.SimpleButton simpleButton6;
		private DevExpress.XtraEditors.SimpleButton simpleButton5;
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private DevExpress.XtraEditors.LabelControl labelControl14;
		private DevExpress.XtraGrid.GridControl gridControl2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraWizard.WizardPage wizardPagePaths;
		private DevExpress.XtraLayout.LayoutControl SpsPatchWizardFormlayoutControl1ConvertedLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem patchWizarditem;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		/// <summary>
		/// Target of the redirects from backward moves and from failed connection validation.
		/// </summary>
		private DevExpress.XtraWizard.WizardPage wizardPageConnectionDetails;
		/// <summary>
		/// Source of the Intune and SCCM controls saved on backward moves, and target of failed
		/// deployment validation.
		/// </summary>
		private DevExpress.XtraWizard.WizardPage wizardPageManageAssignments;
		#endregion
	}
}
