using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// Path of a file or folder, kept as written.
/// </summary>
public class FilePath : ValueOf<string, FilePath>
{
	public FilePath() { }

	[Newtonsoft.Json.JsonConstructor]
	public FilePath(string value) { Value = value; }

	public static implicit operator FilePath(string value) { return new FilePath(value); }
	public static implicit operator string(FilePath value) { return value?.Value; }

}
