/*
 * Generic JSON envelope for an assignments reply: a success flag and an error code, then data
 * holding a total and a rows object. The rows object's assignment_connections array deserializes
 * into a list of T. ErrorCode is a public field, which Json.NET binds through its attribute just
 * like the properties.
 */
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class PatchDeploymentAssignmentsResult<T>
    {
        [JsonProperty("error_code")]
        public SvmConnectionErrorCode ErrorCode;

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("data")]
        public ResultData<T> Data { get; set; }
    }

    public class ResultData<T>
    {
        [JsonProperty("rows")]
        public Rows<T> Rows { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }

    public class Rows<T>
    {
        [JsonProperty("assignment_connections")]
        public List<T> AssignmentConnections { get; set; }
    }
}
