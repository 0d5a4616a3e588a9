using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;

namespace SelroRo
{
    /// <summary>
    /// Static AES helper. Key and IV are read once when the type loads, so a missing or non-base64
    /// CryptoKey setting fails on first use as a type initialization error.
    /// </summary>
    public static class Crypto
    {
        // 256-bit key, base64 in the CryptoKey setting of App.config; supply the deployment's own value.
        private static readonly byte[] key = Convert.FromBase64String(ConfigurationManager.AppSettings["CryptoKey"]);

        // 128-bit IV; supply the deployment's own value.
        private static readonly byte[] iv = new byte[16];

        /// <summary>
        /// Encrypts the text as UTF-8 (the StreamWriter default) with AesManaged defaults: CBC mode
        /// and PKCS7 padding.
        /// </summary>
        private static byte[] EncryptStringToBytes_Aes(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
            {
                // Empty text is rejected with the same exception type as null.
                throw new ArgumentNullException("plainText");
            }

            if (Key == null || Key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }

            if (IV == null || IV.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            byte[] encrypted;
            // Create an AesManaged object
            // with the specified key and IV.
            using (var rijAlg = new AesManaged())
            {
                // Key must be 16, 24 or 32 bytes and IV 16 bytes, or these setters throw.
                rijAlg.Key = Key;
                rijAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                var encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption.
                using (var msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {

                        // Disposing the writer closes the CryptoStream, which writes the last
                        // padded block. Reading msEncrypt before this would lose the tail.
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }

                        // ToArray still works after the chain has closed the MemoryStream.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }

        /// <summary>
        /// Inverse of EncryptStringToBytes_Aes. It needs the same key and IV; a wrong key or
        /// damaged bytes usually fail the padding check and throw.
        /// </summary>
        private static string DecryptStringFromBytes_Aes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length == 0)
            {
                throw new ArgumentNullException("cipherText");
            }

            if (Key == null || Key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }

            if (IV == null || IV.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;
            // Create an AesManaged object
            // with the specified key and IV.
            using (var rijAlg = new AesManaged())
            {

                rijAlg.Key = Key;
                rijAlg.IV = IV;

                // Create a decryptor to perform the stream transform.
                var decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption.
                using (var msDecrypt = new MemoryStream(cipherText))
                {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {

                        // StreamReader also defaults to UTF-8, matching the encrypt side.
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {

                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }


            return plaintext;
        }

        /// <summary>
        /// Returns base64 of whole 16-byte blocks. For example, "hello" is 5 bytes, padded to one
        /// block, which gives 24 base64 characters.
        /// </summary>
        public static string AesEncryptText(string plainText)
        {
            var cipherBytes = EncryptStringToBytes_Aes(plainText, key, iv);
            return Convert.ToBase64String(cipherBytes);
        }

        /// <summary>
        /// Throws FormatException on non-base64 input. An empty string decodes to zero bytes and is
        /// then rejected.
        /// </summary>
        public static string AesDecryptText(string cipherText)
        {
            var cipherBytes = Convert.FromBase64String(cipherText);
            var plainText = DecryptStringFromBytes_Aes(cipherBytes, key, iv);
            return plainText;
        }
    }
}
