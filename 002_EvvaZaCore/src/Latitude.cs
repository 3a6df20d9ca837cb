using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// Latitude in decimal degrees, from -90 (south pole) to 90 (north pole).
/// </summary>
public class Latitude : ValueOf<double, Latitude>
{
	public Latitude() { }

	[Newtonsoft.Json.JsonConstructor]
	public Latitude(double value) { Value = value; }

	public static implicit operator Latitude(double value) { return new Latitude(value); }
	public static implicit operator double(Latitude value) { return value.Value; }
}
