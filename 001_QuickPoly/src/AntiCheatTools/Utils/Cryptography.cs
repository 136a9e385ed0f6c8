using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace AntiCheatTools.Utils
{
    /// <summary>
    /// Every Encrypt writes the IV (BlockSize / 8 bytes) followed by the ciphertext, and every
    /// Decrypt reads that same layout.
    /// </summary>
    public static class Cryptography
    {
        /// <summary>
        /// Indexed by (int)CryptographyType, so this order must match the enum. Each instance makes
        /// its own random Key on first use, and it is not saved here, so data decrypts only within
        /// the same run.
        /// </summary>
        private static readonly SymmetricAlgorithm[] ALGORITHMS = {
        new DESCryptoServiceProvider (),
        new RC2CryptoServiceProvider (),
        new RijndaelManaged (),
        new TripleDESCryptoServiceProvider ()
        };
        /// <summary>
        /// Current internal type of cryptography
        /// </summary>
        static CryptographyType sCurrentType = CryptographyType.Rijndael;

        /// <summary>
        /// Creates a fresh random IV for one encryption with the given algorithm
        /// </summary>
        private static byte[] NewIV(SymmetricAlgorithm algorithm)
        {
            // This is 16 bytes for Rijndael's default 128-bit block and 8 bytes for DES, RC2 and
            // TripleDES.
            byte[] iv = new byte[algorithm.BlockSize / 8];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(iv);
            return iv;
        }

        /// <summary>
        /// Reads the IV that precedes the encrypted data
        /// </summary>
        private static byte[] ReadIV(Stream stream, SymmetricAlgorithm algorithm)
        {
            byte[] iv = new byte[algorithm.BlockSize / 8];
            int offset = 0;
            // Stream.Read may return fewer bytes than asked, so keep reading until the IV is
            // complete. Hitting the end first means the input is too short.
            while (offset < iv.Length)
            {
                int read = stream.Read(iv, offset, iv.Length - offset);
                if (read <= 0)
                    throw new CryptographicException("Encrypted data is too short.");
                offset += read;
            }
            return iv;
        }

        /// <summary>
        /// Encrypt input text to encrypted base64 text
        /// </summary>
        /// <param name="input">Input text to encrypt</param>
        /// <returns>Encripted text in encrypted base64 format</returns>
        public static string Encrypt(string input)
        {
            return Encrypt(input, sCurrentType);
        }

        /// <summary>
        /// Encrypt input text to encrypted base64 text
        /// </summary>
        /// <param name="input">Input text to encrypt</param>
        /// <param name="type">Type of cryptography to use</param>
        /// <returns>Encripted text in encrypted base64 format</returns>
        public static string Encrypt(string input, CryptographyType type)
        {
            // Failures are logged and give null. The byte[] overloads let exceptions through
            // instead.
            try
            {
                // Encrypt it
                MemoryStream mStream = new MemoryStream();
                byte[] iv = NewIV(ALGORITHMS[(int)type]);
                mStream.Write(iv, 0, iv.Length);
                CryptoStream cStream = new CryptoStream(mStream, ALGORITHMS[(int)type].CreateEncryptor(ALGORITHMS[(int)type].Key, iv), CryptoStreamMode.Write);
                StreamWriter w = new StreamWriter(cStream);
                w.Write(input);
                // Closing the writer flushes the final padded block through the CryptoStream.
                // ToArray still works on the closed MemoryStream.
                w.Close();
                cStream.Close();
                byte[] cryptoByte = mStream.ToArray();
                mStream.Close();
                // Example with Rijndael: "abc" gives a 16-byte IV plus one 16-byte block, which is
                // 32 bytes or 44 Base64 characters.
                return Convert.ToBase64String(cryptoByte); // return encrypted string
            }
            catch (Exception e)
            {
                Debug.Log("Cryptography Encrypt: The following error occured during encryption: " + e + "\nAs the result of this error null has been returned!");
                return null;
            }
        }

        /// <summary>
        /// Decrypt input text from encrypted base64 text to original text
        /// </summary>
        /// <param name="input">Input text to decrypt</param>
        /// <returns>Decrypted text in normal text format</returns>
        public static string Decrypt(string input)
        {
            return Decrypt(input, sCurrentType);
        }

        /// <summary>
        /// Decrypt input text from encrypted base64 text to original text
        /// </summary>
        /// <param name="input">Input text to decrypt</param>
        /// <param name="type">Type of cryptography to use</param>
        /// <returns>Decrypted text in normal text format</returns>
        public static string Decrypt(string input, CryptographyType type)
        {
            // Null or non-Base64 input throws inside the try and so returns null.
            try
            {
                // Decrypt it
                MemoryStream mStream = new MemoryStream(Convert.FromBase64String(input));
                byte[] iv = ReadIV(mStream, ALGORITHMS[(int)type]);
                CryptoStream cStream = new CryptoStream(mStream, ALGORITHMS[(int)type].CreateDecryptor(ALGORITHMS[(int)type].Key, iv), CryptoStreamMode.Read);
                StreamReader sr = new StreamReader(cStream);
                string val = sr.ReadToEnd();
                sr.Close();
                cStream.Close();
                mStream.Close();
                return val; // return decrypted string
            }
            catch (Exception e)
            {
                Debug.Log("Cryptography Decrypt: The following error occured during decryption: " + e + "\nAs the result of this error null has been returned!");
                return null;
            }
        }


        /// <summary>
        /// Encrypt input as byte array to encrypted byte array
        /// </summary>
        /// <param name="input">Input byte array</param>
        /// <returns>Encrypted byte array</returns>
        public static byte[] Encrypt(byte[] input)
        {
            return Encrypt(input, sCurrentType);
        }

        /// <summary>
        /// Encrypt input as byte array to encrypted byte array
        /// </summary>
        /// <param name="input">Input as byte array</param>
        /// <param name="type">Type of cryptography to use</param>
        /// <returns>Encrypted byte array</returns>
        public static byte[] Encrypt(byte[] input, CryptographyType type)
        {
            // Encrypt it
            MemoryStream mStream = new MemoryStream();
            byte[] iv = NewIV(ALGORITHMS[(int)type]);
            mStream.Write(iv, 0, iv.Length);
            CryptoStream cStream = new CryptoStream(mStream, ALGORITHMS[(int)type].CreateEncryptor(ALGORITHMS[(int)type].Key, iv), CryptoStreamMode.Write);
            // A null input is encrypted as empty, which yields the IV plus one block of padding
            // under the default padding mode.
            if (input != null)
                cStream.Write(input, 0, input.Length);
            cStream.Close();
            byte[] cryptoByte = mStream.ToArray();
            mStream.Close();
            return cryptoByte; // return encrypted bytes
        }

        /// <summary>
        /// Decrypt input from encrypted byte array to normal byte array
        /// </summary>
        /// <param name="input">Input as byte array</param>
        /// <returns>Decrypted byte array</returns>
        public static byte[] Decrypt(byte[] input)
        {
            return Decrypt(input, sCurrentType);
        }

        /// <summary>
        /// Decrypt input from encrypted byte array to normal byte array
        /// </summary>
        /// <param name="input">Input as byte array</param>
        /// <param name="type">Type of cryptography to use</param>
        /// <returns>Decrypted byte array</returns>
        public static byte[] Decrypt(byte[] input, CryptographyType type)
        {
            // An empty array is returned unchanged. A null array goes on and makes the
            // MemoryStream constructor throw.
            if (input != null && input.Length == 0)
                return input;
            // Decrypt it
            MemoryStream mStream = new MemoryStream(input);
            byte[] iv = ReadIV(mStream, ALGORITHMS[(int)type]);
            CryptoStream cStream = new CryptoStream(mStream, ALGORITHMS[(int)type].CreateDecryptor(ALGORITHMS[(int)type].Key, iv), CryptoStreamMode.Read);
            MemoryStream output = new MemoryStream();
            byte[] buffer = new byte[1024];
            int read;
            // Copy in 1024-byte chunks until the CryptoStream reports the end.
            while ((read = cStream.Read(buffer, 0, buffer.Length)) > 0)
                output.Write(buffer, 0, read);
            cStream.Close();
            byte[] val = output.ToArray();
            mStream.Close();
            return val; // return decrypted bytes
        }
    }
}
