/*
 * Exposes distribution-system operations (connection tests, group lookups, publishing, approval
 * and SDP package creation) by creating a fresh PatchPublisherAction for each call and returning
 * its awaited Response. Most methods wrap the call in a PerformanceLogger named through
 * GetFullMethodName, so the timing entry carries the runtime type's full name followed by the
 * method name, such as ".TestConnection". No state is kept between calls. The logger and progress
 * reporter go straight into the new action, so each call stands on its own.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Controller;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;

using Microsoft.UpdateServices.Administration;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;

namespace Welrotec.PatchPublisher.API.Distribution
{

    public class DistributionService : BaseService, IDistributionService
    {
        public async Task<Response<bool>> TestConnection(IDistributionSystemTestConnectionContext connectionContext,
            IPatchPublisherSettings settings, ILog logger, IProgress<ProgressData> progress)
        {
            // The action is awaited inside the using block, so the PerformanceLogger is disposed
            // only after the action finishes and its timing covers the whole operation.
            using (new PerformanceLogger(GetFullMethodName(nameof(TestConnection))))
            {
                return await new PatchPublisherAction(logger, progress).TestDistributionConnection(connectionContext,
                    settings);
            }
        }

        public async Task<Response<IEnumerable<ITargetGroup>>> GetAssignmentGroups(IDistributionSystemContext connectionContext, IPatchPublisherSettings settings, ILog logger, IProgress<ProgressData> progress, string groupName = null, bool newRequest = true)
        {
            // This call is not wrapped in a PerformanceLogger, so it leaves no timing entry.
            // groupName and newRequest pass through unchanged, with defaults of null and true.
            return await new PatchPublisherAction(logger, progress).GetAssignmentGroups(connectionContext, settings, groupName, newRequest);
        }

        public async Task<Response<IEnumerable<ITargetGroup>>> GetOrganizationGroups(IDistributionSystemContext connectionContext, IPatchPublisherSettings settings, ILog logger, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetOrganizationGroups))))
            {
                // Uses the shared Logging.Logging.Logger rather than the logger argument, so
                // messages go to the global logger whatever the caller passes in.
                return await new PatchPublisherAction(Logging.Logging.Logger, progress).GetOrganizationGroups(connectionContext, settings);
            }
        }

        public async Task<Response<IComputerTargetGroup>> GetWsusTargetGroups(IDistributionSystemContext connectionContext, ILog logger, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetWsusTargetGroups))))
            {
                return await new PatchPublisherAction(Logging.Logging.Logger, progress).GetWsusTargetGroups(connectionContext);
            };
        }
        
        public async Task<Response<IPluginResult>> PublishPackage(IDistributionSystemContext context, IActionData actionData, IPatchPublisherSettings settings, ILog logger)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(PublishPackage))))
            {
                // No progress reporter is given to the action here, and the shared logger is used
                // in place of the logger argument.
                return await new PatchPublisherAction(Logging.Logging.Logger, null).PublishPackage(context, actionData, settings);
            };
        }

        public async Task<Response<IPluginResult>> ApprovePackage(IDistributionSystemContext context, Guid packageId, List<IntuneAssignmentsModel> actionData, IPatchPublisherSettings settings, ILog logger)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(ApprovePackage))))
            {
                // packageId and the Intune assignment list go to the action unchanged. As in
                // PublishPackage, progress is null and the shared logger is used.
                return await new PatchPublisherAction(Logging.Logging.Logger, null).ApprovePackage(context, packageId, actionData, settings);
            };
        }
        
        public async Task<Response<IFileCacheEntry>> CreateSdpPackage(ISdpFileRequestContext sdpFileRequestContext, ILog logger, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(CreateSdpPackage))))
            {
                return await new PatchPublisherAction(logger, progress).CreateSdpPackage(sdpFileRequestContext);
            }
        }

        public async Task<Response<bool>> TestServiceConnection(IServiceConnectionContext connectionContext,
            IPatchPublisherSettings settings, ILog logger, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(TestServiceConnection))))
            {
                return await new PatchPublisherAction(logger, progress).TestServiceConnection(connectionContext,
                    settings);
            }
        }
    }
}
