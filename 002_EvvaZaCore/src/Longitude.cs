using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// Longitude in decimal degrees; positive east of the prime meridian, negative west.
/// </summary>
public class Longitude : ValueOf<double, Longitude>
{
	public Longitude() { }

	[Newtonsoft.Json.JsonConstructor]
	public Longitude(double value) { Value = value; }

	public static implicit operator Longitude(double value) { return new Longitude(value); }
	public static implicit operator double(Longitude value) { return value.Value; }
}
