using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// A duration in milliseconds; converts to and from TimeSpan without losing fractions.
/// </summary>
public class MillisecondsTimeSpan : ValueOf<double, MillisecondsTimeSpan>
{
	public MillisecondsTimeSpan() { }

	[Newtonsoft.Json.JsonConstructor]
	public MillisecondsTimeSpan(double value) { Value = value; }

	public static implicit operator MillisecondsTimeSpan(double value) { return new MillisecondsTimeSpan(value); }
	public static implicit operator double(MillisecondsTimeSpan value) { return value.Value; }

	public static implicit operator TimeSpan(MillisecondsTimeSpan value) { return TimeSpan.FromMilliseconds(value.Value); }
	public static implicit operator MillisecondsTimeSpan(TimeSpan value) { return new MillisecondsTimeSpan(value.TotalMilliseconds); }
}
