using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// Length of one recording file in seconds.
/// </summary>
public class FileLengthInSeconds : ValueOf<double, FileLengthInSeconds>
{
	public FileLengthInSeconds() { }

	[Newtonsoft.Json.JsonConstructor]
	public FileLengthInSeconds(double value) { Value = value; }

	public static implicit operator FileLengthInSeconds(double value) { return new FileLengthInSeconds(value); }
	public static implicit operator double(FileLengthInSeconds value) { return value.Value; }

	public static implicit operator TimeSpan(FileLengthInSeconds value) { return TimeSpan.FromSeconds(value.Value); }
	public static implicit operator FileLengthInSeconds(Seconds value) { return new FileLengthInSeconds(value.Value); }
}
