/*
 * Stateless list operations that sit between a model and the recording and notification logic.
 * They cover filters over the catalog of detectable sounds, filters and groupings over detected
 * sounds, and per-sound decisions on recording and notification. Callers pass the state these
 * decisions need, such as last detection times, cooldowns and per-category flags, as dictionaries,
 * and no method keeps anything between calls. Most filters return new lists, but the two with a
 * pass-through case hand back the caller's own list.
 */
using EvvaZa.Core;

namespace EvvaZa.Core;

public static class AudioFilterHelper
{
    public static List<DetectableSound> FilterBySecurityRelevance(
        List<DetectableSound> detectableSounds, 
        bool showOnlySecurityRelevant = true)
    {
        // When filtering is off, the same list instance comes back rather than a copy, so changes
        // the caller makes to the result also reach the input.
        if (!showOnlySecurityRelevant)
        {
            return detectableSounds;
        }
        
        return detectableSounds.Where(s => s.IsSecurityRelevant).ToList();
    }

    public static List<DetectableSound> FilterByCategory(
        List<DetectableSound> detectableSounds, 
        params string[] categories)
    {
        // No categories means no filter, and here too the input list itself is returned.
        if (categories == null || categories.Length == 0)
        {
            return detectableSounds;
        }

        return detectableSounds.Where(s => categories.Contains(s.Category)).ToList();
    }

    public static List<DetectableSound> FilterByPriority(
        List<DetectableSound> detectableSounds, 
        SecurityPriority minimumPriority)
    {
        return detectableSounds.Where(s => s.Priority >= minimumPriority).ToList();
    }

    public static List<string> GetEnabledClassNames(List<DetectableSound> detectableSounds)
    {
        return detectableSounds
            .Where(s => s.IsEnabled)
            .Select(s => s.ClassName)
            .ToList();
    }

    public static async Task<List<DetectableSound>> GetDetectableSoundsWithDefaultsAsync(
        string? modelId = null, 
        bool applySecurityDefaults = true)
    {
        var sounds = await AudioDetectionModelRegistry.GetDetectableSoundsAsync(modelId);
        
        if (applySecurityDefaults)
        {
            // Only switches security-relevant sounds on and switches nothing off, so other sounds
            // keep whatever IsEnabled the model gave them.
            foreach (var sound in sounds.Where(s => s.IsSecurityRelevant))
            {
                sound.IsEnabled = true;
            }
        }
        
        return sounds;
    }

    public static List<DetectedSound> FilterDetectionResults(
        List<DetectedSound> detectedSounds, 
        List<string> enabledCategories)
    {
        return detectedSounds.Where(s => enabledCategories.Contains(s.Category)).ToList();
    }

    public static List<DetectedSound> FilterByConfidence(
        List<DetectedSound> detectedSounds, 
        float minimumConfidence)
    {
        return detectedSounds.Where(s => s.Confidence >= minimumConfidence).ToList();
    }

    public static Dictionary<string, List<DetectedSound>> GroupByCategory(
        List<DetectedSound> detectedSounds)
    {
        return detectedSounds
            .GroupBy(s => s.Category)
            .ToDictionary(g => g.Key, g => g.ToList());
    }

    public static List<DetectedSound> GetTopDetectionPerCategory(
        List<DetectedSound> detectedSounds)
    {
        // Keeps one sound per category, the one with the highest confidence. For equal confidences
        // the first in input order wins, because the sort is stable.
        return detectedSounds
            .GroupBy(s => s.Category)
            .Select(g => g.OrderByDescending(s => s.Confidence).First())
            .ToList();
    }

    public static List<DetectedSound> ApplyCooldownFilter(
        List<DetectedSound> detectedSounds,
        Dictionary<string, DateTime> lastDetectionTimes,
        Dictionary<string, int> cooldownSeconds)
    {
        var filtered = new List<DetectedSound>();
        var now = DateTime.Now;

        foreach (var sound in detectedSounds)
        {
            // A category with no recorded time has never fired, so it passes without a cooldown
            // check.
            if (!lastDetectionTimes.TryGetValue(sound.Category, out var lastTime))
            {
                filtered.Add(sound);
                continue;
            }

            // Categories missing from the cooldown map wait 30 seconds. If the last detection was
            // 20 seconds ago against a 30 second cooldown, the sound is dropped, and at 30 seconds
            // or more it passes. Both dictionaries are only read, so callers must record new
            // detection times themselves. Stored times should be local, because they are compared
            // with DateTime.Now.
            var cooldown = cooldownSeconds.GetValueOrDefault(sound.Category, 30);
            var elapsed = (now - lastTime).TotalSeconds;

            if (elapsed >= cooldown)
            {
                filtered.Add(sound);
            }
        }

        return filtered;
    }

    public static bool ShouldTriggerRecording(
        DetectedSound sound,
        Dictionary<string, bool> categoryTriggerSettings)
    {
        // High and Critical sounds always record. Lower priorities record only when their category
        // maps to true.
        if (sound.Priority >= SecurityPriority.High)
        {
            return true;
        }

        return categoryTriggerSettings.GetValueOrDefault(sound.Category, false);
    }

    public static bool ShouldSendNotification(
        DetectedSound sound,
        Dictionary<string, bool> categoryNotificationSettings)
    {
        // Here only Critical bypasses the per-category setting, whereas for recording High already
        // does. A category absent from the map sends no notification.
        if (sound.Priority == SecurityPriority.Critical)
        {
            return true;
        }

        return categoryNotificationSettings.GetValueOrDefault(sound.Category, false);
    }

    public static AudioDetectionResult MergeResults(params AudioDetectionResult[] results)
    {
        if (results == null || results.Length == 0)
        {
            return new AudioDetectionResult();
        }

        var allSounds = results.SelectMany(r => r.DetectedSounds).ToList();
        // The security flag is taken from the inputs rather than recomputed from the merged
        // sounds.
        var hasSecuritySound = results.Any(r => r.HasSecurityRelevantSound);
        
        // Duplicates are keyed on category and class name together, keeping the highest
        // confidence. If two results hold the same glass_break class at 0.6 and 0.8, only the 0.8
        // entry survives. Sorting by priority first makes PrimaryCategory the category of the most
        // urgent sound rather than the most confident one.
        var uniqueSounds = allSounds
            .GroupBy(s => new { s.Category, s.ClassName })
            .Select(g => g.OrderByDescending(s => s.Confidence).First())
            .OrderByDescending(s => s.Priority)
            .ThenByDescending(s => s.Confidence)
            .ToList();

        // RawScores, FrameNumber, TimeOffset and ProcessingTimeMs keep their defaults in the
        // merged result.
        return new AudioDetectionResult
        {
            DetectedSounds = uniqueSounds,
            HasSecurityRelevantSound = hasSecuritySound,
            PrimaryCategory = uniqueSounds.FirstOrDefault()?.Category,
            Timestamp = DateTime.Now
        };
    }

    public static List<SecurityAudioCategory> GetDefaultSecurityCategories()
    {
        // A new list is built on every call, so callers may change the returned categories freely.
        // The five Ids match the default EnabledCategories in AudioDetectionSettings, and Dog Bark
        // records but does not notify.
        return new List<SecurityAudioCategory>
        {
            new SecurityAudioCategory
            {
                Id = "glass_break",
                Name = "Glass Breaking",
                Priority = SecurityPriority.High,
                DefaultEnabled = true,
                TriggerRecording = true,
                SendNotification = true,
                CooldownSeconds = 30
            },
            new SecurityAudioCategory
            {
                Id = "emergency_alarm",
                Name = "Emergency Alarm",
                Priority = SecurityPriority.Critical,
                DefaultEnabled = true,
                TriggerRecording = true,
                SendNotification = true,
                CooldownSeconds = 60
            },
            new SecurityAudioCategory
            {
                Id = "gunshot_explosion",
                Name = "Gunshot/Explosion",
                Priority = SecurityPriority.Critical,
                DefaultEnabled = true,
                TriggerRecording = true,
                SendNotification = true,
                CooldownSeconds = 10
            },
            new SecurityAudioCategory
            {
                Id = "dog_bark_alert",
                Name = "Dog Bark",
                Priority = SecurityPriority.Medium,
                DefaultEnabled = true,
                TriggerRecording = true,
                SendNotification = false,
                CooldownSeconds = 60
            },
            new SecurityAudioCategory
            {
                Id = "distress_cry_scream",
                Name = "Distress/Scream",
                Priority = SecurityPriority.High,
                DefaultEnabled = true,
                TriggerRecording = true,
                SendNotification = true,
                CooldownSeconds = 20
            }
        };
    }

    public static string CreateDetectionSummary(AudioDetectionResult result)
    {
        if (!result.DetectedSounds.Any())
        {
            return "No sounds detected";
        }

        // Lists at most three sounds, ranked by confidence. With P0 a confidence of 0.87 appears
        // as a whole percentage in the current culture's format.
        var topSounds = result.GetTopSounds(3);
        var summaryParts = topSounds.Select(s => $"{s.DisplayName} ({s.Confidence:P0})");
        
        return $"Detected: {string.Join(", ", summaryParts)}";
    }

    public static float CalculateCategoryConfidence(
        List<DetectedSound> sounds, 
        string category)
    {
        var categorySounds = sounds.Where(s => s.Category == category).ToList();
        
        // A category with no sounds scores 0 instead of letting Max throw on an empty sequence.
        if (!categorySounds.Any())
        {
            return 0f;
        }

        return categorySounds.Max(s => s.Confidence);
    }

    public static bool MeetsThreshold(
        DetectedSound sound, 
        Dictionary<string, float> categoryThresholds,
        float defaultThreshold = 0.5f)
    {
        // A per-category value overrides the default, and the comparison is inclusive, so a
        // confidence of 0.5 against a threshold of 0.5 passes.
        var threshold = categoryThresholds.GetValueOrDefault(sound.Category, defaultThreshold);
        return sound.Confidence >= threshold;
    }
}
