/*
 * Wraps a secret string and reports each non-blank value to the ISecretDataService found on
 * GlobalShelf. Until that service is available, values wait in a static pending set that
 * DrainPendingSecrets empties. The paired converter writes the secret as a plain JSON string and
 * reads it back from a string or from an object with a Value property.
 */
using System.Collections.Concurrent;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValueOf;

namespace EvvaZa.Core;

[JsonConverter(typeof(SecretStringJsonConverter))]
public class SecretString : ValueOf<string, SecretString>
{
    /// <summary>
    /// Works as a concurrent set whose byte values are ignored; ordinal keys keep values that
    /// differ only in case as separate entries.
    /// </summary>
    private static readonly ConcurrentDictionary<string, byte> PendingSecrets = new(StringComparer.Ordinal);

    public SecretString() { }

    [JsonConstructor]
    public SecretString(string value)
    {
        // Null becomes empty so Value is never null, and blank values are then skipped by
        // registration.
        Value = value ?? string.Empty;
        RegisterSecretValue(Value);
    }

    /// <summary>
    /// Registers again after serializers that honour deserialization callbacks fill Value without
    /// calling the string constructor.
    /// </summary>
    [System.Runtime.Serialization.OnDeserialized]
    internal void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
    {
        RegisterSecretValue(Value);
    }

    public static implicit operator SecretString(string value) => value == null
        ? null
        : new SecretString(value);

    public static implicit operator string(SecretString value) => value?.Value ?? string.Empty;

    internal static IReadOnlyCollection<string> DrainPendingSecrets()
    {
        // Takes a snapshot first, so a secret added after the snapshot stays pending for the next
        // drain.
        string[] secrets = PendingSecrets.Keys.ToArray();
        foreach (string secret in secrets)
            PendingSecrets.TryRemove(secret, out _);
        return secrets;
    }

    internal static void RegisterSecretValue(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return;

        if (GlobalShelf.TryGetFromShelf(out ISecretDataService dataService) && dataService != null)
        {
            dataService.RegisterSecret(value);
            return;
        }

        // TryAdd ignores duplicates, so a secret seen twice is queued only once.
        PendingSecrets.TryAdd(value, 0);
    }
}

public class SecretStringJsonConverter : JsonConverter<SecretString>
{
    public override void WriteJson(JsonWriter writer, SecretString value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        writer.WriteValue(value.Value);
    }

    public override SecretString ReadJson(JsonReader reader, Type objectType, SecretString existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
            return null;

        if (reader.TokenType == JsonToken.String)
            return (SecretString)reader.Value?.ToString();

        if (reader.TokenType == JsonToken.StartObject)
        {
            JObject obj = JObject.Load(reader);
            // Matches "value" in any casing; a non-string token becomes its JSON text.
            JToken valueToken = obj.GetValue("Value", StringComparison.OrdinalIgnoreCase);
            return valueToken == null || valueToken.Type == JTokenType.Null
                ? null
                : (SecretString)valueToken.ToString();
        }

        return (SecretString)reader.Value?.ToString();
    }
}
