/*
 * Shared base for the YOLO models that use COCO classes. Subclasses supply only identity, download
 * and file-name metadata, input size and performance tier. The detectable-object list and the
 * default whitelist both come from a CocoClassificationManager owned by each instance. The object
 * list is loaded for this model by passing the model itself in.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public abstract class YoloCocoModelBase : IObjectDetectionModel
{
    private readonly CocoClassificationManager _classificationManager = new();

    public abstract string Id { get; }
    public abstract string Name { get; }
    public abstract string Description { get; }
    public abstract string WeightsUrl { get; }
    public abstract string ConfigUrl { get; }
    public abstract string NamesUrl { get; }
    public abstract string WeightsFileName { get; }
    public abstract string ConfigFileName { get; }
    public abstract string NamesFileName { get; }
    public abstract int InputWidth { get; }
    public abstract int InputHeight { get; }
    public abstract ObjectModelPerformance Performance { get; }

    public virtual async Task<List<DetectableObject>> GetDetectableObjectsAsync()
    {
        return await _classificationManager.LoadDetectableObjectsAsync(this);
    }

    public virtual List<string> GetDefaultWhitelistedClasses()
    {
        return _classificationManager.GetDefaultWhitelistedClasses();
    }
}
