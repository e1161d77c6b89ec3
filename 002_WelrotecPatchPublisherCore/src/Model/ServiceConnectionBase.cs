/*
 * Holds one settable Type reference, named ClassType.
 */
using System;

namespace Welrotec.PatchPublisher.Core.Model
{
    public class ServiceConnectionBase
    {
        public Type ClassType { get; set; }
    }
}
