using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// A wall-clock time within one day, held as the span since midnight.
/// </summary>
public class TimeOfDay : ValueOf<TimeSpan, TimeOfDay>
{
	public TimeOfDay() { }

	[Newtonsoft.Json.JsonConstructor]
	public TimeOfDay(TimeSpan value) { Value = value; }

	public static implicit operator TimeOfDay(TimeSpan value) { return new TimeOfDay(value); }
	public static implicit operator TimeSpan(TimeOfDay value) { return value.Value; }
}
