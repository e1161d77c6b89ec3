/*
 * Defines SpsParam, an untyped name/value holder with options and metadata, plus the JSON shape of
 * an install-parameter result: a success flag, an error code and Data rows of Param, each with a
 * list of Option choices. Option.ToString appends a marker when warning text exists.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SpsParam
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public Type Type { get; set; }

        public Dictionary<string,string> Options { get; set; }

        public string Category { get; set; }

        public string Description { get; set; }
    }



    /*
    * Install Parameters
    */

    public class SpsInstallParamResult
    {
        /// <summary>
        /// Pre-creates Data with an empty Rows list, so Data.Rows is non-null on a new instance
        /// before any JSON populates it.
        /// </summary>
        public SpsInstallParamResult()
        {
            Data = new Data()
            {
                Rows = new List<Param>()
            };
        }


        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error_code")]
        public int ErrorCode { get; set; }

        [JsonProperty("data")]
        public Data Data { get; set; }

    }

    public class Data
    {
        public List<Param> Rows { get; set; }
    }

    public class Param
    {
        [JsonProperty("parameter_group_id")]
        public string ParameterGroupId { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("valid_for")]
        public string ValidFor { get; set; }

        [JsonProperty("options")]
        public List<Option> Options { get; set; }
    }

    public class Option
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("warning")]
        public string Warning { get; set; }

        /// <summary>
        /// Not serialized, so a deserialized Option starts unchecked.
        /// </summary>
        [JsonIgnore]
        public bool Checked { get; set; }


        public override string ToString()
        {
            // A non-empty Warning adds a bold "(?)" HTML marker after the description; a null or
            // empty Warning returns Description alone.
            if (!string.IsNullOrEmpty(Warning))
            {
                return Description + "  <b>(?)</b>";
            }
            else
            {
                return Description;
            }
        }
    }
}
