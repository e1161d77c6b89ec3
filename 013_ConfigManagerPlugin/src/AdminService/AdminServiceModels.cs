using System.Collections.Generic;
using Newtonsoft.Json;

namespace ConfigManagerPlugin.AdminService
{
    /// <summary>
    /// Result class for paginated collections
    /// </summary>
    public class PaginatedCollectionsResult
    {
        /// <summary>
        /// List of collections
        /// </summary>
        public List<Models.CMCollection> Collections { get; set; }
        
        /// <summary>
        /// Total count of collections
        /// </summary>
        public int TotalCount { get; set; }
    }
    
    /// <summary>
    /// Result class for paginated distribution points
    /// </summary>
    public class PaginatedDistributionPointsResult
    {
        /// <summary>
        /// List of distribution points
        /// </summary>
        public List<Models.CMDistributionPoint> DistributionPoints { get; set; }
        
        /// <summary>
        /// Total count of distribution points
        /// </summary>
        public int TotalCount { get; set; }
    }
    
    /// <summary>
    /// Result class for paginated distribution groups
    /// </summary>
    public class PaginatedDistributionGroupsResult
    {
        /// <summary>
        /// List of distribution point groups
        /// </summary>
        public List<Models.CMDistributionPointGroup> DistributionPointGroups { get; set; }
        
        /// <summary>
        /// Total count of distribution point groups
        /// </summary>
        public int TotalCount { get; set; }
    }
}
