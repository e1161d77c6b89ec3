/*
 * Attribute carrying one flag, set in its constructor, that marks a target as required.
 */
using System;

namespace Welrotec.PatchPublisher.Core.CustomAttributes
{
    public class Required : Attribute
    {
        public bool IsRequired { get; }

        public Required(bool isRequired)
        {
            this.IsRequired = isRequired;
        }
    }
}
