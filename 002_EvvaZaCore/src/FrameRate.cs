/*
 * Wraps a frame rate as a whole number of frames per second, which converts implicitly to and from
 * int and double.
 */
using ValueOf;
namespace EvvaZa.Core;

public class FrameRate : ValueOf<int, FrameRate>
{
	public FrameRate() : base() { }

	[Newtonsoft.Json.JsonConstructor]
	public FrameRate(int value) : base() { Value = value; }

	public static implicit operator FrameRate(int value) { return new FrameRate(value); }
	public static implicit operator int(FrameRate value) { return value.Value; }

	/// <summary>
	/// The cast truncates the fraction, so 29.97 becomes 29.
	/// </summary>
	public static implicit operator FrameRate(double value) { return new FrameRate((int)value); }
	public static implicit operator double(FrameRate value) { return value.Value; }
}
