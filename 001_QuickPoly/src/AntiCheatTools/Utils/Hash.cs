using System;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;

namespace AntiCheatTools.Utils
{
    /// <summary>
    /// The string methods use UTF-8 and Base64 and return null on failure. The byte methods let
    /// exceptions through.
    /// </summary>
    public static class Hash
    {
        /// <summary>
        /// Internal type of hash cryptography
        /// </summary>
        static HashType sCurrentType = HashType.SHA512;

        /// <summary>
        /// Indexed by (int)HashType, so this order must match the enum. A new algorithm instance is
        /// created for every call.
        /// </summary>
        private static readonly Type[] ALGORITHMS = { typeof(MD5CryptoServiceProvider), typeof(SHA1CryptoServiceProvider), typeof(SHA256Managed), typeof(SHA384Managed), typeof(SHA512Managed) };

        /// <summary>
        /// Get the hash from input
        /// </summary>
        /// <param name="input">Input to hash</param>
        /// <returns>Hash string</returns>
        public static string GetHash(string input)
        {
            return GetHash(input, sCurrentType);
        }

        /// <summary>
        /// Get the hash from input
        /// </summary>
        /// <param name="input">Input to hash</param>
        /// <param name="type">Type of hash to use</param>
        /// <returns>Hash string</returns>
        public static string GetHash(string input, HashType type)
        {
            try
            {
                // The result is the digest in Base64, e.g. 88 characters for the 64-byte SHA512
                // default. A null input throws inside the try and gives null.
                return Convert.ToBase64String((Activator.CreateInstance(ALGORITHMS[(int)type]) as HashAlgorithm).ComputeHash(System.Text.Encoding.UTF8.GetBytes(input)));
            }
            catch (Exception e)
            {
                Debug.Log("Hash GetHash: The following error occured during hash computing: " + e + "\nAs the result of this error null has been returned!");
                return null;
            }
        }

        /// <summary>
        /// Verify if input hashes to compareHash
        /// </summary>
        /// <param name="input">Input to hash</param>
        /// <param name="compareHash">Hash to compare</param>
        /// <returns>True if hashes are the same</returns>
        public static bool VerifyHash(string input, string compareHash)
        {
            return VerifyHash(input, compareHash, sCurrentType);
        }

        /// <summary>
        /// Verify if input hashes to compareHash
        /// </summary>
        /// <param name="input">Input to hash</param>
        /// <param name="compareHash">Hash to compare</param>
        /// <param name="type">Type of hash to use</param>
        /// <returns>True if hashes are the same</returns>
        public static bool VerifyHash(string input, string compareHash, HashType type)
        {
            string hash = GetHash(input, type);
            StringComparer stringComparer = StringComparer.OrdinalIgnoreCase;
            return 0 == stringComparer.Compare(hash, compareHash);
        }

        /// <summary>
        /// Get the hash bytes from input
        /// </summary>
        /// <param name="input">Input to hash</param>
        /// <returns>Hash bytes</returns>
        public static byte[] GetHashBytes(byte[] input)
        {
            return GetHashBytes(input, sCurrentType);
        }

        /// <summary>
        /// Get the hash bytes from input
        /// </summary>
        /// <param name="input">Input to hash</param>
        /// <param name="type">Type of hash to use</param>
        /// <returns>Hash bytes</returns>
        public static byte[] GetHashBytes(byte[] input, HashType type)
        {
            // Unlike GetHash, errors such as a null input are not caught here.
            return (Activator.CreateInstance(ALGORITHMS[(int)type]) as HashAlgorithm).ComputeHash(input);
        }

        /// <summary>
        /// Verify if input hashes to compareHash
        /// </summary>
        /// <param name="input">Input to hash</param>
        /// <param name="compareHash">Hash to compare</param>
        /// <returns>True if hashes are the same</returns>
        public static bool VerifyHashBytes(byte[] input, byte[] compareHash)
        {
            return VerifyHashBytes(input, compareHash, sCurrentType);
        }

        /// <summary>
        /// Verify if input hashes to compareHash
        /// </summary>
        /// <param name="input">Input to hash</param>
        /// <param name="compareHash">Hash to compare</param>
        /// <param name="type">Type of hash to use</param>
        /// <returns>True if hashes are the same</returns>
        public static bool VerifyHashBytes(byte[] input, byte[] compareHash, HashType type)
        {
            // SequenceEqual compares byte by byte and throws if compareHash is null.
            return GetHashBytes(input, type).SequenceEqual(compareHash);
        }
    }
}
