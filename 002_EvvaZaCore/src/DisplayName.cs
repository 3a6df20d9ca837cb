using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// Text shown to the user for an item; not used as a key.
/// </summary>
public class DisplayName : ValueOf<string, DisplayName>
{
	public DisplayName() { }

	[Newtonsoft.Json.JsonConstructor]
	public DisplayName(string value) { Value = value; }

	public static implicit operator DisplayName(string value) { return new DisplayName(value); }
	public static implicit operator string(DisplayName value) { return value.Value; }
}
