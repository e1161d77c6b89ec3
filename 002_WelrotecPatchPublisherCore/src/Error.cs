/*
 * Plain holder for an error: the exception, its message and extra keyed data.
 */
using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core
{
    public class Error
    {
        public Exception Exception { get; set; }

        public IDictionary<string, object> Data { get; set; }

        public string Message { get; set; }
    }
}
