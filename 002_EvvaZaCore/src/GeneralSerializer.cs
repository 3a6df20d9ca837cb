/*
 * Converts objects to and from JSON, and to XML, and reads or writes them as UTF-8 files through
 * one lazily created shared instance. Every JSON call builds fresh settings that record type
 * names, keep shared references and check each named type against an allow-list. Deserialize
 * raises a flag while it runs, passes the text through a compatibility hook and rejects a null
 * result. Errors reported by Newtonsoft are logged and marked handled instead of stopping the
 * read.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Xml.Serialization;

namespace EvvaZa.Core;

public class GeneralSerializer
{
    protected static GeneralSerializer? instance = null;

    public static GeneralSerializer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GeneralSerializer();
            }

            return instance;
        }
    }

    /// <summary>
    /// Set only inside Deserialize and cleared in its finally block, so it is reset even when
    /// reading throws.
    /// </summary>
    public bool DeserializationIsRunning { get; protected set; } = false;

    protected GeneralSerializer()
    {

    }

    public static JsonSerializerSettings GetJsonDefaultSettings()
    {
        // Objects get a $type entry so derived types round-trip, and $id/$ref entries let shared
        // objects and cycles come back as the same instance.
        return new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            TypeNameHandling = TypeNameHandling.Objects,
            SerializationBinder = new SaveDataBinder(),
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            Error = HandleDeserializationError,
            ObjectCreationHandling = ObjectCreationHandling.Auto,
            Converters =
            {
                new Newtonsoft.Json.Converters.StringEnumConverter(),
            }
        };
    }

    private sealed class SaveDataBinder : DefaultSerializationBinder
    {
        public override Type BindToType(string? assemblyName, string typeName)
        {
            var type = base.BindToType(assemblyName, typeName);
            if (!IsAllowed(type)) throw new JsonSerializationException($"Type '{typeName}' is not allowed.");
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays are judged by their element type and generics by every argument, e.g.
            // List<string> passes, while a List of a System.IO class fails on its argument.
            if (type.IsArray) return IsAllowed(type.GetElementType()!);
            if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed)) return false;
            var ns = type.Namespace ?? string.Empty;
            if (ns == "EvvaZa" || ns.StartsWith("EvvaZa.")) return true;
            // Saved PTZ presets (PtzPresetInfo) carry their position in these ONVIF types.
            if (ns == "Onvif.Core.Client.Common") return true;
            if (ns == "System.Collections.Generic" || ns == "System.Collections.ObjectModel") return true;
            // Core-library fallback: value types such as int or Guid, and string, pass, while
            // other core-library classes are rejected.
            return type.Assembly == typeof(object).Assembly && (type.IsValueType || type == typeof(string));
        }
    }

    protected static void HandleDeserializationError(object? sender, Newtonsoft.Json.Serialization.ErrorEventArgs? errorArgs)
    {
        if (errorArgs != null)
        {
            Logging.Error(errorArgs.ErrorContext.Error);
            // Marking the error handled lets reading continue past the failing member instead of
            // aborting.
            errorArgs.ErrorContext.Handled = true;
        }
        else
        {
            Logging.Error("HandleDeserializationError");
        }
    }

    public T Deserialize<T>(string data) where T : class
    {
        try
        {
            this.DeserializationIsRunning = true;

            data = ModifyDataForCompatiblity(data);

            var result = JsonConvert.DeserializeObject<T>(data, GetJsonDefaultSettings());

            // A null result, e.g. from the JSON text null, becomes an exception, so callers never
            // get null back.
            if (result == null) throw new InvalidOperationException();

            return result;
        }
        finally
        {
            this.DeserializationIsRunning = false;
        }
    }

    // Used to e.g. fix previously data structure changes
    private static string ModifyDataForCompatiblity(string data)
    {
        return data;
    }

    public string Serialize(object obj)
    {
        return JsonConvert.SerializeObject(obj, GetJsonDefaultSettings());
    }

    public string SerializeToXML(object o)
    {
        using var writer = new StringWriter();
        // Built from the runtime type, so no type names or reference ids are written, unlike the
        // JSON path.
        var serializer = new XmlSerializer(o.GetType());
        serializer.Serialize(writer, o);
        return writer.ToString();
    }

    public T? LoadFromFile<T>(string filePath) where T : class
    {
        var text = File.ReadAllText(filePath, System.Text.Encoding.UTF8);

        return Deserialize<T>(text);
    }

    public void SaveToFile(object obj, string filePath)
    {
        var text = Serialize(obj);
        File.WriteAllText(filePath, text, System.Text.Encoding.UTF8);
    }

    public bool IsJson(string input)
    {
        input = input.Trim();
        // Only the trimmed first and last characters are checked: "{}" counts as JSON, but "[1"
        // does not, and the content is never parsed.
        return input.StartsWith("{") && input.EndsWith("}")
            || input.StartsWith("[") && input.EndsWith("]");
    }
}
