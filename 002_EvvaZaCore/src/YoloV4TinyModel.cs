/*
 * Describes the lightweight YOLOv4-tiny detector. Its Id "yolov4-tiny" is the one
 * ObjectDetectionModelRegistry.GetDefaultModel selects, so it is used whenever no valid model id
 * is given. Its 416×416 input matches the size ObjectDetectionService falls back to when no model
 * is set.
 */
namespace EvvaZa.Core;

public class YoloV4TinyModel : YoloCocoModelBase
{
    public override string Id => "yolov4-tiny";
    public override string Name => "YOLOv4-tiny";
    public override string Description => "Lightweight YOLOv4 model - Fast performance, suitable for real-time detection";
    public override string WeightsUrl => "https://models.example/Deployment/ObjectDetection/yolov4-tiny/yolov4-tiny.weights";
    public override string ConfigUrl => "https://models.example/Deployment/ObjectDetection/yolov4-tiny/yolov4-tiny.cfg";
    public override string NamesUrl => "https://models.example/Deployment/ObjectDetection/yolov4-tiny/coco.names";
    public override string WeightsFileName => "yolov4-tiny.weights";
    public override string ConfigFileName => "yolov4-tiny.cfg";
    public override string NamesFileName => "coco.names";
    public override int InputWidth => 416;
    public override int InputHeight => 416;
    public override ObjectModelPerformance Performance => ObjectModelPerformance.Fast;
}
