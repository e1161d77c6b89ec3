/*
 * Serializes a list of AssignmentDetails as the JSON array assignments.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace WorkspaceOnePlugin.AssigmentModels
{
    public class WorkSpaceOneAssignment
    {
        public WorkSpaceOneAssignment()
        {
            // Starts empty, so an unfilled instance serializes to an empty array.
            AssignmentDetails = new List<AssignmentDetails>();
        }

        [JsonProperty("assignments")]
        public List<AssignmentDetails> AssignmentDetails { get; set; }
    }
}
