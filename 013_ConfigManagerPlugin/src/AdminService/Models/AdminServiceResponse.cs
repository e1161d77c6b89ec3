using System.Collections.Generic;
using Newtonsoft.Json;

namespace ConfigManagerPlugin.AdminService.Models
{
    /// <summary>
    /// Represents a response from the AdminService API that includes OData metadata
    /// </summary>
    /// <typeparam name="T">The type of entity contained in the response</typeparam>
    public class AdminServiceResponse<T>
    {
        /// <summary>
        /// OData context URL
        /// </summary>
        [JsonProperty("@odata.context")]
        public string ODataContext { get; set; }
        
        /// <summary>
        /// Total count of items in a paginated response
        /// </summary>
        [JsonProperty("@odata.count")]
        public string ODataCount { get; set; }
        
        /// <summary>
        /// Collection of entities returned by the query
        /// </summary>
        [JsonProperty("value")]
        public List<T> Value { get; set; }
    }
    
    /// <summary>
    /// Represents a single entity response from the AdminService API
    /// </summary>
    /// <typeparam name="T">The type of entity</typeparam>
    public class AdminServiceSingleResponse<T>
    {
        /// <summary>
        /// OData context URL
        /// </summary>
        [JsonProperty("@odata.context")]
        public string ODataContext { get; set; }
        
        /// <summary>
        /// The single entity returned by the query
        /// </summary>
        [JsonProperty("value")]
        public T Value { get; set; }
    }
}
