using System;
using System.IO;
using System.Security.Cryptography;

namespace Welrotec.PatchPublisher.Infra
{
    /// <summary>
    /// Contains utility functions to calculate hashes for streams. Will dispose of the stream when done.
    /// </summary>
    public static class UtilityFunctions
    {
        /// <summary>
        /// Returns uppercase hex with no dashes, for example "0A1B..." from BitConverter, and
        /// disposes the stream, which the caller must not use afterwards.
        /// </summary>
        public static string GetHash<T>(this Stream data)
            where T : HashAlgorithm, new()
        {
            var hash = new T();
            using (data)
            {
                return BitConverter.ToString(hash.ComputeHash(data)).Replace("-", "");
            }
        }

        public static string GetSha1Hash(this Stream data)
        {
            return GetHash<SHA1CryptoServiceProvider>(data);
        }

        public static string GetSha256Hash(this Stream data)
        {
            return GetHash<SHA256CryptoServiceProvider>(data);
        }

        public static string GetMd5Hash(this Stream data)
        {
            return GetHash<MD5CryptoServiceProvider>(data);
        }
    }
}
