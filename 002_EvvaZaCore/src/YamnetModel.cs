/*
 * Supplies a classifier's fixed metadata: identifiers, remote file locations, local file names, a
 * 16 kHz sample rate, 0.96 s frames and 521 classes. It creates a new YamnetClassificationManager
 * every time one is requested. Both label methods build a new manager and load labels into it, so
 * nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvvaZa.Core;

/// <summary>
/// YAMNet audio classification model implementation.
/// YAMNet is Google's audio classification model trained on 521 audio classes.
/// Model file: saved_model.pb
/// </summary>
public class YamnetModel : IAudioDetectionModel
{
    public string Id => "yamnet-v1";
    
    public string Name => "YAMNet v1";
    
    public string Description => "Google's YAMNet - 521 audio classes, optimized for security events";
    
    public string ModelUrl => "https://models.example/Deployment/AudioDetection/yamnet-v1/saved_model.pb";
    
    public string LabelsUrl => "https://models.example/Deployment/AudioDetection/yamnet-v1/assets/yamnet_class_map.csv";

    /// <summary>
    /// A new dictionary is built on every access. Keys are paths relative to the model directory,
    /// and values are their download locations.
    /// </summary>
    public Dictionary<string, string> AdditionalFiles => new()
    {
        ["variables/variables.data-00000-of-00001"] = "https://models.example/Deployment/AudioDetection/yamnet-v1/variables/variables.data-00000-of-00001",
        ["variables/variables.index"] = "https://models.example/Deployment/AudioDetection/yamnet-v1/variables/variables.index"
    };
    
    public string ModelFileName => "saved_model.pb";
    
    public string LabelsFileName => "assets/yamnet_class_map.csv";
    
    public int SampleRate => 16000;
    
    public float FrameDuration => 0.96f; // 15360 samples at 16kHz
    
    public int NumClasses => 521;
    
    public AudioModelPerformance Performance => AudioModelPerformance.Balanced;
    
    public IAudioClassificationManager CreateClassificationManager()
    {
        return new YamnetClassificationManager();
    }
    
    public async Task<List<DetectableSound>> GetDetectableSoundsAsync()
    {
        return await CreateClassificationManager().LoadDetectableSoundsAsync(this);
    }
    
    public List<string> GetSecurityRelevantClasses()
    {
        // Load the classes into the new manager before querying it.
        var manager = CreateClassificationManager();
        // Blocks the calling thread until the load, run on the thread pool, finishes. A failed
        // load gives an empty sound list, so the result below is empty and no exception is raised.
        Task.Run(() => manager.LoadDetectableSoundsAsync(this)).GetAwaiter().GetResult();
        // Must query the same manager that was just loaded; a fresh manager from
        // CreateClassificationManager would have empty lookups and return no names.
        return manager.GetSecurityRelevantClasses();
    }
}
