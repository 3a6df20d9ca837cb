/*
 * Password-based AES-GCM encryption for byte arrays, strings and configuration text.
 * EncryptBytesAESGCM draws a fresh 16-byte salt and a 12-byte nonce and derives a 32-byte key with
 * PBKDF2-SHA256. It returns a single buffer laid out as salt, nonce, 16-byte tag and ciphertext,
 * and DecryptBytesAESGCM slices that same layout apart again. The string methods wrap the buffer
 * in UTF-8 and Base64. EncryptConfiguration splits the buffer into separate Base64 fields of a
 * ConfigurationEncrypted, and DecryptConfiguration joins those fields back together in the same
 * order before decrypting.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace EvvaZa.Core
{
    public static class EncryptionHelper
    {
        /// <summary>
        /// Fixed prefix in front of the ciphertext: 16 salt bytes + 12 nonce bytes + 16 tag bytes =
        /// 44, and the 28 is the salt plus the nonce.
        /// </summary>
        private const int EncryptionHeaderLength = 28 + 16;

        private static byte[] DeriveKey(string password, byte[] salt, int keySize = 32)
        {
            // SHA-256 with the iteration count that EncryptConfiguration writes into its metadata.
            return Rfc2898DeriveBytes.Pbkdf2(
                password: Encoding.UTF8.GetBytes(password),
                salt: salt,
                iterations: ConfigurationEncrypted.CurrentKeyDerivationIterations,
                hashAlgorithm: HashAlgorithmName.SHA256,
                outputLength: keySize
            );
        }
        
        /// <summary>
        /// Returns Base64 of the whole salt, nonce, tag and ciphertext buffer; each call uses a new
        /// random salt and nonce, so the same text and password give a different string every time.
        /// </summary>
        public static string EncryptStringAESGCM(string password, string plainText)
        {
            byte[] encryptedBytes = EncryptBytesAESGCM(password, Encoding.UTF8.GetBytes(plainText));

            return Convert.ToBase64String(encryptedBytes);
        }

        /// <summary>
        /// Inverse of EncryptStringAESGCM: bad Base64 fails in Convert, and a wrong password or
        /// altered data fails in AesGcm.Decrypt with a CryptographicException.
        /// </summary>
        public static string DecryptStringAESGCM(string password, string input)
        {
            byte[] decryptedBytes = DecryptBytesAESGCM(password, Convert.FromBase64String(input));

            return Encoding.UTF8.GetString(decryptedBytes);
        }

        /// <summary>
        /// Stores the current format, version and algorithm settings next to the four parts; the
        /// ranges 0..16, 16..28, 28..44 and 44.. follow the buffer layout written by
        /// EncryptBytesAESGCM.
        /// </summary>
        public static ConfigurationEncrypted EncryptConfiguration(string password, string plainText)
        {
            if (string.IsNullOrWhiteSpace(password))
            {
                throw new ArgumentException("Encryption password is required.", nameof(password));
            }

            if (plainText == null)
            {
                throw new ArgumentNullException(nameof(plainText));
            }

            var encryptedBytes = EncryptBytesAESGCM(password, Encoding.UTF8.GetBytes(plainText));
            return new ConfigurationEncrypted
            {
                FileFormat = ConfigurationEncrypted.CurrentFileFormat,
                Version = CoreHelper.Version,
                KeyDerivationAlgorithm = ConfigurationEncrypted.CurrentKeyDerivationAlgorithm,
                KeyDerivationIterations = ConfigurationEncrypted.CurrentKeyDerivationIterations,
                EncryptionAlgorithm = ConfigurationEncrypted.CurrentEncryptionAlgorithm,
                Salt = Convert.ToBase64String(encryptedBytes[..16]),
                InitializationVector = Convert.ToBase64String(encryptedBytes[16..28]),
                AuthenticationTag = Convert.ToBase64String(encryptedBytes[28..44]),
                Ciphertext = Convert.ToBase64String(encryptedBytes[44..])
            };
        }

        /// <summary>
        /// Reverses EncryptConfiguration by decoding the four Base64 fields, checking their sizes
        /// and concatenating them so that DecryptBytesAESGCM can slice them again; the stored
        /// iteration count and algorithm fields are not read here, because DeriveKey always uses
        /// the current settings.
        /// </summary>
        public static string DecryptConfiguration(string password, ConfigurationEncrypted encryptedConfiguration)
        {
            if (string.IsNullOrWhiteSpace(password))
            {
                throw new ArgumentException("Encryption password is required.", nameof(password));
            }

            ArgumentNullException.ThrowIfNull(encryptedConfiguration);

            var salt = Convert.FromBase64String(encryptedConfiguration.Salt);
            var initializationVector = Convert.FromBase64String(encryptedConfiguration.InitializationVector);
            var authenticationTag = Convert.FromBase64String(encryptedConfiguration.AuthenticationTag);
            var ciphertext = Convert.FromBase64String(encryptedConfiguration.Ciphertext);
            // The sizes must match what EncryptBytesAESGCM writes; for example, a 12-byte salt is
            // rejected here with InvalidDataException before any key is derived.
            if (salt.Length != 16 || initializationVector.Length != 12 || authenticationTag.Length != 16 || ciphertext.Length == 0)
            {
                throw new InvalidDataException("Encrypted configuration contains invalid cryptographic data.");
            }

            // The write order must match the slices in DecryptBytesAESGCM; swapping any two writes
            // would feed the wrong bytes to key derivation or to the cipher.
            using var encryptedData = new MemoryStream();
            encryptedData.Write(salt, 0, salt.Length);
            encryptedData.Write(initializationVector, 0, initializationVector.Length);
            encryptedData.Write(authenticationTag, 0, authenticationTag.Length);
            encryptedData.Write(ciphertext, 0, ciphertext.Length);

            var decryptedBytes = DecryptBytesAESGCM(password, encryptedData.ToArray());
            return Encoding.UTF8.GetString(decryptedBytes);
        }
        
        /// <summary>
        /// GCM keeps the ciphertext the same length as the input, so a 10-byte plainBytes yields 16
        /// + 12 + 16 + 10 = 54 bytes.
        /// </summary>
        public static byte[] EncryptBytesAESGCM(string password, byte[] plainBytes)
        {
            byte[] salt = RandomNumberGenerator.GetBytes(16); // KDF salt
            byte[] iv = RandomNumberGenerator.GetBytes(12);   // AES-GCM nonce

            var key = DeriveKey(password, salt);

            // The largest tag size AesGcm supports is 16 bytes, which matches the 16-byte tag
            // buffer below and the tag slice used in decryption.
            using var aesGcm = new AesGcm(key, AesGcm.TagByteSizes.MaxSize);

            byte[] ciphertext = new byte[plainBytes.Length];
            byte[] tag = new byte[16];

            aesGcm.Encrypt(iv, plainBytes, ciphertext, tag);
            
            using var result = new MemoryStream();
            result.Write(salt, 0, salt.Length);
            result.Write(iv, 0, iv.Length);
            result.Write(tag, 0, tag.Length);
            result.Write(ciphertext, 0, ciphertext.Length);
            return result.ToArray();
        }
        
        /// <summary>
        /// Expects the layout written by EncryptBytesAESGCM; the salt in the first 16 bytes
        /// recreates the original key only when the same password is given.
        /// </summary>
        public static byte[] DecryptBytesAESGCM(string password, byte[] encryptedData)
        {
            ArgumentNullException.ThrowIfNull(encryptedData);
            // Inputs under 44 bytes are rejected, and exactly 44 bytes means an empty ciphertext,
            // which decrypts to an empty array if the tag verifies.
            if (encryptedData.Length < EncryptionHeaderLength)
            {
                throw new ArgumentOutOfRangeException(nameof(encryptedData), "Encrypted data is too short.");
            }

            var salt = encryptedData[..16];
            var iv = encryptedData[16..28];
            var tag = encryptedData[28..44];
            var ciphertext = encryptedData[44..];

            var key = DeriveKey(password, salt);

            using var aesGcm = new AesGcm(key, AesGcm.TagByteSizes.MaxSize);

            byte[] output = new byte[ciphertext.Length];
            // The tag is checked as part of decryption; a wrong password or any changed byte
            // throws a CryptographicException instead of returning plaintext.
            aesGcm.Decrypt(iv, ciphertext, tag, output);

            return output; // returns plaintext
        }
    }
}
