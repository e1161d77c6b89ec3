/*
 * Base UI control that holds the injected services and a shared helper for patch views built on
 * it. The constructor wraps the message publisher's progress reporting in an IProgress, then
 * builds a PatchUIHelper from the tool settings, the SVM service, the cache and that progress
 * sink. CheckLogin fetches login data through the helper and stores it in SvmCheckLoginResult, so
 * subclasses should read that field only after awaiting CheckLogin.
 */
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Threading.Tasks;
using DevExpress.XtraEditors;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
	public class BasePatchViewControl : XtraUserControl
	{
		protected readonly ILog logger;
		protected readonly ISvmService svmService;
		protected readonly ISvmApiCacheService cacheService;
		protected readonly IMessageBoxService messageBoxService;
		protected readonly IMessagePublisher messagePublisher;
		protected readonly IPatchPublisherToolView patchPublisherToolView;
		protected readonly IPatchPublisherSettings toolSettings;
		protected readonly IDistributionService distributionService;
		protected readonly IProgress<ProgressData> progress;
		protected readonly PatchUIHelper patchUiHelper;
		/// <summary>
		/// Null until CheckLogin assigns it, and it may hold an unsuccessful result after
		/// CheckLogin returns false.
		/// </summary>
		protected SvmCheckLoginResult SvmCheckLoginResult;

		private BasePatchViewControl() { }

		public BasePatchViewControl(IMessagePublisher messagePublisher
			, IMessageBoxService messageBoxService
			, ISvmService svmService
			, ISvmApiCacheService cacheService
			, IPatchPublisherToolView patchPublisherToolView
			, ILog logger
			, IDistributionService distributionService = null)
		{
			this.logger = logger;
			this.messagePublisher = messagePublisher;
			this.messageBoxService = messageBoxService;
			this.patchPublisherToolView = patchPublisherToolView;
			this.svmService = svmService;
			this.cacheService = cacheService;
			this.distributionService = distributionService;
			// Progress<T> captures the synchronization context current at construction and posts
			// reports raised from background tasks back to it.
			progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
			toolSettings = patchPublisherToolView.GetToolSettings();
			// Uses toolSettings and progress assigned above, so these lines must stay in this
			// order.
			patchUiHelper = new PatchUIHelper(toolSettings, svmService, cacheService, progress);
		}

		protected async Task<bool> CheckLogin()
		{
			try
			{
				SvmCheckLoginResult = await patchUiHelper.GetConfigureViewData();
				if (!SvmCheckLoginResult.Success)
				{
					messageBoxService.ShowError("Unable to connect to SVM Server. Please check logs for more information.", "Error");
					return false;
				}
			}
			catch (Exception e)
			{
				// An exception is only logged, with no message box, and SvmCheckLoginResult keeps
				// its earlier value because the assignment never ran.
				logger.LogException(e);
				return false;
			}

			return true;
		}
	}
}
