/*
 * Deep-copies a reference object by round-tripping it through the shared JSON serializer into a
 * new instance.
 */
namespace EvvaZa.Core;

public static class DeepCopyExtension
{
    public static T DeepCopy<T>(this T source) where T : class
    {
        var data = GeneralSerializer.Instance.Serialize(source);
        var result = GeneralSerializer.Instance.Deserialize<T>(data);

        if (result == null)
            throw new NullReferenceException();

        return result;
    }
}
