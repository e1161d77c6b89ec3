/*
 * Exception whose Message is always the fixed activation text, whatever the base class holds.
 */
using System;

namespace Welrotec.PatchPublisher.Core.Exceptions
{
    public class LicenseNotActiveException : Exception
    {
        public override string Message
        {
            get
            {
                return "License is not active,Activate before using the Editor.";
            }
        }
    }
}
