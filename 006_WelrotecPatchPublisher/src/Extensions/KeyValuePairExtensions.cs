/*
 * Tells whether a pair equals the default pair, whose key and value both hold their types'
 * defaults.
 */
using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Extensions
{
    public static class KeyValuePairExtensions
    {
        public static bool IsNull<T, TU>(this KeyValuePair<T, TU> pair)
        {
            return pair.Equals(default(KeyValuePair<T, TU>));
        }
    }
}
