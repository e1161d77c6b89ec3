/*
 * Hashes a stream's whole contents with SHA-1 or SHA-256 and returns the digest as uppercase hex;
 * the two named helpers only choose which algorithm the generic method creates.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Welrotec.PatchPublisher.Controller.Extensions
{
    public static class FileExtensions
    {
        public static string GetHash<T>(Stream data) where T : HashAlgorithm, new()
        {
            T sha = new T();
            // The caller's stream is disposed once hashing ends, so it cannot be reused
            // afterwards.
            using (data)
            {
                // BitConverter gives pairs like "AB-01", and removing the dashes leaves "AB01".
                return BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "");
            }
        }

        public static string GetSha1Hash(Stream data)
        {
            return GetHash<SHA1CryptoServiceProvider>(data);
        }

        public static string GetSha256Hash(Stream data)
        {
            return GetHash<SHA256CryptoServiceProvider>(data);
        }
    }
}
