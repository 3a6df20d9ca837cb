namespace EvvaZa.Core;

/// <summary>
/// One rule or option of a recording configuration (schedule, segment length, codec, ...). A
/// configuration records only while every setting's ShouldCurrentlyRecord is true.
/// </summary>
public interface IRecordingSetting
{
    string Name { get; }
    event EventHandler? SettingsHaveBeenChanged;
    bool ShouldCurrentlyRecord { get; }
    bool CanBeMoreThanOneTimeInAConfiguration { get; }
}
