using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Dratador.Mobile.Core.Utility
{
	public class Crypto
    {
        /// <summary>
        /// gets token for login
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string EncodePassword(string password)
        {

            try
            {
                //hard coding the plainText to be encrypted
                string plainText = "PASSWORD_HASH_KEY_PLACEHOLDER";
                // encoding password to unicode
                byte[] passwordBytes = System.Text.Encoding.Unicode.GetBytes(password);
                var plainKey = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(plainText));
                byte[] key = Convert.FromBase64String(plainKey);
                // Combine salt and password
                byte[] plainTextWithSaltBytes =
                                        new byte[key.Length + passwordBytes.Length];
                Array.Copy(key, plainTextWithSaltBytes, key.Length);
                Array.Copy(passwordBytes, 0, plainTextWithSaltBytes,
                        key.Length, passwordBytes.Length);
                // the HashPassword computes the hash and returns the 
                // computed hash as a string
                return HashPasswordBytes(key, plainTextWithSaltBytes);
            }
            // if error is generated during encryption return NULL
            catch (Exception ex)
            {
                var err = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// This computes the hash value for the incoming parameters and
        /// returns the hash as a string value
        /// (hash value is always deterministic)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static string HashPasswordBytes(byte[] key, byte[] bytes)
        {

            try
            {
                System.Security.Cryptography.HashAlgorithm algorithm = null;

                // Initialize the Keyed hash object using the SecureHashKey
                // as the Key
                algorithm = HashAlgorithm.Create("HMACSHA256");
                if (algorithm is KeyedHashAlgorithm)
                {
                    KeyedHashAlgorithm keyedHashAlgorithm = (KeyedHashAlgorithm)algorithm;
                    keyedHashAlgorithm.Key = key;
                }

                return (Convert.ToBase64String(algorithm.ComputeHash(bytes)));
            }
            // if error is generated while computing the hashvalue return it as null
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        ///  Encrypted a string and returns a Base 64 string
        /// </summary>
        /// <param name="clearText">Text to be encryted</param>
        /// <param name="Password">Key used for encrypytion</param>
        /// <returns></returns>
        public static string Encrypt(string clearText, string Password)
        {
            // First we need to turn the input strings into a byte array. 
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);

            // Then, we need to turn the password into Key and IV 
            // We are using salt to make it harder to guess our key using a dictionary attack.
            // Encode the string using our key
            byte[] encryptedData;
            using (PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }))
            {
                encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            }
            return Convert.ToBase64String(encryptedData);

        }

        /// <summary>
        ///  Encrytes a byte array using the algorithm,Key and IV as specified.
        /// </summary>
        /// <param name="clearData"></param>
        /// <param name="Key"></param>
        /// <param name="IV"></param>
        /// <returns></returns>
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {

            // Create a MemoryStream that is going encode the bytes. 
            byte[] encryptedBytes;
            using (MemoryStream ms = new MemoryStream())
            {

                // Create the encryption algortihm
                // It is based on the three strings Algorithm, Key and IV we specified above.
                Rijndael alg = Rijndael.Create();
                alg.Key = Key;

                alg.IV = IV;

                // Creat our encoding stream, and attach it to our MemoryStream
                // Also, tell it that we are Encrypting, not Decrypting, and 
                // that we are done when we're done writing.
                using (CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    // Encode all the bytes in our clear message, and close the stream
                    cs.Write(clearData, 0, clearData.Length);

                    cs.Close();
                }
                // Retreive our encrypted bytes from the stream we've created.
                encryptedBytes = ms.ToArray();
            }
            return encryptedBytes;
        }
    }
}
