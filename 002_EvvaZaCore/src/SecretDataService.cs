/*
 * Keeps a set of secret strings and masks them in messages by replacing each one with SECRET. The
 * constructor takes in secrets already queued by SecretString; the dictionary serves only as a
 * concurrent set, and its byte values are unused.
 */
using System.Collections.Concurrent;

namespace EvvaZa.Core;

public class SecretDataService : ISecretDataService
{
    private readonly ConcurrentDictionary<string, byte>
        _knownSecrets = new(StringComparer.Ordinal);

    public SecretDataService()
    {
        foreach (var pendingSecret in SecretString.DrainPendingSecrets())
        {
            RegisterSecret(pendingSecret);
        }
    }

    public void RegisterSecret(SecretString secret)
    {
        RegisterSecret((string)secret);
    }

    public void RegisterSecret(string secret)
    {
        // Blank or whitespace-only values are skipped, and TryAdd ignores duplicates.
        if (string.IsNullOrWhiteSpace(secret))
        {
            return;
        }

        _knownSecrets.TryAdd(secret, 0);
    }

    public string ReplaceSecrets(string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return message ?? string.Empty;
        }

        var sanitized = message;

        // Longest first, so a secret that contains a shorter one is masked whole: with "ab" and
        // "abc", "abc" becomes SECRET, not SECRETc.
        foreach (var secret in _knownSecrets.Keys
                     .OrderByDescending(secret => secret.Length)
                     .ToArray())
        {
            if (string.IsNullOrEmpty(secret))
            {
                continue;
            }

            sanitized = sanitized.Replace(secret, "SECRET", StringComparison.Ordinal);
        }

        return sanitized;
    }
}
