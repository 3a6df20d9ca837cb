/*
 * Declares the audio profile groups and a provider that returns profile definitions for a camera
 * manufacturer and model.
 */
using System.Collections.Generic;

namespace ValneRa.ViewModels
{
    public enum AudioProfileKind
    {
        // Groups
        Best,
        Custom
    }


    public interface IAudioProfileProvider
    {
        IReadOnlyList<AudioProfileDefinition> GetProfiles(string manufacturer, string model);
    }
}
