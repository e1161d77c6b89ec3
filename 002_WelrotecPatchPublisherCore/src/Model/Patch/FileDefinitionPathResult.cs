/*
 * Models a JSON result that carries version thresholds, an advanced-option flag and a list of path
 * rows, all mapped by Newtonsoft.Json attributes. Each FileDef row also turns its list of code
 * strings into a readable, comma-joined string through a private lookup table.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class FileDefinitionPathResult
    {
        [JsonProperty("advancedOption")]
        public bool ShowAdvancedOption { get; set; }

        [JsonProperty("minimum_version")]
        public string MinimumVersion { get; set; }
        [JsonProperty("special_minimum_version")]
        public string SpecialMinimumVersion { get; set; }
        [JsonProperty("special_version")]
        public string SpecialVersion { get; set; }

        [JsonProperty("rows")]
        public List<FileDef> Rows { get; set; }
    }

    public class FileDef : ICheckablePathItem
    {
      [JsonProperty("path")]
      public string Path { get; set; }

      /// <summary>
      /// Excluded from JSON, so this flag stays false after deserialization unless code sets it;
      /// the serialized value is the separate string Checked.
      /// </summary>
      [JsonIgnore]
      public bool Check { get; set; }

      [JsonProperty("checked")]
      public string Checked { get; set; }

      [JsonProperty("count")]
      public string Count { get; set; }

      [JsonProperty("csidl")]
      public List<string> Csidl { get; set; }

      /// <summary>
      /// Per-instance lookup from code strings to environment-variable tokens; any code not in it
      /// passes through unchanged in AdvancedOptions.
      /// </summary>
      private Dictionary<string,string> MappedCsidl = new Dictionary<string, string>()
      {
        {"26","%APPDATA%"},
        {"28","%LOCALAPPDATA%"},
        {"36","%SYSTEMROOT%"},
        {"38","%PROGRAMFILES%"},
        {"40","%USERPROFILE%"},
        {"42","%PROGRAMFILES(X86)%"}

      };
      [JsonIgnore]
      public string AdvancedOptions
      {
        get
        {
          if (Csidl.Count > 0)
          {
            var item = new System.Text.StringBuilder();
            foreach (string s in Csidl)
            {
              string mappedValue;
              if (MappedCsidl.TryGetValue(s, out mappedValue))
              {
                 item.Append(mappedValue);
              }
              else
              {
                item.Append(s);
              }
              item.Append(",");
            }
            // Trim drops the comma added after the last entry, so ["26","99"] yields
            // "%APPDATA%,99"; an empty list returns "n/a" instead.
            return item.ToString().Trim(',');
          }
          return "n/a";
        }
      }


    }
}
