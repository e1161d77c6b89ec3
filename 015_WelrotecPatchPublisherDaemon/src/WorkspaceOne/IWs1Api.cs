/*
 * Contract for an application API. BuildApplicationData turns a cached file and task data into app
 * data used by publish and update. FindApplicationAsync returns an application id by bundle id and
 * version, which UpdateApplicationAsync and DeleteApplicationAsync take.
 */
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Utilities;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using WorkspaceOneConverter;
using WorkspaceOneConverter.Models.WorkSpaceOne;

namespace Welrotec.PatchPublisher.Daemon.WorkspaceOne
{
    public interface IWs1Api
    {
        WorkSpaceOneAppData BuildApplicationData(IFileCacheEntry file, SvmPackagePublishData taskData);

        Task<String> FindApplicationAsync(String bundleId, String appVersion);
        Task<TaskResult> UpdateApplicationAsync(String appId, WorkSpaceOneAppData appData);
        Task DeleteApplicationAsync(String appId);
        Task<TaskResult> PublishPackageAsync(IFileCacheEntry file, WorkSpaceOneAppData appData);
    }
}
