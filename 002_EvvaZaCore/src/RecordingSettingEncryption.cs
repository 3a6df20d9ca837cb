/*
 * Holds the file-encryption part of a recording configuration and performs the encryption and
 * decryption that it describes. The setters on the three stored values raise PropertyChanged and
 * SettingsHaveBeenChanged only when the new value differs, so bindings and listeners get one
 * notification per real change. EncryptFile reads this instance's switch, password and method.
 * DecryptFile and the filename helpers are static, so callers can act on a file from its name and
 * a password alone. Both file operations hand the archive work to the IPlatformHelper taken from
 * GlobalShelf, and they report failure as false instead of throwing.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace EvvaZa.Core
{
    public class RecordingSettingEncryption : IRecordingSetting, INotifyPropertyChanged
    {
        /// <summary>
        /// Display name comes from resources and is not written to JSON.
        /// </summary>
        [JsonIgnore]
        public string Name => Properties.Resources.File_encryption;

        /// <summary>
        /// Raised together with PropertyChanged by each setter, and only after the backing field
        /// has changed.
        /// </summary>
        public event EventHandler? SettingsHaveBeenChanged;
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Off by default, so a new instance makes EncryptFile return false without touching any
        /// file.
        /// </summary>
        private bool isEncryptionEnabled = false;
        public bool IsEncryptionEnabled
        {
            get => isEncryptionEnabled;
            set
            {
                if (isEncryptionEnabled != value)
                {
                    isEncryptionEnabled = value;
                    OnPropertyChanged();
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Starts as an empty SecretString rather than null, and the setter substitutes an empty
        /// SecretString for null.
        /// </summary>
        private SecretString password = new SecretString(string.Empty);
        public SecretString Password
        {
            get => password;
            set
            {
                // The two passwords are compared by their string forms with ordinal comparison, so
                // assigning an equal password again raises no events.
                if (!string.Equals((string)password, (string)value, StringComparison.Ordinal))
                {
                    password = value ?? new SecretString(string.Empty);
                    OnPropertyChanged();
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// SevenZip is the only method that EncryptFile, DecryptFile and GetEncryptedFileName act
        /// on; any other value is rejected by each of them.
        /// </summary>
        private EncryptionMethod encryptionMethod = EncryptionMethod.SevenZip;
        public EncryptionMethod EncryptionMethod
        {
            get => encryptionMethod;
            set
            {
                if (encryptionMethod != value)
                {
                    encryptionMethod = value;
                    OnPropertyChanged();
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Integer view for index-based UI lists; it is ignored in JSON because EncryptionMethod
        /// itself is serialized.
        /// </summary>
        [JsonIgnore]
        public int EncryptionMethodIndex
        {
            get => (int)encryptionMethod;
            set
            {
                // Accepts 0 up to one less than the number of defined enum values; for example,
                // with two defined values, 2 throws. The assignment goes through EncryptionMethod,
                // so events fire only on a real change.
                if (value < 0 || value >= Enum.GetValues(typeof(EncryptionMethod)).Length)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Invalid encryption method index");
                }
                EncryptionMethod = (EncryptionMethod)value;
            }
        }

        [JsonIgnore]
        public bool ShouldCurrentlyRecord => true;

        /// <summary>
        /// Only one encryption setting may exist per configuration.
        /// </summary>
        [JsonIgnore]
        public bool CanBeMoreThanOneTimeInAConfiguration => false;

        public RecordingSettingEncryption()
        {
        }

        /// <summary>
        /// Encrypts a file using the configured encryption method and password
        /// </summary>
        public bool EncryptFile(string inputFilePath, string outputFilePath)
        {
            // Logs the switch and the method but not the password.
            Logging.Debug(
                $"[EncryptFile] IsEncryptionEnabled={IsEncryptionEnabled}, " +
                $"Method={EncryptionMethod}",
                nameof(EncryptFile));
            // Disabled encryption and an empty password both return false, the same result as a
            // failure, so the return value alone cannot tell them apart.
            if (!IsEncryptionEnabled || string.IsNullOrEmpty(Password))
            {
                return false;
            }

            if (!File.Exists(inputFilePath))
            {
                Logging.Error($"Input file does not exist: {inputFilePath}", nameof(EncryptFile));
                return false;
            }

            try
            {
                switch (EncryptionMethod)
                {
                    case EncryptionMethod.SevenZip:
                        // The helper is looked up on every call, and a missing one is logged and
                        // reported as false.
                        var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();
                        if (platformHelper == null)
                        {
                            Logging.Error("Platform helper not available for 7zip encryption", nameof(EncryptFile));
                            return false;
                        }
                        // The helper's own success flag is returned unchanged; the archive is
                        // created without compression and protected by Password.
                        return platformHelper.Create7ZipFileWithoutCompressionWithPassword(
                            inputFilePath, outputFilePath, Password);

                    // Any method other than SevenZip is logged and gives false.
                    default:
                        Logging.Error($"Unknown encryption method: {EncryptionMethod}", nameof(EncryptFile));
                        return false;
                }
            }
            catch (Exception e)
            {
                // The exception is logged twice, once at debug level and once inside the error
                // message.
                Logging.Debug(e, nameof(EncryptFile));
                Logging.Error($"Error encrypting file {inputFilePath}: {e}", nameof(EncryptFile));
                return false;
            }
        }

        /// <summary>
        /// Decrypts a file using the specified method and password
        /// </summary>
        public static bool DecryptFile(string inputFilePath, string outputFilePath, SecretString password, EncryptionMethod method)
        {
            Logging.Debug(
                $"[DecryptFile] Method={method}",
                nameof(DecryptFile));
            // An empty password returns false before the input file is even checked.
            if (string.IsNullOrEmpty(password))
            {
                return false;
            }

            if (!File.Exists(inputFilePath))
            {
                Logging.Error($"Input file does not exist: {inputFilePath}", nameof(DecryptFile));
                return false;
            }

            try
            {
                switch (method)
                {
                    case EncryptionMethod.SevenZip:
                        var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();
                        if (platformHelper == null)
                        {
                            Logging.Error("Platform helper not available for 7zip decryption", nameof(DecryptFile));
                            return false;
                        }

                        // For 7zip decryption, we need to extract to a temporary directory first
                        var tempDir = outputFilePath + "7z";

                        // Extract the encrypted archive
                        if (!platformHelper.Extract7ZipFileWithPassword(inputFilePath, tempDir, password))
                        {
                            Logging.Error($"Failed to extract 7zip file: {inputFilePath}", nameof(DecryptFile));
                            return false;
                        }

                        // Find the extracted file (should be the only file in the temp directory)
                        var extractedFiles = Directory.GetFiles(tempDir);
                        // Extraction goes into a directory named outputFilePath plus "7z", for
                        // example "out.mp4" becomes "out.mp47z". When that directory holds files,
                        // only extractedFiles[0] is moved to outputFilePath, overwriting any
                        // existing file, and then the directory is removed.
                        if (extractedFiles.Length > 0)
                        {
                            // Move the extracted file to the final output location
                            File.Move(extractedFiles[0], outputFilePath, true);

                            // Clean up temp directory
                            Directory.Delete(tempDir, true);
                            // True is reached only after both the move and the delete succeed; an
                            // exception from either goes to the catch and yields false.
                            return true;
                        }
                        else
                        {
                            // An archive that extracts to no files counts as a failure.
                            Logging.Error($"No files found in extracted folder: {tempDir}", nameof(DecryptFile));
                            return false;
                        }

                    default:
                        Logging.Error($"Unknown encryption method: {method}", nameof(DecryptFile));
                        return false;
                }
            }
            catch (Exception e)
            {
                Logging.Debug(e, nameof(DecryptFile));
                Logging.Error($"Error decrypting file {inputFilePath}: {e}", nameof(DecryptFile));
                return false;
            }
        }

        /// <summary>
        /// Generates an encrypted filename based on the original filename
        /// </summary>
        public static string GetEncryptedFileName(string originalFileName, EncryptionMethod method)
        {
            // Appends a fixed suffix, so "clip.mp4" becomes "clip.mp4.encrypted7z.7z". Unlike the
            // file operations, an unknown method throws ArgumentException here.
            switch (method)
            {
                case EncryptionMethod.SevenZip:
                    return originalFileName + ".encrypted7z.7z";

                default:
                    throw new ArgumentException($"Unknown encryption method: {method}", nameof(method));
            }
        }

        /// <summary>
        /// Instance version that uses the configured encryption method
        /// </summary>
        public string GetEncryptedFileName(string originalFileName)
        {
            // Uses the method currently configured on this instance.
            return GetEncryptedFileName(originalFileName, EncryptionMethod);
        }

        /// <summary>
        /// Determines if a filename appears to be an encrypted file based on its suffix
        /// </summary>
        public static bool IsEncryptedFile(string fileName)
        {
            // The check is case-insensitive and matches exactly the suffix that
            // GetEncryptedFileName produces for SevenZip.
            return fileName.EndsWith(".encrypted7z.7z", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the encryption method from an encrypted filename
        /// </summary>
        public static EncryptionMethod? GetEncryptionMethodFromFileName(string fileName)
        {
            if (fileName.EndsWith(".encrypted7z.7z", StringComparison.OrdinalIgnoreCase))
            {
                return EncryptionMethod.SevenZip;
            }

            // Null means the name carries no known encryption suffix.
            return null;
        }

        /// <summary>
        /// Gets the original filename by removing the encryption suffix from an encrypted filename
        /// </summary>
        public static string GetFileNameWithoutEncryptionSuffix(string fileName)
        {
            if (fileName.EndsWith(".encrypted7z.7z", StringComparison.OrdinalIgnoreCase))
            {
                // Cuts off the 15-character suffix, so "clip.mp4.encrypted7z.7z" becomes
                // "clip.mp4". Because the match ignores case, "A.ENCRYPTED7Z.7Z" becomes "A".
                return fileName.Substring(0, fileName.Length - ".encrypted7z.7z".Length);
            }
            // A name without the suffix is returned as given.
            return fileName;
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter reports itself
        /// without passing a string.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
