/*
 * Holds an IP address as the string it was given, with no format check in this class. The text is
 * parsed only when it is turned into a System.Net.IPAddress, which throws FormatException for
 * malformed input.
 */
using ValueOf;
namespace EvvaZa.Core;

public class IPAddress : ValueOf<string, IPAddress>
{
	public IPAddress() { }

	[Newtonsoft.Json.JsonConstructor]
	public IPAddress(string value) { Value = value; }

	public static IPAddress Parse(string value)
	{
		return IPAddress.From(value);
	}

	public System.Net.IPAddress ToSystemIPAddress()
	{
		return System.Net.IPAddress.Parse(Value);
	}

	public static implicit operator IPAddress(string value) { return new IPAddress(value); }
	public static implicit operator string(IPAddress value) { return value.Value; }

	/// <summary>
	/// Parses the text again on every conversion, because no parsed value is kept.
	/// </summary>
	public static implicit operator System.Net.IPAddress(IPAddress value) { return System.Net.IPAddress.Parse(value); }
	public static implicit operator IPAddress(System.Net.IPAddress value) { return new IPAddress(value.ToString()); }
}
