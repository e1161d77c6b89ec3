/*
 * Pairs a fixed name and display name, set once in the constructor, with mutable codes and a
 * checked flag; ToString returns DisplayName.
 */
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class Language
    {
        public string Name { get; }

        public string DisplayName { get; }

        public IEnumerable<int> Codes { get; set; }

        public bool Checked { get; set; }

        public Language(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
