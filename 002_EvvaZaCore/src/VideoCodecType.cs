/*
 * Video codec choices plus Copy, numbered explicitly from H264 at zero.
 */
namespace EvvaZa.Core
{
	public enum VideoCodecType
	{
		H264 = 0,
		HEVC = 1,
		AV1 = 2,
		VP9 = 3,
		VVC = 4,
		MPEG4 = 5,
		Copy = 6,
	}
}
