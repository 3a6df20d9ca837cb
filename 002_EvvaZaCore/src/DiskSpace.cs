using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// Space on disk in bytes, held as a double like Bytes.
/// </summary>
public class DiskSpace : ValueOf<double, DiskSpace>
{
	public DiskSpace() { }

	[Newtonsoft.Json.JsonConstructor]
	public DiskSpace(double value) { Value = value; }

	public static implicit operator DiskSpace(double value) { return new DiskSpace(value); }
	public static implicit operator double(DiskSpace value) { return value.Value; }

	public static implicit operator DiskSpace(Bytes value) { return new DiskSpace(value.Value); }
	public static implicit operator Bytes(DiskSpace value) { return new Bytes(value.Value); }
}
