/*
 * Declares the video profile groups and a provider that returns the video profile definitions
 * available for a given manufacturer and model.
 */
using System.Collections.Generic;
using ValneRa.Services;

namespace ValneRa.ViewModels
{
    public enum VideoProfileKind
    {
        // Groups
        Standard,
        High,
        Custom
    }

    public interface IVideoProfileProvider
    {
        IReadOnlyList<VideoProfileDefinition> GetProfiles(string manufacturer, string model);
    }
}
