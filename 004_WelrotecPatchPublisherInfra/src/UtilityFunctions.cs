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
        /// Runs the action; an exception of type T (an expected "not there", say) is swallowed.
        /// </summary>
        public static void Catching<T>(Action action)
            where T : Exception
        {
            try
            {
                action();
            }
            catch (T)
            {
            }
        }

        /// <summary>
        /// Runs the action; an exception of type T1 or T2 is swallowed.
        /// </summary>
        public static void Catching<T1, T2>(Action action)
            where T1 : Exception
            where T2 : Exception
        {
            try
            {
                action();
            }
            catch (T1)
            {
            }
            catch (T2)
            {
            }
        }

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
