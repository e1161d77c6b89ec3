/*
 * Builds an SDP cache entry from a source file and its publish data without going through a
 * distribution plugin, running SdpCreator.BuildSdp on a thread-pool task. Any failure, wrapped or
 * not, ends as a Response whose Data is null.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Exceptions;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.DistributionSystemTasks
{
    public class CreateSdpFileNonPluginTask
    {
        public async Task<Response<Core.Cache.IFileCacheEntry>> ExecuteTaskAsync(
                                                ISdpFileRequestContext sdpFileRequestContext)
        {
            try
            {
                var sdpFileCacheEntry = await CreateSdpFile(
                                           sdpFileRequestContext.SourceFile,
                                           sdpFileRequestContext.Data,
                                           sdpFileRequestContext.TaskId);

                return new Response<Core.Cache.IFileCacheEntry>(sdpFileCacheEntry);
            }
            catch (Exception)
            {
                // No Error is attached here, so a null Data is the only sign of failure the caller
                // receives.
                return new Response<Core.Cache.IFileCacheEntry>(null);
            }
        }

        private async Task<Core.Cache.IFileCacheEntry> CreateSdpFile(
                                    Core.Cache.IFileCacheEntry file,
                                    Core.Model.Svm.SvmPackagePublishData data,
                                    string taskId)
        {
            try
            {
                return await Task.Run(() =>
                {
                    // A fresh SdpCreator per build matters because BuildSdp stores the package
                    // file and config in the instance's Meta field, which later steps read, so a
                    // shared instance could mix concurrent builds.
                    SPS.SdpCreator sdpCreator = new SPS.SdpCreator();
                    return sdpCreator.BuildSdp(file, taskId, data);
                });
            }
            catch (SpsException ex)
            {
                // Awaiting rethrows the task's original exception, so an SpsException from
                // BuildSdp reaches this catch and is rewrapped as WorkExecutionException.
                throw new WorkExecutionException(ex.Message, ex);
            }
        }
    }
}
