using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Daemon.Serialization
{
    /// <summary>
    /// Hand-written JSON functions to make some of the above JSON data classes deserialize properly.
    /// </summary>
    public partial class TasksResponse
    {
        /// <summary>
        /// For forward compatibility, we don't want to fail if the remote server adds new fields.
        /// This method copies those fields to a Dictionary.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        internal IDictionary<string, JToken> Tokens;
    }

    /// <summary>
    /// Hand-written JSON functions to make some of the above JSON data classes deserialize properly.
    /// </summary>
    public partial class TaskResponse
    {
        /// <summary>
        /// Raw string value directly from JSON.
        /// </summary>
        [JsonIgnore]
        public string RawTaskType;

        /// <summary>
        /// JSON string parsed as an enum.
        /// If any name isn't recognized, don't throw a parse exception, but preserve a copy of the string.
        /// </summary>
        [JsonProperty("task_type")]
        [JsonConverter(typeof(StringEnumFallbackConverter<TaskType>), TaskType.Unknown)]
        EnumString<TaskType> taskType
        {
            // Used only by the serializer; it joins the parsed value and raw text kept in the
            // public fields.
            get
            {
                return new EnumString<TaskType>(TaskType, RawTaskType);
            }
            set
            {
                // For an unrecognized name this sets TaskType.Unknown and keeps the original
                // string in RawTaskType.
                TaskType = value.Value;
                RawTaskType = value.Text;
            }
        }
    }
}
