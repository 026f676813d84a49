/*
 * Values pass through invariant-culture text, SetString encrypts that text, and the getters
 * reverse the path. Ints and bools share one text form, so a bool read with GetInt gives 1 or 0.
 * Every getter checks HasKey before it decrypts.
 */
namespace SecPlayerPrefs
{
    using System;
    using System.Globalization;
    using System.Security.Cryptography;
    using System.Text;
    using UnityEngine;


    /// <summary>
    /// PlayerPrefs with encrypted values: each value is kept as text, encrypted with AES under a key
    /// derived from a constant passphrase, and stored as Base64 of the IV followed by the cipher
    /// text. Keys stay plain. Missing keys read as false, 0, 0f or "".
    /// </summary>
    public static class SecurePlayerPrefs
    {
        private const string passphrase = "SecPlayerPrefs.ArenaShooter";
        /// <summary>
        /// The SHA-256 of the passphrase is 32 bytes, so AES-256 is used. The key is the same on
        /// every run, so a new passphrase leaves old values unreadable.
        /// </summary>
        private static readonly byte[] cryptoKey = SHA256.HashData(Encoding.UTF8.GetBytes(passphrase));



        public static void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key)
        {
            // Any stored int other than 1, such as 2 or -1, reads as false.
            return GetInt(key) == 1;
        }



        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key)
        {
            if (!HasKey(key))
                return 0;
            // A value saved with SetFloat, such as "1.5", makes int.Parse throw FormatException.
            return int.Parse(GetString(key), CultureInfo.InvariantCulture);
        }



        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key)
        {
            if (!HasKey(key))
                return 0f;
            return float.Parse(GetString(key), CultureInfo.InvariantCulture);
        }



        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, Encrypt(value));
        }

        public static string GetString(string key)
        {
            if (!HasKey(key))
                return "";
            return Decrypt(PlayerPrefs.GetString(key));
        }



        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }



        private static string Encrypt(string value)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = cryptoKey;
                // Aes.Create picks a random IV, so equal values encrypt differently on each save.
                // The IV is stored first so that Decrypt can recover it.
                byte[] iv = aes.IV;
                // PKCS7 padding fills the cipher to whole 16-byte blocks. For example, "7" gives
                // 16 cipher bytes, 32 stored bytes and 44 Base64 characters.
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), iv);
                byte[] stored = new byte[iv.Length + cipher.Length];
                Buffer.BlockCopy(iv, 0, stored, 0, iv.Length);
                Buffer.BlockCopy(cipher, 0, stored, iv.Length, cipher.Length);
                return Convert.ToBase64String(stored);
            }
        }

        private static string Decrypt(string stored)
        {
            byte[] bytes = Convert.FromBase64String(stored);
            using (Aes aes = Aes.Create())
            {
                aes.Key = cryptoKey;
                // A 128-bit block means the first 16 bytes are the IV, as Encrypt wrote them.
                int ivLength = aes.BlockSize / 8;
                byte[] iv = new byte[ivLength];
                Buffer.BlockCopy(bytes, 0, iv, 0, ivLength);
                byte[] cipher = new byte[bytes.Length - ivLength];
                Buffer.BlockCopy(bytes, ivLength, cipher, 0, cipher.Length);
                return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, iv));
            }
        }
    }
}
