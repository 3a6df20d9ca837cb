namespace EvvaZa.Core;

/// <summary>
/// Provides utility methods for filtering and managing DetectableObject collections.
/// </summary>
public static class ObjectFilterHelper
{
    /// <summary>
    /// Filters a list of DetectableObjects to show only those in the default whitelist.
    /// </summary>
    /// <param name="detectableObjects">The list to filter.</param>
    /// <param name="showOnlyWhitelisted">If true, returns only whitelisted objects; otherwise returns all objects.</param>
    /// <returns>Filtered list of DetectableObjects.</returns>
    public static List<DetectableObject> FilterByWhitelist(List<DetectableObject> detectableObjects, bool showOnlyWhitelisted = true)
    {
        // Passing false hands back the caller's own list instance, not a copy, so later changes to
        // the result also change the input.
        if (!showOnlyWhitelisted)
        {
            return detectableObjects;
        }

        return detectableObjects
            .Where(obj => obj.IsInDefaultWhitelist)
            .ToList();
    }

    /// <summary>
    /// Filters objects by category (e.g., "Vehicle / Transport").
    /// </summary>
    /// <param name="detectableObjects">The list to filter.</param>
    /// <param name="categories">Category names to include (empty = all categories).</param>
    /// <returns>Filtered list of DetectableObjects.</returns>
    public static List<DetectableObject> FilterByCategory(List<DetectableObject> detectableObjects, params string[] categories)
    {
        // A null or empty category set means no filtering, and the input list itself is returned.
        if (categories == null || categories.Length == 0)
        {
            return detectableObjects;
        }

        return detectableObjects
            .Where(obj => categories.Contains(obj.Category))
            .ToList();
    }

    /// <summary>
    /// Gets all enabled class names from a list of detectable objects.
    /// </summary>
    /// <param name="detectableObjects">The list to search.</param>
    /// <returns>List of class names that are enabled.</returns>
    public static List<string> GetEnabledClassNames(List<DetectableObject> detectableObjects)
    {
        return detectableObjects
            .Where(obj => obj.IsEnabled)
            .Select(obj => obj.ClassName)
            .ToList();
    }

    /// <summary>
    /// Gets the detectable objects of a model and optionally enables those in the default whitelist.
    /// </summary>
    public static async Task<List<DetectableObject>> GetDetectableObjectsWithDefaultsAsync(
        string? modelId = null,
        bool applyWhitelistDefaults = true)
    {
        var allObjects = await ObjectDetectionModelRegistry.GetDetectableObjectsAsync(modelId);

        // Objects are only switched on here, never off, so an object outside the whitelist keeps
        // whatever IsEnabled state the registry gave it.
        if (applyWhitelistDefaults)
        {
            // Enable objects in the default whitelist
            foreach (var obj in allObjects.Where(o => o.IsInDefaultWhitelist))
            {
                obj.IsEnabled = true;
            }
        }

        return allObjects;
    }

    /// <summary>
    /// Filters detection results to only include objects from the provided enabled classes.
    /// This is used to post-process detections from the model to respect user filters.
    /// </summary>
    /// <param name="detectedObjects">Detections from the model.</param>
    /// <param name="enabledClasses">Names of enabled object classes.</param>
    /// <returns>Filtered detection results.</returns>
    public static List<DetectedObject> FilterDetectionResults(List<DetectedObject> detectedObjects, List<string> enabledClasses)
    {
        // Matching is by exact class name, and each Contains scans the list, so the cost grows
        // with detections times enabled classes.
        return detectedObjects
            .Where(obj => enabledClasses.Contains(obj.ObjectType))
            .ToList();
    }
}
