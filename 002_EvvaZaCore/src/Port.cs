/*
 * Keeps a port as a string so it can be built from text or from an int, with formatting and
 * parsing done in the invariant culture.
 */
using System.Globalization;
using ValueOf;
namespace EvvaZa.Core;

public class Port : ValueOf<string, Port>
{
	public Port() { }

	[Newtonsoft.Json.JsonConstructor]
	public Port(string value) { Value = value; }
	public Port(int value) { Value = value.ToString(CultureInfo.InvariantCulture); }

	public static implicit operator Port(string value) { return new Port(value); }
	public static implicit operator string(Port value) { return value.Value; }

	public static implicit operator Port(int value) { return new Port(value); }
	/// <summary>
	/// Throws FormatException when the stored text is not an integer.
	/// </summary>
	public static implicit operator int(Port value) { return int.Parse(value, CultureInfo.InvariantCulture); }
}
