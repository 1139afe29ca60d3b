#region Using directives

using System;
using System.Text;
using System.IO;
using System.Security;
using Spectrum.Data;
using System.Security.Cryptography;

#endregion

namespace Spectrum
{
    /// <remarks>
    /// The SymmetricEncryption class provides the same salt and key each time
    /// the object is run. Use this version when you need to obscure text
    /// between the server / client, but do not need to generate unique
    /// keys for each object. Each client that uses this class will be
    /// able to decrypt the same encrypted string.
    /// 
    /// Do not log a user into a web application, or save a password,
    /// with this version - use the One-Way version instead.
    /// </remarks>
    public class SymmetricEncryption
    {
        #region Constructors

        /// <remarks>
        /// Hide the constructor so the class cannot be directly created
        /// </remarks>
        private SymmetricEncryption() { }

        #endregion

        #region Constants

        private const string INITVECTOR = "œ™¬§";		// the initialisation vector
        private const string KEY = "KEY_PLACEHOLDER";			// the encryption key

        #endregion

        #region Encrypt

        /// <summary>
        /// Simple encryption when called from non-static class
        /// </summary>
        public static string Encrypt(string input)
        {
            // Uses the class constants, so the result decrypts only with the same initVector and
            // key.
            return Encrypt(input, INITVECTOR, KEY);
        }

        /// <summary>
        /// Full encryption for static method
        /// </summary>
        public static string Encrypt(string input, string initVector, string key)
        {
            // Null input throws here; empty input returns empty without creating any cipher
            // objects, and Decrypt maps empty back to empty.
            if (input.Length > 0)
            {
                // The provides service
                DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();

                // Use a memory stream as backing store for the encryption
                MemoryStream ms = new MemoryStream();

                // UTF8 is used because the text to encrypt may or may not
                // include Unicode characters - UTF8 also provides compatibility.
                // UTF8 will be mandatory from XML 1.1 onwards.
                Encoding utf = Encoding.UTF8;

                // get Bytes from the values
                byte[] key8 = utf.GetBytes(initVector.Substring(0, 4));
                // Substring throws ArgumentOutOfRangeException if initVector is shorter than 4
                // characters or key shorter than 8.
                byte[] iv8 = utf.GetBytes(key.Substring(0, 8));
                // The result is Base64 of the ciphertext, so it is plain ASCII, and its decoded
                // length is padded to whole 8-byte DES blocks.
                byte[] data8 = utf.GetBytes(input);

                // Create an encrypting stream that writes to the memory stream
                CryptoStream cs = new CryptoStream(ms,
                             descsp.CreateEncryptor(iv8, key8), CryptoStreamMode.Write);

                // Write the data through the stream
                cs.Write(data8, 0, data8.Length);

                // Flush the stream to get the last of the data
                cs.FlushFinalBlock();

                // Convert the bytes to a base64 string before returning
                return Convert.ToBase64String(ms.ToArray());
            }
            else
            {
                // Fixes a minor problem where the encrypt routine doesnt work with String.Empty
                return String.Empty;
            }
        }

        #endregion

        #region Decrypt

        /// <summary>
        /// Simple decryption when called from non-static class
        /// </summary>
        public static string Decrypt(string input)
        {
            // Uses the same constants as Encrypt(string), so it reverses only text made by that
            // overload.
            return Decrypt(input, INITVECTOR, KEY);
        }

        /// <summary>
        /// Full decryption for static method
        /// </summary>
        public static string Decrypt(string input, string initVector, string key)
        {
            // Input must be Base64 from Encrypt: other text makes FromBase64String throw
            // FormatException, and a mismatched initVector or key usually makes FlushFinalBlock
            // throw CryptographicException.
            if (input.Length > 0)
            {
                // The provides service
                DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();

                // Use a memory stream as backing store for the decryption
                MemoryStream ms = new MemoryStream();

                // See note above concerning Unicode
                Encoding utf = Encoding.UTF8;

                // get Bytes from the values
                byte[] key8 = utf.GetBytes(initVector.Substring(0, 4));
                // The byte arrays must be built exactly as in Encrypt, or decryption fails.
                byte[] iv8 = utf.GetBytes(key.Substring(0, 8));

                // Convert Base64 strings to byte array
                byte[] data8 = Convert.FromBase64String(input);

                // Create a decrypting stream that writes to the memory stream
                CryptoStream cs = new CryptoStream(ms,
                              descsp.CreateDecryptor(iv8, key8), CryptoStreamMode.Write);

                // Write the data through the stream
                cs.Write(data8, 0, data8.Length);

                // Flush the stream to get the last of the data
                cs.FlushFinalBlock();

                // Convert back to text
                return Encoding.UTF8.GetString(ms.ToArray());
            }
            else
            {
                // Fixes a minor problem where the decrypt routine doesnt work with String.Empty
                return String.Empty;
            }
        }

        #endregion

    }
}
