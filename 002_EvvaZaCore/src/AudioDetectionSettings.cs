/*
 * Holds the audio detection options as a Newtonsoft-serialized object: global and per-category
 * thresholds, the enabled category Ids, and the recording trigger settings. CopyFrom copies every
 * property and gives the target its own list and dictionary. Clone builds on CopyFrom, so a copy
 * can be edited without touching the source.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class AudioDetectionSettings
{
    [JsonProperty]
    public bool Enabled { get; set; } = false;
    
    [JsonProperty]
    public float GlobalThreshold { get; set; } = 0.5f;
    
    /// <summary>
    /// Newtonsoft replaces this list when deserializing, so stored categories take the place of
    /// the defaults.
    /// </summary>
    [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
    public List<string> EnabledCategories { get; set; } = new()
    {
        "emergency_alarm",
        "gunshot_explosion",
        "glass_break",
        "distress_cry_scream",
        "dog_bark_alert"
    };
    
    [JsonProperty]
    public Dictionary<string, float> CategoryThresholds { get; set; } = new();
    
    [JsonProperty]
    public bool TriggerRecordingOnDetection { get; set; } = true;
    
    [JsonProperty]
    public SecurityPriority MinimumPriorityForRecording { get; set; } = SecurityPriority.Medium;
    
    [JsonProperty]
    public int PreRecordingSeconds { get; set; } = 5;
    
    [JsonProperty]
    public int PostRecordingSeconds { get; set; } = 10;
    
    public bool IsCategoryEnabled(string category)
    {
        // A null list counts as no categories enabled, so every lookup returns false.
        return EnabledCategories?.Contains(category) ?? false;
    }
    
    public float? GetCategoryThreshold(string category)
    {
        // Returns null when no per-category override exists, including when the dictionary itself
        // is null.
        if (CategoryThresholds != null && CategoryThresholds.TryGetValue(category, out var threshold))
        {
            return threshold;
        }
        return null;
    }
    
    public void SetCategoryThreshold(string category, float threshold)
    {
        CategoryThresholds ??= new Dictionary<string, float>();
        // Clamps the value into 0 to 1 before storing it, so 1.3 becomes 1 and -0.2 becomes 0, and
        // a null dictionary is recreated first.
        CategoryThresholds[category] = Math.Max(0f, Math.Min(1f, threshold));
    }
    
    public void CopyFrom(AudioDetectionSettings other)
    {
        if (other == null) return;
        
        Enabled = other.Enabled;
        GlobalThreshold = other.GlobalThreshold;
        // New collections are built here, so later edits to either object's categories or
        // thresholds do not reach the other. Null collections on the source become empty ones.
        EnabledCategories = other.EnabledCategories?.ToList() ?? new List<string>();
        CategoryThresholds = other.CategoryThresholds != null 
            ? new Dictionary<string, float>(other.CategoryThresholds) 
            : new Dictionary<string, float>();
        TriggerRecordingOnDetection = other.TriggerRecordingOnDetection;
        MinimumPriorityForRecording = other.MinimumPriorityForRecording;
        PreRecordingSeconds = other.PreRecordingSeconds;
        PostRecordingSeconds = other.PostRecordingSeconds;
    }
    
    public AudioDetectionSettings Clone()
    {
        var settings = new AudioDetectionSettings();
        settings.CopyFrom(this);
        return settings;
    }
    
    public string GetSummary()
    {
        if (!Enabled)
        {
            return "Audio detection disabled";
        }
        
        var enabledCount = EnabledCategories?.Count ?? 0;
        
        // With five categories and a threshold of 0.5 this reads "enabled: 5 categories,
        // threshold: 0.5", with the threshold shown to one decimal place.
        return $"Audio detection enabled: {enabledCount} categories, threshold: {GlobalThreshold:F1}";
    }
}
