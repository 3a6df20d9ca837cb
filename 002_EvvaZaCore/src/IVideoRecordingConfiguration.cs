/*
 * Exposes read-only video recording settings and notifies listeners when they change; the frame
 * rate may be null.
 */
using System.ComponentModel;

namespace EvvaZa.Core;

public interface IVideoRecordingConfiguration : ISpecificRecordingConfiguration, INotifyPropertyChanged
{
	Seconds LengthPerSegment { get; }
	int? FramesPerSecond { get; }
	bool RecordAudio { get; }
	string VideoCodec { get; }
	string AudioCodec { get; }
}
