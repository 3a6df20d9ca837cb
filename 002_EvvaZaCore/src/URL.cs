/*
 * Wraps a URL string, stored as given and converted implicitly to and from string.
 */
using ValueOf;
namespace EvvaZa.Core;

public class URL : ValueOf<string, URL>
{
	public URL() { }

	[Newtonsoft.Json.JsonConstructor]
	public URL(string value) { Value = value; }

	public static implicit operator URL(string value) { return new URL(value); }
	public static implicit operator string(URL value) { return value.Value; }
}
