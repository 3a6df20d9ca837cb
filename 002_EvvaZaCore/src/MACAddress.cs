/*
 * Wraps a MAC address string, stored as given and converted implicitly to and from string.
 */
using ValueOf;
namespace EvvaZa.Core;

public class MACAddress : ValueOf<string, MACAddress>
{
	public MACAddress() { }

	[Newtonsoft.Json.JsonConstructor]
	public MACAddress(string value) { Value = value; }

	public static implicit operator MACAddress(string value) { return new MACAddress(value); }
	public static implicit operator string(MACAddress value) { return value.Value; }
}
