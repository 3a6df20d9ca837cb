/*
 * Reads, validates, classifies and writes configuration text that is either plain JSON or a JSON
 * envelope whose ciphertext carries the plain JSON. Parsing goes through TryParseRoot to a
 * JObject; the presence of any envelope property name then chooses between the envelope checks and
 * the plain checks, which require three array collections and no member-level deserialization
 * errors. The Try and Detect paths log and swallow failures and report Invalid or false, while the
 * Deserialize and Load paths throw ConfigurationFileFormatException with the underlying error
 * attached. Writes go through WriteTextAtomically, which serializes writers to one path with a
 * lock file and moves a flushed temporary file over the destination.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace EvvaZa.Core;

public static class ConfigurationFileSerializer
{
    /// <summary>
    /// How long AcquireFileLock keeps retrying at 50 ms intervals; 30 seconds allows roughly 600
    /// attempts before it throws.
    /// </summary>
    private static readonly TimeSpan FileLockTimeout = TimeSpan.FromSeconds(30);

    /// <summary>
    /// A root with any of these names, matched case-insensitively, is treated as an envelope;
    /// Version is not listed, so a Version property alone does not mark a file as encrypted.
    /// </summary>
    private static readonly string[] EncryptedEnvelopePropertyNames =
    {
        nameof(ConfigurationEncrypted.FileFormat),
        nameof(ConfigurationEncrypted.KeyDerivationAlgorithm),
        nameof(ConfigurationEncrypted.KeyDerivationIterations),
        nameof(ConfigurationEncrypted.EncryptionAlgorithm),
        nameof(ConfigurationEncrypted.Salt),
        nameof(ConfigurationEncrypted.InitializationVector),
        nameof(ConfigurationEncrypted.AuthenticationTag),
        nameof(ConfigurationEncrypted.Ciphertext)
    };

    /// <summary>
    /// Decoded byte lengths the envelope must match exactly; as padded Base64 they are 24, 16 and
    /// 24 characters for salt, initialization vector and tag.
    /// </summary>
    private const int SaltLength = 16;
    private const int InitializationVectorLength = 12;
    private const int AuthenticationTagLength = 16;

    public static ConfigurationFileKind Detect(string content)
    {
        // Only the classification is kept; the plain configuration built along the way is
        // discarded, and DetectAndDeserializePlain returns it.
        return DetectAndDeserializePlain(content, out _);
    }

    /// <summary>
    /// Returns Plain with a filled configuration, Encrypted with the configuration left null, or
    /// Invalid; blank content, non-object JSON, failed validation or any exception yield Invalid
    /// instead of throwing.
    /// </summary>
    public static ConfigurationFileKind DetectAndDeserializePlain(string content, out Configuration configuration)
    {
        configuration = null;
        if (string.IsNullOrWhiteSpace(content))
        {
            return ConfigurationFileKind.Invalid;
        }

        try
        {
            if (!TryParseRoot(content, out JObject root))
            {
                return ConfigurationFileKind.Invalid;
            }

            // A root containing encrypted-envelope fields is never treated as plain
            // JSON, so envelopes cannot accidentally be parsed as normal configuration.
            if (HasEncryptedEnvelopeMarker(root))
            {
                return TryDeserializeEncryptedEnvelope(root, out _)
                    ? ConfigurationFileKind.Encrypted
                    : ConfigurationFileKind.Invalid;
            }

            return TryDeserializeConfiguration(root, out configuration)
                ? ConfigurationFileKind.Plain
                : ConfigurationFileKind.Invalid;
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return ConfigurationFileKind.Invalid;
        }
    }

    /// <summary>
    /// Same envelope checks as the Encrypted branch of DetectAndDeserializePlain reduced to a
    /// boolean, so plain and invalid content both return false.
    /// </summary>
    public static bool IsEncryptedConfigurationEnvelope(string content)
    {
        if (string.IsNullOrWhiteSpace(content))
        {
            return false;
        }

        try
        {
            return TryParseRoot(content, out JObject root)
                && HasEncryptedEnvelopeMarker(root)
                && TryDeserializeEncryptedEnvelope(root, out _);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return false;
        }
    }

    public static Configuration Deserialize(string content, SecretString password = null)
    {
        // Content is classified first, so malformed text gets one format exception; the chosen
        // branch then parses the JSON again, and the password is ignored for plain content.
        return Detect(content) switch
        {
            ConfigurationFileKind.Plain => DeserializePlain(content),
            ConfigurationFileKind.Encrypted => DeserializeEncrypted(content, password),
            _ => throw new ConfigurationFileFormatException("Configuration file is invalid or incomplete.")
        };
    }

    public static Configuration DeserializePlain(string content)
    {
        JObject root = ParseRootOrThrow(content);
        if (HasEncryptedEnvelopeMarker(root))
        {
            throw new ConfigurationFileFormatException("Configuration file is encrypted and requires a password.");
        }

        if (!TryDeserializeConfiguration(root, out Configuration configuration, out Exception error))
        {
            throw CreateFormatException("Plain configuration file is invalid.", error);
        }

        return configuration;
    }

    public static Configuration DeserializeEncrypted(string content, SecretString password)
    {
        // The implicit conversion unwraps the secret; a null SecretString converts to an empty string.
        if (string.IsNullOrWhiteSpace(password))
        {
            throw new ArgumentException("Encryption password is required.", nameof(password));
        }

        JObject root = ParseRootOrThrow(content);
        if (!TryDeserializeEncryptedEnvelope(root, out ConfigurationEncrypted encryptedConfiguration, out Exception error))
        {
            throw CreateFormatException("Encrypted configuration file is invalid.", error);
        }

        // The decrypted text goes through DeserializePlain, so it must itself be a plain
        // configuration with the three required arrays; decrypted text that carries envelope
        // fields throws as if it needed a password.
        string plainJson = EncryptionHelper.DecryptConfiguration(password, encryptedConfiguration);
        return DeserializePlain(plainJson);
    }

    /// <summary>
    /// Throws format exceptions for anything that is not a plain configuration, including encrypted
    /// envelopes.
    /// </summary>
    public static Configuration LoadPlainFromFile(string filePath)
    {
        return DeserializePlain(File.ReadAllText(filePath, Encoding.UTF8));
    }

    public static Configuration LoadEncryptedFromFile(string filePath, SecretString password)
    {
        return DeserializeEncrypted(File.ReadAllText(filePath, Encoding.UTF8), password);
    }

    public static string Serialize(Configuration configuration, SecretString password = null)
    {
        if (configuration == null)
        {
            throw new ArgumentNullException(nameof(configuration));
        }

        // A null, empty or whitespace-only password returns this plain JSON; any other password
        // wraps it in an envelope built by EncryptionHelper and serializes that envelope instead.
        string json = GeneralSerializer.Instance.Serialize(configuration);
        if (string.IsNullOrWhiteSpace(password))
        {
            return json;
        }

        ConfigurationEncrypted encryptedConfiguration = EncryptionHelper.EncryptConfiguration(password, json);
        return GeneralSerializer.Instance.Serialize(encryptedConfiguration);
    }

    /// <summary>
    /// Serializes and writes the configuration atomically. A non-empty password
    /// produces an encrypted envelope; otherwise plain JSON is written.
    /// </summary>
    public static void WriteConfigurationFile(string filePath, Configuration configuration, SecretString password = null)
    {
        WriteTextAtomically(filePath, Serialize(configuration, password));
    }

    /// <summary>
    /// Writes through a temporary file under a writer lock and then moves it over
    /// the destination, so callers cannot partially overwrite the current file.
    /// </summary>
    public static void WriteTextAtomically(string filePath, string content)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            throw new ArgumentException("Configuration file path is required.", nameof(filePath));
        }

        if (content == null)
        {
            throw new ArgumentNullException(nameof(content));
        }

        // The full path both names the destination and, hashed, names the lock, so relative
        // spellings of the same path share one lock.
        string fullPath = Path.GetFullPath(filePath);
        string destinationDirectory = Path.GetDirectoryName(fullPath);
        if (!string.IsNullOrWhiteSpace(destinationDirectory))
        {
            Directory.CreateDirectory(destinationDirectory);
        }

        using FileStream fileLock = AcquireFileLock(fullPath);
        // The lock taken above is held until the method returns, covering the write, the move and
        // the cleanup; CreateNew below throws rather than reuse an existing temporary file.
        string temporaryPath = CoreHelper.GetNewTempFilePath(".configuration.tmp");
        try
        {
            // Bytes are written without a byte order mark.
            byte[] contentBytes = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false).GetBytes(content);
            using (FileStream temporaryStream = new FileStream(temporaryPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 81920, FileOptions.WriteThrough))
            {
                temporaryStream.Write(contentBytes, 0, contentBytes.Length);
                // WriteThrough and Flush(true) push the bytes to storage before the move, so the
                // destination is replaced only with content already flushed.
                temporaryStream.Flush(flushToDisk: true);
            }

            try
            {
                // If the move fails, e.g. across file systems, fall back to copying
                // into a sibling of the destination first.
                File.Move(temporaryPath, fullPath, overwrite: true);
            }
            catch (IOException exception)
            {
                // Only IOException leads to the fallback; other failures such as
                // UnauthorizedAccessException propagate after the finally block deletes the
                // temporary file.
                Logging.Debug(exception);
                MoveTemporaryFileAcrossFileSystems(temporaryPath, fullPath, destinationDirectory);
            }
        }
        finally
        {
            // After a successful move the temporary path no longer exists, so this only cleans up
            // after a failure.
            TryDeleteTemporaryFile(temporaryPath);
        }
    }

    private static JObject ParseRootOrThrow(string content)
    {
        if (!TryParseRoot(content, out JObject root))
        {
            throw new ConfigurationFileFormatException("Configuration file is not valid JSON.");
        }

        return root;
    }

    private static bool TryParseRoot(string content, out JObject root)
    {
        // root starts as an empty object so the out value is never null; JSON whose top level is
        // an array or scalar returns false.
        root = new JObject();
        try
        {
            if (JToken.Parse(StripUtf8Bom(content)) is not JObject parsedRoot)
            {
                return false;
            }

            root = parsedRoot;
            return true;
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return false;
        }
    }

    private static bool TryDeserializeConfiguration(JObject root, out Configuration configuration)
    {
        return TryDeserializeConfiguration(root, out configuration, out _);
    }

    private static bool TryDeserializeConfiguration(JObject root, out Configuration configuration, out Exception error)
    {
        configuration = null;
        error = null;

        // The three collections must exist with exact-case names and be JSON arrays; a JSON object
        // lacking any of them is rejected without running the deserializer, so unrelated JSON is
        // not taken for a configuration.
        if (!HasConfigurationCollection(root, nameof(Configuration.NodeHierarchy))
            || !HasConfigurationCollection(root, nameof(Configuration.StoredRecordingFiles))
            || !HasConfigurationCollection(root, nameof(Configuration.TargetStorageRecordingFiles)))
        {
            return false;
        }

        List<Exception> deserializationErrors = new List<Exception>();
        JsonSerializerSettings settings = GeneralSerializer.GetJsonDefaultSettings();
        // Each member error is recorded and marked handled so deserialization runs to the end;
        // afterwards any recorded error rejects the whole configuration, with the first one kept
        // as the inner exception.
        settings.Error = (_, errorArgs) =>
        {
            Exception candidateError = errorArgs?.ErrorContext?.Error;
            if (candidateError != null)
            {
                deserializationErrors.Add(candidateError);
            }

            if (errorArgs?.ErrorContext != null)
            {
                // Collected per member so invalid data can be distinguished from serializer defaults.
                errorArgs.ErrorContext.Handled = true;
            }
        };

        try
        {
            configuration = JsonConvert.DeserializeObject<Configuration>(root.ToString(Formatting.None), settings);
            if (configuration == null)
            {
                error = new InvalidDataException("Configuration file did not contain a configuration object.");
                return false;
            }

            if (deserializationErrors.Count > 0)
            {
                error = new InvalidDataException("Configuration file contains invalid data.", deserializationErrors[0]);
                configuration = null;
                return false;
            }

            return true;
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            error = exception;
            return false;
        }
    }

    private static bool TryDeserializeEncryptedEnvelope(JObject root, out ConfigurationEncrypted encryptedConfiguration)
    {
        return TryDeserializeEncryptedEnvelope(root, out encryptedConfiguration, out _);
    }

    private static bool TryDeserializeEncryptedEnvelope(JObject root, out ConfigurationEncrypted encryptedConfiguration, out Exception error)
    {
        encryptedConfiguration = null;
        error = null;
        try
        {
            // ConfigurationEncrypted gives FileFormat and the algorithm labels default values, so
            // a missing JSON field would pass the metadata comparison; the raw JObject is
            // therefore checked for each property and token type as well.
            encryptedConfiguration = root.ToObject<ConfigurationEncrypted>(JsonSerializer.Create(GeneralSerializer.GetJsonDefaultSettings()));
            if (encryptedConfiguration == null)
            {
                error = new InvalidDataException("Encrypted configuration file did not contain an envelope.");
                return false;
            }

            // Required-property and strict-type checks are performed before any crypto.
            if (!HasEncryptedEnvelopeProperty(root, nameof(ConfigurationEncrypted.FileFormat), JTokenType.String)
                || !HasEncryptedEnvelopeProperty(root, nameof(ConfigurationEncrypted.Version), JTokenType.String)
                || !HasEncryptedEnvelopeProperty(root, nameof(ConfigurationEncrypted.KeyDerivationAlgorithm), JTokenType.String)
                || !HasEncryptedEnvelopeProperty(root, nameof(ConfigurationEncrypted.KeyDerivationIterations), JTokenType.Integer)
                || !HasEncryptedEnvelopeProperty(root, nameof(ConfigurationEncrypted.EncryptionAlgorithm), JTokenType.String)
                || !HasEncryptedEnvelopeProperty(root, nameof(ConfigurationEncrypted.Salt), JTokenType.String)
                || !HasEncryptedEnvelopeProperty(root, nameof(ConfigurationEncrypted.InitializationVector), JTokenType.String)
                || !HasEncryptedEnvelopeProperty(root, nameof(ConfigurationEncrypted.AuthenticationTag), JTokenType.String)
                || !HasEncryptedEnvelopeProperty(root, nameof(ConfigurationEncrypted.Ciphertext), JTokenType.String))
            {
                error = new InvalidDataException("Encrypted configuration envelope is incomplete.");
                encryptedConfiguration = null;
                return false;
            }

            // Labels must equal the current constants exactly and case-sensitively, and the
            // iteration count must equal CurrentKeyDerivationIterations; Version only has to be
            // non-blank, so any version string passes.
            if (!string.Equals(encryptedConfiguration.FileFormat, ConfigurationEncrypted.CurrentFileFormat, StringComparison.Ordinal)
                || string.IsNullOrWhiteSpace(encryptedConfiguration.Version)
                || !string.Equals(encryptedConfiguration.KeyDerivationAlgorithm, ConfigurationEncrypted.CurrentKeyDerivationAlgorithm, StringComparison.Ordinal)
                || encryptedConfiguration.KeyDerivationIterations != ConfigurationEncrypted.CurrentKeyDerivationIterations
                || !string.Equals(encryptedConfiguration.EncryptionAlgorithm, ConfigurationEncrypted.CurrentEncryptionAlgorithm, StringComparison.Ordinal))
            {
                error = new InvalidDataException("Encrypted configuration metadata is invalid.");
                return false;
            }

            // Lengths are checked here; plaintext is not exposed during envelope validation.
            if (!TryDecodeWithLength(encryptedConfiguration.Salt, SaltLength)
                || !TryDecodeWithLength(encryptedConfiguration.InitializationVector, InitializationVectorLength)
                || !TryDecodeWithLength(encryptedConfiguration.AuthenticationTag, AuthenticationTagLength)
                || !TryDecodeWithLength(encryptedConfiguration.Ciphertext, minimumLength: 1))
            {
                // Reached when any field fails Base64 decoding or has the wrong length, for
                // example a salt that decodes to 15 or 17 bytes instead of 16, or a ciphertext
                // that decodes to zero bytes.
                error = new InvalidDataException("Encrypted configuration cryptographic data is invalid.");
                encryptedConfiguration = null;
                return false;
            }

            return true;
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            error = exception;
            encryptedConfiguration = null;
            return false;
        }
    }

    /// <summary>
    /// Requires the exact-case property name and an array token; a null, object or scalar value
    /// fails.
    /// </summary>
    private static bool HasConfigurationCollection(JObject root, string propertyName)
    {
        return root.TryGetValue(propertyName, StringComparison.Ordinal, out JToken token)
            && token.Type == JTokenType.Array;
    }

    private static bool HasEncryptedEnvelopeMarker(JObject root)
    {
        // Because this match ignores case, a root with a property named salt counts as an
        // envelope, then fails the exact-case envelope checks and becomes Invalid rather than
        // Plain.
        return root.Properties()
            .Any(property => EncryptedEnvelopePropertyNames.Any(propertyName => string.Equals(property.Name, propertyName, StringComparison.OrdinalIgnoreCase)));
    }

    private static bool HasEncryptedEnvelopeProperty(JObject root, string propertyName, JTokenType expectedType)
    {
        // Case-sensitive and type-strict, so for instance a KeyDerivationIterations given as a
        // string or a float fails.
        return root.TryGetValue(propertyName, StringComparison.Ordinal, out JToken token)
            && token.Type == expectedType;
    }

    private static bool TryDecodeWithLength(string value, int requiredLength = 0, int minimumLength = 0)
    {
        try
        {
            byte[] bytes = Convert.FromBase64String(value);
            // With a nonzero requiredLength the decoded length must equal it and minimumLength is
            // ignored; with requiredLength 0 any length of at least minimumLength passes; null or
            // malformed Base64 returns false through the catch.
            return bytes.Length == requiredLength || (requiredLength == 0 && bytes.Length >= minimumLength);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return false;
        }
    }

    private static ConfigurationFileFormatException CreateFormatException(string message, Exception error)
    {
        // Keeps the inner exception only when one was captured, so callers can pass a null error.
        return error == null ? new ConfigurationFileFormatException(message) : new ConfigurationFileFormatException(message, error);
    }

    private static FileStream AcquireFileLock(string filePath)
    {
        // The lock file name is the 64-character hex SHA-256 of the full destination path, so
        // every writer to one path, in any process, contends for the same file whatever the path's
        // length or characters.
        string lockName = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(filePath)));
        string lockPath = Path.Combine(CoreHelper.TempDirectoryPath, $"ConfigurationFile.{lockName}.lock");
        DateTime timeoutAt = DateTime.UtcNow + FileLockTimeout;

        while (true)
        {
            try
            {
                // FileShare.None makes a second open fail with IOException while this stream is
                // held; the lock file stays on disk after disposal, and only the open handle acts
                // as the lock.
                return new FileStream(lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException exception)
            {
                Logging.Debug(exception);
                // The deadline is checked only after a failed attempt, so at least one open is
                // always tried.
                if (DateTime.UtcNow >= timeoutAt)
                {
                    throw new IOException("Timed out waiting for the configuration file writer lock.", exception);
                }

                Thread.Sleep(50);
            }
        }
    }

    /// <summary>
    /// Deletion failures are logged and swallowed so cleanup in a finally block does not replace
    /// the exception already in flight.
    /// </summary>
    private static void TryDeleteTemporaryFile(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return;
        }

        try
        {
            File.Delete(filePath);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
        }
    }

    private static void MoveTemporaryFileAcrossFileSystems(string sourcePath, string destinationPath, string destinationDirectory)
    {
        if (!File.Exists(sourcePath))
        {
            throw new IOException("The temporary configuration file is no longer available.");
        }

        // The fallback file sits next to the destination, with a leading dot and a GUID for
        // uniqueness, so the final move stays within the destination's file system.
        string fallbackTemporaryPath = Path.Combine(
            destinationDirectory ?? throw new IOException("The configuration destination directory is not available."),
            $".{Path.GetFileName(destinationPath)}.{Guid.NewGuid():N}.configuration.tmp");

        try
        {
            using (FileStream sourceStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (FileStream fallbackTemporaryStream = new FileStream(fallbackTemporaryPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 81920, FileOptions.WriteThrough))
            {
                sourceStream.CopyTo(fallbackTemporaryStream);
                fallbackTemporaryStream.Flush(flushToDisk: true);
            }

            // overwrite replaces an existing destination; if the copy or move fails, the finally
            // block removes the sibling file.
            File.Move(fallbackTemporaryPath, destinationPath, overwrite: true);
        }
        finally
        {
            TryDeleteTemporaryFile(fallbackTemporaryPath);
        }
    }

    private static string StripUtf8Bom(string content)
    {
        // Only one leading U+FEFF is removed, and null or empty content is returned unchanged.
        if (string.IsNullOrEmpty(content) || content[0] != '\uFEFF')
        {
            return content;
        }

        return content[1..];
    }
}
