/*
 * Maps the classifier's CSV labels onto a fixed static table of security categories, and removes
 * ambiguous gunshot/explosion results. LoadDetectableSoundsAsync reads the label file and builds
 * one DetectableSound per valid row. It also fills three lookups (index to sound, MID to index,
 * index to category id). GetSound, GetSoundByMID, GetSecurityRelevantClasses and the frame scoring
 * helpers read those lookups, so they return null, empty or zero until a load has succeeded.
 * FindSecurityCategory and IsSecurityRelevant read only the static table and work without a load.
 * RefineFrameDetections checks one frame's raw class scores before RefineAggregatedDetections
 * checks the combined output; each removes gunshot/explosion entries when the evidence for them is
 * too weak.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace EvvaZa.Core;

/// <summary>
/// YAMNet-specific implementation of IAudioClassificationManager.
/// Handles YAMNet's 521-class classification with security category mapping.
/// </summary>
public class YamnetClassificationManager : IAudioClassificationManager
{
    /// <summary>
    /// All available YAMNet classes indexed by class index.
    /// </summary>
    private Dictionary<int, DetectableSound> _allClasses = new();

    /// <summary>
    /// Lookup from MID to class index.
    /// </summary>
    private Dictionary<string, int> _midToIndex = new();

    /// <summary>
    /// Lookup from class index to security category.
    /// </summary>
    private Dictionary<int, string> _indexToCategory = new();

    /// <summary>
    /// YAMNet security-relevant classes organized by category.
    /// </summary>
    private static readonly Dictionary<string, SecurityAudioCategory> SecurityCategories = 
        new Dictionary<string, SecurityAudioCategory>
    {
        ["glass_break"] = new SecurityAudioCategory
        {
            Id = "glass_break",
            Name = "Glass Breaking",
            LocalizedName = "Glasbruch",
            MIDs = ["/m/07rn7sz", "/m/07qs1cx", "/m/07pc8lb"],
            DefaultThreshold = 0.4f,
            Priority = SecurityPriority.High,
            DefaultEnabled = true,
            Description = "Detects glass breaking or shattering sounds",
            UIColor = System.Drawing.Color.Orange,
            CooldownSeconds = 30,
            TriggerRecording = true,
            SendNotification = true
        },
        
        ["emergency_alarm"] = new SecurityAudioCategory
        {
            Id = "emergency_alarm",
            Name = "Emergency Alarm",
            LocalizedName = "Notfallalarm",
            MIDs = ["/m/07pp_mv", "/m/03kmc9", "/m/0dgbq", "/m/01y3hg", "/m/0c3f7m", "/m/030rvx"],
            DefaultThreshold = 0.5f,
            Priority = SecurityPriority.Critical,
            DefaultEnabled = true,
            Description = "Detects emergency alarms, sirens, and smoke detectors",
            UIColor = System.Drawing.Color.Red,
            CooldownSeconds = 60,
            TriggerRecording = true,
            SendNotification = true
        },
        
        ["gunshot_explosion"] = new SecurityAudioCategory
        {
            Id = "gunshot_explosion",
            Name = "Gunshot/Explosion",
            LocalizedName = "Schuss/Explosion",
            MIDs = ["/m/032s66", "/m/0_1c", "/m/0g6b5", "/m/07qqyl4", "/m/014zdl", "/g/122z_qxw"],
            DefaultThreshold = 0.35f, // Lower threshold for loud sounds
            Priority = SecurityPriority.Critical,
            DefaultEnabled = true,
            Description = "Detects gunshots, explosions, and similar loud bangs",
            UIColor = System.Drawing.Color.DarkRed,
            CooldownSeconds = 10,
            TriggerRecording = true,
            SendNotification = true
        },
        
        ["fire"] = new SecurityAudioCategory
        {
            Id = "fire",
            Name = "Fire",
            LocalizedName = "Feuer",
            MIDs = ["/m/02_41", "/m/07pzfmf"],
            DefaultThreshold = 0.6f,
            Priority = SecurityPriority.Critical,
            DefaultEnabled = true,
            Description = "Detects fire and crackling sounds",
            UIColor = System.Drawing.Color.OrangeRed,
            CooldownSeconds = 30,
            TriggerRecording = true,
            SendNotification = true
        },
        
        ["distress_cry_scream"] = new SecurityAudioCategory
        {
            Id = "distress_cry_scream",
            Name = "Distress/Scream",
            LocalizedName = "Notschrei",
            MIDs = ["/m/03qc9zr", "/m/07p6fty", "/m/07sr1lc", "/t/dd00135", "/m/0463cq4", "/m/07qw_06"],
            DefaultThreshold = 0.35f,
            Priority = SecurityPriority.High,
            DefaultEnabled = true,
            Description = "Detects screaming, crying, and distress calls",
            UIColor = System.Drawing.Color.Purple,
            CooldownSeconds = 20,
            TriggerRecording = true,
            SendNotification = true
        },
        
        ["car_alarm"] = new SecurityAudioCategory
        {
            Id = "car_alarm",
            Name = "Car Alarm",
            LocalizedName = "Autoalarm",
            MIDs = ["/m/02mfyn"],
            DefaultThreshold = 0.5f,
            Priority = SecurityPriority.Medium,
            DefaultEnabled = true,
            Description = "Detects car alarm sounds",
            UIColor = System.Drawing.Color.Yellow,
            CooldownSeconds = 60,
            TriggerRecording = true,
            SendNotification = false
        },
        
        ["forced_entry_door"] = new SecurityAudioCategory
        {
            Id = "forced_entry_door",
            Name = "Forced Entry/Door",
            LocalizedName = "Einbruch/Tür",
            MIDs = ["/m/07rjzl8", "/m/07r4wb8", "/m/07q6cd_"],
            DefaultThreshold = 0.6f,
            Priority = SecurityPriority.High,
            DefaultEnabled = true,
            Description = "Detects door slamming, knocking, and forced entry sounds",
            UIColor = System.Drawing.Color.Brown,
            CooldownSeconds = 30,
            TriggerRecording = true,
            SendNotification = true
        },
        
        ["footsteps"] = new SecurityAudioCategory
        {
            Id = "footsteps",
            Name = "Footsteps",
            LocalizedName = "Schritte",
            MIDs = ["/m/07pbtc8", "/m/06h7j", "/m/07qv_x_", "/m/07r4gkf"],
            DefaultThreshold = 0.3f,
            Priority = SecurityPriority.Low,
            DefaultEnabled = false, // Usually noisy, disabled by default
            Description = "Detects footsteps and walking sounds",
            UIColor = System.Drawing.Color.Gray,
            CooldownSeconds = 60,
            TriggerRecording = false,
            SendNotification = false
        },
        
        ["tools_break_in"] = new SecurityAudioCategory
        {
            Id = "tools_break_in",
            Name = "Tools/Break-in",
            LocalizedName = "Werkzeug/Einbruch",
            MIDs = ["/m/01d380", "/m/01b82r", "/m/03l9g", "/m/0_ksk", "/m/02p01q", "/m/023vsd"],
            DefaultThreshold = 0.6f,
            Priority = SecurityPriority.High,
            DefaultEnabled = true,
            Description = "Detects drilling, sawing, and tool sounds",
            UIColor = System.Drawing.Color.DarkGray,
            CooldownSeconds = 30,
            TriggerRecording = true,
            SendNotification = true
        },
        
        ["impact_crash"] = new SecurityAudioCategory
        {
            Id = "impact_crash",
            Name = "Impact/Crash",
            LocalizedName = "Aufprall/Crash",
            // Excludes the broad generic "explosion" label, which also serves as a supporting
            // explosion label and must not independently create an Impact/Crash recording trigger.
            MIDs = ["/m/07pws3f", "/m/07pjjrj", "/m/07qnq_y", "/m/07rrh0c", "/m/07qmpdm"],
            DefaultThreshold = 0.45f,
            Priority = SecurityPriority.Medium,
            DefaultEnabled = true,
            Description = "Detects impact, crash, and collision sounds",
            UIColor = System.Drawing.Color.DarkOrange,
            CooldownSeconds = 30,
            TriggerRecording = true,
            SendNotification = false
        },
        
        ["dog_bark_alert"] = new SecurityAudioCategory
        {
            Id = "dog_bark_alert",
            Name = "Dog Bark",
            LocalizedName = "Hundegebell",
            MIDs = ["/m/05tny_", "/m/0ghcn6", "/t/dd00136", "/m/07qf0zm"],
            DefaultThreshold = 0.5f,
            Priority = SecurityPriority.Medium,
            DefaultEnabled = true,
            Description = "Detects dog barking and growling",
            UIColor = System.Drawing.Color.SaddleBrown,
            CooldownSeconds = 60,
            TriggerRecording = true,
            SendNotification = false
        },
        
        ["water_leak"] = new SecurityAudioCategory
        {
            Id = "water_leak",
            Name = "Water Leak",
            LocalizedName = "Wasserleck",
            MIDs = ["/m/07r5v4s", "/m/07pqc89", "/t/dd00088"],
            DefaultThreshold = 0.5f,
            Priority = SecurityPriority.Medium,
            DefaultEnabled = false,
            Description = "Detects water dripping and leak sounds",
            UIColor = System.Drawing.Color.Blue,
            CooldownSeconds = 120,
            TriggerRecording = true,
            SendNotification = false
        },
        
        ["speech_presence"] = new SecurityAudioCategory
        {
            Id = "speech_presence",
            Name = "Speech/Conversation",
            LocalizedName = "Sprache/Gespräch",
            MIDs = ["/m/09x0r", "/m/01h8n0", "/m/02rtxlg"],
            DefaultThreshold = 0.4f,
            Priority = SecurityPriority.Low,
            DefaultEnabled = false,
            Description = "Detects human speech and conversation",
            UIColor = System.Drawing.Color.Green,
            CooldownSeconds = 120,
            TriggerRecording = false,
            SendNotification = false
        }
    };

    /// <summary>
    /// Load all classes from the YAMNet CSV file.
    /// </summary>
    public async Task<List<DetectableSound>> LoadDetectableSoundsAsync(IAudioDetectionModel model)
    {
        // Every exception from locating, ensuring, reading or parsing ends in the catch below,
        // which logs it and returns an empty list. Callers therefore see a failed load as zero
        // sounds, not as an exception. The lookups keep whatever state they had reached when the
        // failure happened.
        try
        {
            // Ensure model files exist
            var modelDir = AudioModelManager.GetModelDirectory(model);
            // LabelsFileName may hold a subfolder, such as "assets/yamnet_class_map.csv" from
            // YamnetModel, so the path is built relative to the model directory and not from a
            // bare file name.
            var labelsPath = Path.Combine(modelDir, model.LabelsFileName);
            
            if (!File.Exists(labelsPath))
            {
                // Only the labels file's presence is checked here. If the file is still missing
                // after this await, ReadAllLinesAsync throws and the catch returns an empty list.
                await AudioModelManager.EnsureModelFilesExistAsync(model);
            }
            
            var lines = await File.ReadAllLinesAsync(labelsPath);
            
            // The lookups are cleared only after the file has been read successfully, so a read
            // failure leaves an earlier load intact. A successful reload replaces the earlier data
            // and does not merge with it.
            _allClasses.Clear();
            _midToIndex.Clear();
            _indexToCategory.Clear();
            
            // Holds the returned list in file order. Rows with a repeated index or MID stay in
            // this list, while the dictionaries keep only the last of them.
            var sounds = new List<DetectableSound>();
            
            // Skip header line
            foreach (var line in lines.Skip(1))
            {
                // Rows with fewer than three fields, or with a first field that is not an integer,
                // are skipped without logging. A blank line, for example, parses to a single empty
                // field and is ignored.
                var parts = ParseCsvLine(line);
                if (parts.Length >= 3 && int.TryParse(parts[0], out var index))
                {
                    // Column order is index, MID, class name. Any fields after the third are
                    // ignored.
                    var mid = parts[1];
                    var className = parts[2];
                    
                    // Check if this is a security-relevant class
                    var category = FindSecurityCategory(mid);
                    
                    // Classes outside the table get category "other", IsEnabled false, threshold
                    // 0.5, Low priority and a null description. Security classes take their
                    // category's defaults; for example, a glass_break MID gets threshold 0.4, High
                    // priority and IsEnabled true.
                    var sound = new DetectableSound
                    {
                        Index = index,
                        MID = mid,
                        ClassName = className,
                        DisplayName = GetLocalizedName(className),
                        Category = category?.Id ?? "other",
                        IsSecurityRelevant = category != null,
                        IsEnabled = category?.DefaultEnabled ?? false,
                        DefaultThreshold = category?.DefaultThreshold ?? 0.5f,
                        Priority = category?.Priority ?? SecurityPriority.Low,
                        Description = category?.Description
                    };
                    
                    // The indexer is used here, so a repeated index or MID in the file overwrites
                    // the earlier entry instead of throwing as Add would.
                    _allClasses[index] = sound;
                    _midToIndex[mid] = index;
                    
                    if (category != null)
                    {
                        // Only security rows get an entry, so a missing key here means the class
                        // is in "other".
                        _indexToCategory[index] = category.Id;
                    }
                    
                    sounds.Add(sound);
                }
            }
            
            Logging.Info($"Loaded {sounds.Count} audio classes for {model.Name}");
            return sounds;
        }
        catch (Exception ex)
        {
            // The exception is logged twice, once at debug level and once inside the error
            // message.
            Logging.Debug(ex);
            Logging.Error($"Failed to load YAMNet classes: {ex}");
            return new List<DetectableSound>();
        }
    }

    /// <summary>
    /// Reduce known ambiguous gunshot/explosion labels using score-only corroboration.
    /// The category is kept only with sufficient primary, corroborating or generic explosive
    /// evidence, and is dropped when competing impact labels are comparably strong.
    /// </summary>
    public void RefineFrameDetections(
        float[] frameScores,
        List<DetectedSound> detectedSounds)
    {
        // This call fixes the gunshot_explosion tuning in one place. frameScores is indexed by
        // class index and the MIDs are resolved through the loaded lookups. On an unloaded manager
        // every score is 0, so any gunshot_explosion detections are removed. Example: primary 0.5,
        // corroborating 0.25 and competing 0.3 pass the corroborated path (0.5 >= 0.42 and 0.25 >=
        // 0.2); margin suppression needs competing >= 0.45, so the category is kept.
        RemoveCategoryWithoutSufficientEvidence(
            frameScores,
            detectedSounds,
            targetCategory: "gunshot_explosion",
            primaryEvidenceMid: "/m/032s66", // Explosion
            corroboratingEvidenceMids:
            [
                "/m/0_1c",      // Gunshot, gunfire
                "/m/0g6b5",     // Single gunshot
                "/g/122z_qxw"   // Shot
            ],
            genericExplosionEvidenceMids:
            [
                "/m/07qqyl4",   // Bang
                "/m/014zdl"     // Explosion
            ],
            competingEvidenceMids:
            [
                "/m/07pws3f",   // Impact sound
                "/m/07pjjrj",   // Slam
                "/m/07qnq_y",   // Crash, fracas
                "/m/07rrh0c",   // Glass shatter duplicate
                "/m/07qmpdm"    // Boom
            ],
            strongPrimaryThreshold: 0.75f,                 // Higher corroborated confidence path
            corroboratedPrimaryThreshold: 0.42f,
            supportingEvidenceThreshold: 0.2f,
            standaloneSupportingThreshold: 0.42f,
            genericExplosionThreshold: 0.9f,               // Very high standalone confidence path remains allowed
            maxCompetingScoreForGenericExplosionScenario: 0.2f,
            competingEvidenceThreshold: 0.45f,
            competingEvidenceMargin: 0.12f,
            supportingEvidenceCompetingMargin: 0.12f,      // Supporting evidence may differ slightly
            genericExplosionCompetingMargin: 0.35f,        // "Bang" can coexist with impact without dominating
            standalonePrimaryThreshold: 0.35f,
            maxCompetingScoreForStandalonePrimary: 0.25f);
    }

    /// <summary>
    /// Drop broad aggregation output when the only explosive evidence is generic and it does not
    /// clearly outweigh the selected impact representative. A specific explosive/gunfire MID with
    /// high confidence remains allowed.
    /// </summary>
    public void RefineAggregatedDetections(
        List<DetectedSound> aggregatedSounds,
        IReadOnlyList<DetectedSound> allFrameDetections)
    {
        // The helper is static and uses no loaded state, so this refinement works even before
        // LoadDetectableSoundsAsync has run.
        RemoveAmbiguousBroadExplosionAggregation(aggregatedSounds, allFrameDetections);
    }

    /// <summary>
    /// Get localized display name for a class.
    /// </summary>
    public string GetLocalizedName(string className)
    {
        // Try to get localized version from resources
        try
        {
            // Builds the resource key by turning spaces into underscores, then dropping commas,
            // then turning hyphens into underscores. For example, "Gunshot, gunfire" becomes
            // "Gunshot,_gunfire", then "Audio_Gunshot_gunfire".
            var key = "Audio_" + className.Replace(" ", "_").Replace(",", "").Replace("-", "_");
            var localized = Properties.Resources.ResourceManager.GetString(key);
            // A missing or empty resource string, or any exception from the resource lookup, falls
            // through to return the CSV class name unchanged.
            if (!string.IsNullOrEmpty(localized))
                return localized;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            // Fall back to English
        }
        
        return className;
    }

    /// <summary>
    /// Get security-relevant class names.
    /// </summary>
    public List<string> GetSecurityRelevantClasses()
    {
        // Only categories with DefaultEnabled contribute, so footsteps, water_leak and
        // speech_presence are left out whatever a sound's own IsEnabled says. The order follows
        // the table's enumeration and then each category's MID order.
        var securityRelevantMids = SecurityCategories.Values
            .Where(c => c.DefaultEnabled)
            .SelectMany(c => c.MIDs)
            .ToList();
        
        // Convert MIDs to class names
        var classNames = new List<string>();
        foreach (var mid in securityRelevantMids)
        {
            // MIDs that are not among the loaded labels are skipped, so this returns an empty list
            // before a successful load.
            if (_midToIndex.TryGetValue(mid, out var index) &&
                _allClasses.TryGetValue(index, out var sound))
            {
                classNames.Add(sound.ClassName);
            }
        }
        
        return classNames;
    }

    /// <summary>
    /// Get a detectable sound by class index.
    /// </summary>
    public DetectableSound? GetSound(int classIndex)
    {
        // Returns null for an unknown index, including every index before a load.
        return _allClasses.TryGetValue(classIndex, out var sound) ? sound : null;
    }

    /// <summary>
    /// Get a detectable sound by MID (Media ID).
    /// </summary>
    public DetectableSound? GetSoundByMID(string mid)
    {
        // Resolves the MID in two steps, MID to index and then index to sound. A null result means
        // the MID did not appear in the loaded CSV.
        return _midToIndex.TryGetValue(mid, out var index) ? GetSound(index) : null;
    }

    /// <summary>
    /// Check if a MID is security-relevant.
    /// </summary>
    public bool IsSecurityRelevant(string mid)
    {
        // Reads the static table only, so the answer does not depend on whether labels were
        // loaded. Each call scans every category's MID array.
        return SecurityCategories.Values.Any(c => c.MIDs.Contains(mid));
    }

    /// <summary>
    /// Find the security category for a MID.
    /// </summary>
    public SecurityAudioCategory? FindSecurityCategory(string mid)
    {
        // If a MID were listed in more than one category, the first category in the table's
        // enumeration would win. LoadDetectableSoundsAsync uses this method to assign each class
        // its category.
        return SecurityCategories.Values.FirstOrDefault(c => c.MIDs.Contains(mid));
    }

    /// <summary>
    /// Decides keep-or-remove for every targetCategory entry of one frame at once; it never removes
    /// only some of them. Each score is the highest raw frame score within its MID group, not the
    /// confidence stored on a detection.
    /// </summary>
    private void RemoveCategoryWithoutSufficientEvidence(
        float[] frameScores,
        List<DetectedSound> detectedSounds,
        string targetCategory,
        string primaryEvidenceMid,
        string[] corroboratingEvidenceMids,
        string[] genericExplosionEvidenceMids,
        string[] competingEvidenceMids,
        float strongPrimaryThreshold,
        float corroboratedPrimaryThreshold,
        float supportingEvidenceThreshold,
        float standaloneSupportingThreshold,
        float genericExplosionThreshold,
        float maxCompetingScoreForGenericExplosionScenario,
        float competingEvidenceThreshold,
        float competingEvidenceMargin,
        float supportingEvidenceCompetingMargin,
        float genericExplosionCompetingMargin,
        float standalonePrimaryThreshold,
        float maxCompetingScoreForStandalonePrimary)
    {
        // Returns early when the frame has no target detection, which skips scoring entirely.
        if (!detectedSounds.Any(sound => sound.Category == targetCategory))
            return;

        // A MID that is not loaded, or whose index falls outside frameScores, scores 0. Such a MID
        // therefore counts as no evidence and never as negative evidence.
        var primaryScore = GetScoreForMID(frameScores, primaryEvidenceMid);
        var corroboratingScore = GetMaximumScoreForMIDs(
            frameScores,
            corroboratingEvidenceMids);
        var genericExplosionScore = GetMaximumScoreForMIDs(
            frameScores,
            genericExplosionEvidenceMids);
        var competingScore = GetMaximumScoreForMIDs(
            frameScores,
            competingEvidenceMids);

        // Strongest representative of the target category among this frame's detections.
        var strongestCategorySound = detectedSounds
            .Where(sound => sound.Category == targetCategory)
            .OrderByDescending(sound => sound.Confidence)
            .FirstOrDefault();

        // A generic bang can represent an actual explosion-like event. Allow it only with a very
        // high generic score and while competing semantic evidence remains low.
        var standalonePrimaryEvidence =
            primaryScore >= standalonePrimaryThreshold &&
            competingScore < maxCompetingScoreForStandalonePrimary;

        // Any one of four paths keeps the category: primary >= 0.75; primary >= 0.35 with
        // competing < 0.25; primary >= 0.42 with corroborating >= 0.2; or corroborating >= 0.42 on
        // its own. For example, primary 0.38 with competing 0.3 fails every path.
        var primaryScenario =
            primaryScore >= strongPrimaryThreshold ||
            standalonePrimaryEvidence ||
            (primaryScore >= corroboratedPrimaryThreshold &&
             corroboratingScore >= supportingEvidenceThreshold) ||
            corroboratingScore >= standaloneSupportingThreshold;

        // A separate keep path that uses only generic evidence. Bang 0.92 with competing 0.1
        // passes; the same bang with competing 0.2 fails, because the comparison is strict.
        var genericExplosionScenario =
            genericExplosionScore >= genericExplosionThreshold &&
            competingScore < maxCompetingScoreForGenericExplosionScenario;

        // Keep external competition deliberately asymmetric. Genuine evidence for this category
        // may coexist with competitors (for example, a shot preceded by impact). Conversely, a
        // noisy competitor must not override a comparable or sufficiently confident explosion/shot
        // label; selection is not mutually exclusive or based on refusing ambiguous detections.
        var suppressedByCompetingMargin =
            primaryScore < strongPrimaryThreshold &&
            competingScore >= competingEvidenceThreshold &&
            primaryScore <= competingScore + competingEvidenceMargin &&
            corroboratingScore < competingScore + supportingEvidenceCompetingMargin &&
            genericExplosionScore < competingScore + genericExplosionCompetingMargin;

        // Removes the category when its strongest detection is a generic MID, specific evidence is
        // weak and a competitor is strong. Example: primary 0.3, corroborating 0.1, competing 0.5
        // and generic 0.8 give 0.8 < 0.85, so the category is removed; generic 0.9 would escape
        // this rule.
        var suppressedByWeakGenericEvidence =
            strongestCategorySound != null &&
            genericExplosionEvidenceMids.Contains(strongestCategorySound.MID) &&
            primaryScore < corroboratedPrimaryThreshold &&
            corroboratingScore < standaloneSupportingThreshold &&
            competingScore >= competingEvidenceThreshold &&
            genericExplosionScore < competingScore + genericExplosionCompetingMargin;

        // Either suppression rule overrides a passing keep path. Example: primary 0.5 with
        // corroborating 0.2 passes the corroborated path, but competing 0.45 and generic 0.6 meet
        // every margin condition (0.5 <= 0.57, 0.2 < 0.57, 0.6 < 0.8), so the category is removed.
        if ((!primaryScenario && !genericExplosionScenario) || suppressedByCompetingMargin || suppressedByWeakGenericEvidence)
        {
            // Removes every entry of the category in this frame, not just the strongest one.
            detectedSounds.RemoveAll(sound => sound.Category == targetCategory);
        }
    }

    private float GetScoreForMID(float[] frameScores, string mid)
    {
        var sound = GetSoundByMID(mid);
        // The bounds check returns 0 instead of throwing when the score array is shorter than the
        // label table.
        return sound != null && sound.Index >= 0 && sound.Index < frameScores.Length
            ? frameScores[sound.Index]
            : 0f;
    }

    private float GetMaximumScoreForMIDs(float[] frameScores, params string[] mids)
    {
        // Starting from 0 means an empty MID list gives 0 and negative scores are raised to 0.
        var maximumScore = 0f;

        foreach (var mid in mids)
        {
            maximumScore = Math.Max(maximumScore, GetScoreForMID(frameScores, mid));
        }

        return maximumScore;
    }

    /// <summary>
    /// Works in place on the aggregated list and removes at most one entry, the first broad
    /// representative. Only the confidences of frame detections are read.
    /// </summary>
    private static void RemoveAmbiguousBroadExplosionAggregation(
        List<DetectedSound> aggregatedSounds,
        IReadOnlyList<DetectedSound> allFrameDetections)
    {
        var broadExplosionEvidenceMids = new[]
        {
            "/m/07qqyl4", // Bang
            "/m/014zdl"   // Explosion
        };

        var specificExplosiveEvidenceMids = new[]
        {
            "/m/032s66", // Explosion
            "/m/0_1c",   // Gunfire
            "/m/0g6b5",  // Single Gunshot or explosion
            "/g/122z_qxw" // Shot
        };

        // Only the first broad gunshot_explosion entry in list order is considered. MIDs are
        // compared with ordinal string comparison.
        var broadExplosionRepresentative = aggregatedSounds.FirstOrDefault(sound =>
            sound.Category == "gunshot_explosion" &&
            broadExplosionEvidenceMids.Contains(sound.MID, StringComparer.Ordinal));

        var impactRepresentative = aggregatedSounds.FirstOrDefault(sound =>
            sound.Category == "impact_crash");

        // Nothing is removed unless a broad explosion entry and an impact entry are both present
        // in the aggregated output.
        if (broadExplosionRepresentative == null || impactRepresentative == null)
            return;

        // Takes the highest confidence among specific explosive frame detections. DefaultIfEmpty
        // turns "no such frame" into 0, which stays below 0.65 and so gives false.
        var hasExactExplosiveFrame = allFrameDetections
            .Where(sound =>
                sound.Category == "gunshot_explosion" &&
                specificExplosiveEvidenceMids.Contains(sound.MID, StringComparer.Ordinal))
            .Select(sound => sound.Confidence)
            .DefaultIfEmpty(0f)
            .Max() >= 0.65f;

        // True when the explosion representative exceeds impact by 0.35 or more, e.g. 0.85
        // against 0.5.
        var explosionIsMateriallyStronger =
            broadExplosionRepresentative.Confidence >=
                impactRepresentative.Confidence + 0.35f;

        // Keep the representative for an exact explosion/gunfire case, or when it materially
        // outweighs the impact representative; otherwise a bang/explosion-only clip is
        // indistinguishable from boom, slam, impact, or collision labels.
        if (!hasExactExplosiveFrame && !explosionIsMateriallyStronger)
            aggregatedSounds.Remove(broadExplosionRepresentative);
    }

    /// <summary>
    /// Parse a CSV line handling quoted fields.
    /// </summary>
    private string[] ParseCsvLine(string line)
    {
        // A quote toggles quoted mode and is itself dropped, so commas inside quotes stay in the
        // field. For example, 5,/m/x,"Gunshot, gunfire" gives three fields, the last being
        // "Gunshot, gunfire". A doubled quote toggles twice and leaves no quote character.
        var result = new List<string>();
        var current = new System.Text.StringBuilder();
        var inQuotes = false;
        
        foreach (var c in line)
        {
            if (c == '"')
            {
                inQuotes = !inQuotes;
            }
            else if (c == ',' && !inQuotes)
            {
                // Each field is trimmed, so spaces around the separating commas are removed.
                result.Add(current.ToString().Trim());
                current.Clear();
            }
            else
            {
                current.Append(c);
            }
        }
        
        // The last field is added after the loop. An empty line therefore yields one empty field,
        // and a trailing comma yields a trailing empty field.
        result.Add(current.ToString().Trim());
        return result.ToArray();
    }
}
