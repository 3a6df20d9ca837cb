/*
 * Wraps a pixel value as an int that converts implicitly to and from int.
 */
using ValueOf;
namespace EvvaZa.Core;

public class Pixel : ValueOf<int, Pixel>
{
	public Pixel() { }

	[Newtonsoft.Json.JsonConstructor]
	public Pixel(int value) { Value = value; }

	public static implicit operator Pixel(int value) { return new Pixel(value); }
	public static implicit operator int(Pixel value) { return value.Value; }
}
