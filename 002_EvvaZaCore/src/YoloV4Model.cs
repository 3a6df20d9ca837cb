/*
 * Describes the full YOLOv4 detector: its registry Id, download sources, and file names within its
 * own Id-named folder. It sets a 608×608 network input, which ObjectDetectionService uses as the
 * blob size. The names file shares its name with the tiny model's, but each model keeps a separate
 * copy.
 */
namespace EvvaZa.Core;

public class YoloV4Model : YoloCocoModelBase
{
    public override string Id => "yolov4";
    public override string Name => "YOLOv4";
    public override string Description => "Full YOLOv4 model - High accuracy, slower performance";
    public override string WeightsUrl => "https://models.example/Deployment/ObjectDetection/yolov4/yolov4.weights";
    public override string ConfigUrl => "https://models.example/Deployment/ObjectDetection/yolov4/yolov4.cfg";
    public override string NamesUrl => "https://models.example/Deployment/ObjectDetection/yolov4/coco.names";
    public override string WeightsFileName => "yolov4.weights";
    public override string ConfigFileName => "yolov4.cfg";
    public override string NamesFileName => "coco.names";
    public override int InputWidth => 608;
    public override int InputHeight => 608;
    public override ObjectModelPerformance Performance => ObjectModelPerformance.Accurate;
}
