using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welrotec.PatchPublisher.Services
{
    /// <summary>
    /// In-memory service for managing SCCM deployments list
    /// </summary>
    public static class ManageSCCMDeploymentsList
    {
        // In-memory list of deployments
        private static List<SCCMDeploymentModel> sccmDeploymentsList = new List<SCCMDeploymentModel>();
        /// <summary>
        /// The savepoint starts empty, so a rollback before any commit empties the working list.
        /// </summary>
        private static List<SCCMDeploymentModel> sccmDeploymentsListSavepoint = new List<SCCMDeploymentModel>();

        /// <summary>
        /// Add or update a list of deployments in memory
        /// </summary>
        /// <param name="deployments">List of deployments to add or update</param>
        public static void AddOrUpdateDeploymentList(List<SCCMDeploymentModel> deployments)
        {
            foreach (var deployment in deployments)
            {
                AddOrUpdateDeployment(deployment);
            }
        }

        /// <summary>
        /// Add or update a single deployment in memory
        /// </summary>
        /// <param name="deployment">Deployment to add or update</param>
        public static void AddOrUpdateDeployment(SCCMDeploymentModel deployment)
        {
            // A deployment's identity is connection, collection, action and purpose together; two
            // entries differing only in action or purpose are kept side by side.
            var existingDeployment = sccmDeploymentsList.FirstOrDefault(d =>
                d.ConnectionId == deployment.ConnectionId &&
                d.CollectionId == deployment.CollectionId &&
                d.Action == deployment.Action &&
                d.Purpose == deployment.Purpose);

            // On a match the existing instance is updated in place, so references held by callers
            // see the new values and the passed-in object is not stored.
            if (existingDeployment != null)
            {
                existingDeployment.CollectionName = deployment.CollectionName;
                existingDeployment.CollectionType = deployment.CollectionType;
                // The distribution lists are assigned by reference, not copied, so later changes
                // to the caller's lists show up in the stored deployment.
                existingDeployment.DistributionPoints = deployment.DistributionPoints;
                existingDeployment.DistributionGroups = deployment.DistributionGroups;
                Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Updated deployment: {deployment}");
            }
            else
            {
                sccmDeploymentsList.Add(deployment);
                Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Added new deployment: {deployment}");
            }
        }

        /// <summary>
        /// Delete a deployment from memory
        /// </summary>
        /// <param name="connectionId">SCCM Connection ID</param>
        /// <param name="collectionId">Collection ID</param>
        /// <returns>True if deployment was deleted, false otherwise</returns>
        public static bool DeleteDeployment(int connectionId, string collectionId)
        {
            // Matches on connection and collection only, so when several actions or purposes share
            // a collection just the first one found is removed per call.
            var deploymentToRemove = sccmDeploymentsList.FirstOrDefault(d =>
                d.ConnectionId == connectionId && d.CollectionId == collectionId);

            if (deploymentToRemove != null)
            {
                sccmDeploymentsList.Remove(deploymentToRemove);
                Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Deleted deployment: ConnectionId={connectionId}, CollectionId={collectionId}");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get deployments by connection ID
        /// </summary>
        /// <param name="connectionId">SCCM Connection ID</param>
        /// <returns>List of deployments for the specified connection</returns>
        public static List<SCCMDeploymentModel> GetDeploymentsByConnection(int connectionId)
        {
            Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - GetDeploymentsByConnection called with ConnectionId={connectionId}");
            Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Total deployments in list: {sccmDeploymentsList.Count}");
            
            if (sccmDeploymentsList.Count > 0)
            {
                foreach (var dep in sccmDeploymentsList)
                {
                    Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Deployment in list: ConnectionId={dep.ConnectionId}, Collection={dep.CollectionName}");
                }
            }
            
            // Returns a new list, but its items are the stored instances, so editing them changes
            // the in-memory state without any add or update call.
            var result = sccmDeploymentsList.Where(d => d.ConnectionId == connectionId).ToList();
            Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Found {result.Count} deployments for ConnectionId={connectionId}");
            return result;
        }

        /// <summary>
        /// Remove a specific deployment from memory
        /// </summary>
        /// <param name="deployment">Deployment to remove</param>
        /// <returns>True if deployment was removed, false otherwise</returns>
        public static bool RemoveDeployment(SCCMDeploymentModel deployment)
        {
            // Removal uses the model's equality, so this only matches the same instance unless the
            // model overrides Equals.
            bool removed = sccmDeploymentsList.Remove(deployment);
            if (removed)
            {
                Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Removed deployment: {deployment}");
            }
            return removed;
        }

        /// <summary>
        /// Clear all deployments from memory
        /// </summary>
        public static void ClearDeploymentsList()
        {
            Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Clearing {sccmDeploymentsList.Count} deployments");
            sccmDeploymentsList.Clear();
        }

        /// <summary>
        /// Get all deployments
        /// </summary>
        /// <returns>List of all deployments</returns>
        public static List<SCCMDeploymentModel> GetAllDeployments()
        {
            Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Returning {sccmDeploymentsList.Count} deployments");
            // A shallow copy: adding to or removing from the returned list leaves the store
            // untouched, but the items are shared.
            return new List<SCCMDeploymentModel>(sccmDeploymentsList);
        }

        /// <summary>
        /// Check if any deployments exist for a connection
        /// </summary>
        /// <param name="connectionId">SCCM Connection ID</param>
        /// <returns>True if deployments exist for the connection</returns>
        public static bool HasDeployments(int connectionId)
        {
            return sccmDeploymentsList.Any(d => d.ConnectionId == connectionId);
        }

        /// <summary>
        /// Commit current deployments list (save savepoint)
        /// </summary>
        public static void CommitDeploymentsList()
        {
            // The savepoint copies the list, not the deployments, so in-place updates made after a
            // commit are not undone by a rollback; only adds and removals are.
            sccmDeploymentsListSavepoint = new List<SCCMDeploymentModel>(sccmDeploymentsList);
            Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Committed {sccmDeploymentsList.Count} deployments");
        }

        /// <summary>
        /// Rollback to last committed deployments list
        /// </summary>
        public static void RollbackDeploymentsList()
        {
            // A fresh copy is taken so later edits to the working list leave the savepoint intact
            // and a second rollback restores the same set.
            sccmDeploymentsList = new List<SCCMDeploymentModel>(sccmDeploymentsListSavepoint);
            Logging.Logging.Logger.Info($"ManageSCCMDeploymentsList - Rolled back to {sccmDeploymentsList.Count} deployments");
        }
    }
}
