using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvvaZa.Core;

/// <summary>
/// An object detection model: where its Darknet files come from and are stored, its input size,
/// and the objects it can detect.
/// </summary>
public interface IObjectDetectionModel
{
    string Id { get; }
    string Name { get; }
    string Description { get; }
    string WeightsUrl { get; }
    string ConfigUrl { get; }
    string NamesUrl { get; }
    string WeightsFileName { get; }
    string ConfigFileName { get; }
    string NamesFileName { get; }
    int InputWidth { get; }
    int InputHeight { get; }
    ObjectModelPerformance Performance { get; }
    Task<List<DetectableObject>> GetDetectableObjectsAsync();
    List<string> GetDefaultWhitelistedClasses();
}
