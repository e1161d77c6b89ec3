/*
 * Contract for the SVM server API: authentication, fetching tasks, reporting task status with
 * optional data, reporting signed packages, and adding or editing connections.
 */
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Responses;
using Welrotec.PatchPublisher.Daemon.Serialization;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.Svm
{
    public interface ISvmApi
    {
        bool IsAuthenticated { get; }

        Task<AuthResponse> AuthenticateAsync();
        Task<TasksResponse> GetTasksAsync();
        Task UpdateTaskAsync(TaskResponse task, DaemonTaskStatus status, string reason = null);

        /// <summary>
        /// Data sent with a status update is GZip-compressed unless the caller picks another
        /// DataCompression.
        /// </summary>
        Task UpdateTaskAsync<T>(TaskResponse task, DaemonTaskStatus status,
            T data, Core.Model.Enum.DataCompression compress = Core.Model.Enum.DataCompression.GZip, string reason = null);

        Task PackageSignedAsync(ISignedFile info);

        Task<Core.Response<bool>> AddOrEditConnection(ConnectionRequestContext connectionContext, bool retry = false);
    }
}
