/*
 * JSON reply to a connection test: a success flag, an error code read into the
 * SvmConnectionErrorCode enum, and a message.
 */
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;
using System;

namespace Welrotec.PatchPublisher.Core.Responses
{
    using Welrotec.PatchPublisher;
    using Welrotec.PatchPublisher.Core.Model;

    [JsonObject]
    public class SvmConnectionResponse
    {
        [JsonProperty("success")]
        public bool Success;

        [JsonProperty("error_code")]
        public SvmConnectionErrorCode ErrorCode;

        [JsonProperty("message")]
        public String Message;
    }
}
