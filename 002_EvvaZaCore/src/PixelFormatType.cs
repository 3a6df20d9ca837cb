/*
 * Pixel format choices, numbered implicitly from zero, so Auto equals 6.
 */
namespace EvvaZa.Core;

public enum PixelFormatType
{
	RGB24,
	RGBA32,
	BGR24,
	BGRA32,
	YUV420P,
	YUVJ420P,
	Auto
}
