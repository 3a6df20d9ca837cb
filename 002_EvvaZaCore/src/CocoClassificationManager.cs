using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvvaZa.Core;

/// <summary>
/// Turns the COCO class names of a YOLO model into detectable objects with a category and the
/// default whitelist.
/// </summary>
public class CocoClassificationManager
{
    private static readonly string[] DefaultWhitelistedClasses = ["person", "bicycle", "car", "motorbike", "bus", "truck", "cat", "dog"];

    private static readonly Dictionary<string, string> Categories = new()
    {
        ["person"] = "Person",
        ["bicycle"] = "Vehicle / Transport",
        ["car"] = "Vehicle / Transport",
        ["motorbike"] = "Vehicle / Transport",
        ["aeroplane"] = "Vehicle / Transport",
        ["bus"] = "Vehicle / Transport",
        ["train"] = "Vehicle / Transport",
        ["truck"] = "Vehicle / Transport",
        ["boat"] = "Vehicle / Transport",
        ["bird"] = "Animal",
        ["cat"] = "Animal",
        ["dog"] = "Animal",
        ["horse"] = "Animal",
        ["sheep"] = "Animal",
        ["cow"] = "Animal",
        ["elephant"] = "Animal",
        ["bear"] = "Animal",
        ["zebra"] = "Animal",
        ["giraffe"] = "Animal"
    };

    /// <summary>
    /// Reads the model's names file (downloading the model files when it is missing); objects
    /// start disabled.
    /// </summary>
    public async Task<List<DetectableObject>> LoadDetectableObjectsAsync(IObjectDetectionModel model)
    {
        var classNames = await YoloModelManager.LoadClassNamesAsync(model);
        return classNames
            .Select((className, index) => new DetectableObject
            {
                Index = index,
                ClassName = className,
                Category = Categories.GetValueOrDefault(className, "Other"),
                IsInDefaultWhitelist = DefaultWhitelistedClasses.Contains(className)
            })
            .ToList();
    }

    public List<string> GetDefaultWhitelistedClasses() => DefaultWhitelistedClasses.ToList();
}
