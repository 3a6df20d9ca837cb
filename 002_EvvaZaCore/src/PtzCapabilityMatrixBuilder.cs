/*
 * Turns the visual capability test results stored on a device's PTZ settings into one matrix row
 * per requested wrapper, and records new results. BuildRows and GetResultForWrapper both read
 * through BuildLatestResultMap, which merges the per-wrapper result list with the single
 * VisualCapabilityTestResult field and keeps the newest result for each wrapper.
 * UpsertVisualCapabilityResult writes to both of those places. CreateRow recomputes a row from
 * individual test case results through PtzCapabilityProgressEvaluator when there are any, and
 * otherwise copies the stored summary flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvvaZa.Core;

public static class PtzCapabilityMatrixBuilder
{
    /// <summary>
    /// Rows follow the order of wrappers, one per entry, so a wrapper listed twice gives two rows;
    /// a wrapper with no result still gets a row with only Wrapper and the running flag set.
    /// </summary>
    public static IReadOnlyList<PtzCapabilityMatrixRow> BuildRows(
        PtzDeviceSettings? settings,
        IReadOnlyList<OnvifLibraryType> wrappers,
        bool isCapabilityTestRunning = false)
    {
        var latestResults = BuildLatestResultMap(settings);
        var rows = new List<PtzCapabilityMatrixRow>(wrappers.Count);

        foreach (var wrapper in wrappers)
        {
            // When the wrapper has no entry, result is left null, and CreateRow treats that as
            // untested.
            latestResults.TryGetValue(wrapper, out var result);
            rows.Add(CreateRow(wrapper, result, isCapabilityTestRunning));
        }

        return rows;
    }

    public static void UpsertVisualCapabilityResult(
        PtzDeviceSettings settings,
        PtzVisualCapabilityTestResult result)
    {
        settings.VisualCapabilityTestResultsByWrapper ??= new List<PtzVisualCapabilityTestResult>();

        // Matching by TestedWrapper replaces the old entry instead of appending, so results added
        // only through this method leave one entry per wrapper.
        var existingIndex = settings.VisualCapabilityTestResultsByWrapper.FindIndex(item => item.TestedWrapper == result.TestedWrapper);
        if (existingIndex >= 0)
        {
            settings.VisualCapabilityTestResultsByWrapper[existingIndex] = result;
        }
        else
        {
            settings.VisualCapabilityTestResultsByWrapper.Add(result);
        }

        // The single-result field is read after the list in BuildLatestResultMap, so setting it to
        // the same result keeps an older value there from shadowing the new one.
        settings.VisualCapabilityTestResult = result;
    }

    public static PtzVisualCapabilityTestResult? GetResultForWrapper(
        PtzDeviceSettings? settings,
        OnvifLibraryType wrapper)
    {
        return BuildLatestResultMap(settings).GetValueOrDefault(wrapper);
    }

    private static Dictionary<OnvifLibraryType, PtzVisualCapabilityTestResult> BuildLatestResultMap(PtzDeviceSettings? settings)
    {
        var latestResults = new Dictionary<OnvifLibraryType, PtzVisualCapabilityTestResult>();
        // Null settings give an empty map, so every wrapper's row comes out untested.
        if (settings == null)
        {
            return latestResults;
        }

        if (settings.VisualCapabilityTestResultsByWrapper != null)
        {
            foreach (var result in settings.VisualCapabilityTestResultsByWrapper.Where(item => item != null))
            {
                // Using >= lets a later list entry win a timestamp tie; for example, two entries
                // for one wrapper with equal TestedAtUtc resolve to the second.
                if (!latestResults.TryGetValue(result.TestedWrapper, out var existing) || result.TestedAtUtc >= existing.TestedAtUtc)
                {
                    latestResults[result.TestedWrapper] = result;
                }
            }
        }

        var legacyResult = settings.VisualCapabilityTestResult;
        if (legacyResult != null)
        {
            // The single result is checked last, so on an equal timestamp it replaces the list
            // entry for its wrapper.
            if (!latestResults.TryGetValue(legacyResult.TestedWrapper, out var legacyExisting) || legacyResult.TestedAtUtc >= legacyExisting.TestedAtUtc)
            {
                latestResults[legacyResult.TestedWrapper] = legacyResult;
            }
        }

        return latestResults;
    }

    private static PtzCapabilityMatrixRow CreateRow(
        OnvifLibraryType wrapper,
        PtzVisualCapabilityTestResult? result,
        bool isCapabilityTestRunning)
    {
        if (result == null)
        {
            return new PtzCapabilityMatrixRow
            {
                Wrapper = wrapper,
                IsCapabilityTestRunning = isCapabilityTestRunning
            };
        }

        // Any individual results make the row be recomputed from them, and the stored summary
        // flags are ignored.
        if (result.IndividualResults is { Count: > 0 })
        {
            return PtzCapabilityProgressEvaluator.BuildLiveRow(
                wrapper,
                result.IndividualResults,
                result.TestedAtUtc,
                isCapabilityTestRunning);
        }

        // With no individual results, the summary flags are copied, mapping each Cardinal flag to
        // the matching Move property.
        return new PtzCapabilityMatrixRow
        {
            Wrapper = wrapper,
            TestedAtUtc = result.TestedAtUtc,
            IsCapabilityTestRunning = isCapabilityTestRunning,
            SupportsContinuousMove = result.SupportsContinuousCardinal,
            SupportsContinuousDiagonal = result.SupportsContinuousDiagonal,
            SupportsRelativeMove = result.SupportsRelativeCardinal,
            SupportsRelativeDiagonal = result.SupportsRelativeDiagonal,
            SupportsAbsoluteMove = result.SupportsAbsoluteCardinal,
            SupportsAbsoluteDiagonal = result.SupportsAbsoluteDiagonal,
            SupportsZoom = result.SupportsZoom,
            SupportsStepZoom = result.SupportsStepZoom,
            SupportsFocus = result.SupportsFocus,
            SupportsStepFocus = result.SupportsStepFocus,
            SupportsNightVision = result.SupportsNightVision
        };
    }
}
