/*
 * Contract for one distribution system. It publishes a cached package file with string data to a
 * named connection, and approves a package by id with a list of IntuneAssignmentsModel
 * assignments.
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Utilities;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Daemon.Intune
{
    internal interface IIntuneFrameworkInterface
    {
        Task<Model.TaskResult> PublishPackageAsync(IFileCacheEntry file, string data, string connectionName);
        Task<Model.TaskResult> ApprovePackageAsync(Guid packageId, List<IntuneAssignmentsModel> data, string connectionName);
    }
}
