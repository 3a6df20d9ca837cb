/*
 * Runs a Darknet YOLO network through OpenCV's DNN module on raw BGRA frames and returns labelled,
 * non-max-suppressed boxes. InitializeAsync resolves a model from ObjectDetectionModelRegistry. It
 * has YoloModelManager download any missing weights, config and names files, then loads the class
 * names and the network. DetectObjectsAsync initializes with the default model on first use. It
 * then shares _net, _classNames and _currentModel with initialization. The class names are indexed
 * by the class id the network reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using OpenCvSharp;
using OpenCvSharp.Dnn;

namespace EvvaZa.Core;

public class ObjectDetectionService : IObjectDetectionService, IDisposable
{
    private Net? _net;
    private string[]? _classNames;
    private bool _isInitialized;
    private IObjectDetectionModel? _currentModel;

    public async Task InitializeAsync(string? modelId = null)
    {
        // An unknown modelId falls back to the default model rather than failing.
        var model = string.IsNullOrEmpty(modelId) ? ObjectDetectionModelRegistry.GetDefaultModel() : ObjectDetectionModelRegistry.GetModel(modelId) ?? ObjectDetectionModelRegistry.GetDefaultModel();

        // Calling again with a different model loads that model's files and network over the
        // current state.
        if (_isInitialized)
        {
            // If already initialized with the same model, skip; otherwise, re-initialize for new model
            if (_currentModel?.Id == model.Id)
                return;
        }

        try
        {
            Logging.Info("Initializing ObjectDetectionService");

            // Check if OpenCV is available
            try
            {
                // Allocating a 1×1 Mat forces the native OpenCV library to load. A missing runtime
                // then fails here with a clear InvalidOperationException instead of deep inside
                // the DNN calls.
                using var testMat = new Mat(1, 1, MatType.CV_8UC1);
                Logging.Debug("OpenCV library loaded successfully");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Failed to load OpenCV: {ex}");
                throw new InvalidOperationException("OpenCV library not loaded properly. Make sure OpenCvSharp4 and runtime packages are installed.", ex);
            }

            await YoloModelManager.EnsureModelFilesExistAsync(model);

            var modelPath = YoloModelManager.GetModelPath(model);
            var configPath = YoloModelManager.GetConfigPath(model);
            var classesPath = YoloModelManager.GetClassesPath(model);

            Logging.Debug($"Model path: {Path.GetFullPath(modelPath)}");
            Logging.Debug($"Config path: {Path.GetFullPath(configPath)}");
            Logging.Debug($"Classes path: {Path.GetFullPath(classesPath)}");

            _classNames = await YoloModelManager.LoadClassNamesAsync(model);
            Logging.Debug($"Loaded {_classNames.Length} class names");

            _currentModel = model;

            Logging.Debug("Loading DNN model...");
            // ReadNetFromDarknet takes the .cfg first and the .weights second.
            _net = CvDnn.ReadNetFromDarknet(configPath, modelPath);
            if (_net != null)
            {
                _net.SetPreferableBackend(Backend.OPENCV);
                _net.SetPreferableTarget(Target.CPU);
            }

            _isInitialized = true;
            Logging.Info($"ObjectDetectionService initialized successfully with model: {model.Name}");
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error($"Failed to initialize ObjectDetectionService: {ex}");
            Logging.Error(ex);
            // On any failure, _isInitialized is left false and the exception is rethrown. The next
            // DetectObjectsAsync call will retry initialization.
            _isInitialized = false;
            throw;
        }
    }

    public async Task<List<DetectedObject>> DetectObjectsAsync(byte[] imageData, int width, int height, double confidenceThreshold = 0.5)
    {
        // Exceptions from this lazy initialization propagate to the caller. The try block below
        // catches only detection errors.
        if (!_isInitialized)
            await InitializeAsync();

        if (!_isInitialized || _net == null)
            return new List<DetectedObject>();

        var detections = new List<DetectedObject>();

        try
        {
            // Assuming imageData is in BGRA format
            using var image = Mat.FromPixelData(height, width, MatType.CV_8UC4, imageData);
            // imageData must hold height × width × 4 bytes in BGRA order. The alpha channel is
            // dropped because the network expects three channels.
            using var imageBgr = new Mat();
            Cv2.CvtColor(image, imageBgr, ColorConversionCodes.BGRA2BGR);

            // Create blob from image
            var inputSize = new Size(_currentModel?.InputWidth ?? 416, _currentModel?.InputHeight ?? 416);
            // Pixels are scaled to 0–1 and the frame is resized to the model input size, 416×416
            // if no model is set. swapRB=true turns BGR into RGB, and crop=false stretches the
            // frame instead of cropping it.
            using var blob = CvDnn.BlobFromImage(imageBgr, 1.0 / 255.0, inputSize, new Scalar(0, 0, 0), true, false);
            _net.SetInput(blob);

            // Get output layer names
            var outNames = _net.GetUnconnectedOutLayersNames().Where(name => name != null).Cast<string>();
            var outs = new Mat[outNames.Count()];
            for (int i = 0; i < outNames.Count(); i++)
                outs[i] = new Mat();

            _net.Forward(outs, outNames);

            // Parse detections
            var classIds = new List<int>();
            var confidences = new List<float>();
            var boxes = new List<Rect>();

            foreach (var output in outs)
            {
                // Each output row holds the normalized centre x, centre y, width and height, then
                // column 4, then one score per class from column 5. Column 4 is not read: the
                // confidence used is the best class score alone.
                for (int i = 0; i < output.Rows; i++)
                {
                    // MinMaxLoc over the class-score columns gives the highest score. maxLoc.X is
                    // that score's offset within the slice, which is the class index into
                    // _classNames.
                    Cv2.MinMaxLoc(output.Row(i).ColRange(5, output.Cols), out _, out double confidence, out _, out Point maxLoc);
                    // The comparison is strict, so a score exactly equal to the threshold is
                    // rejected.
                    if (confidence > confidenceThreshold)
                    {
                        int centerX = (int)(output.At<float>(i, 0) * width);
                        int centerY = (int)(output.At<float>(i, 1) * height);
                        int boxWidth = (int)(output.At<float>(i, 2) * width);
                        int boxHeight = (int)(output.At<float>(i, 3) * height);
                        // Converts the centre to a top-left corner in source-frame pixels. For a
                        // 640×480 frame with row values 0.5, 0.5, 0.2, 0.4: centre (320, 240),
                        // size 128×192, corner (256, 144). Boxes are not clamped, so x or y can be
                        // negative near an edge.
                        int x = centerX - boxWidth / 2;
                        int y = centerY - boxHeight / 2;

                        classIds.Add(maxLoc.X);
                        confidences.Add((float)confidence);
                        boxes.Add(new Rect(x, y, boxWidth, boxHeight));
                    }
                }
            }

            // Apply NMS
            CvDnn.NMSBoxes(boxes, confidences, (float)confidenceThreshold, 0.4f, out int[] indices);

            foreach (int i in indices)
            {
                var box = boxes[i];
                var classId = classIds[i];
                var confidence = confidences[i];

                var detectedObject = new DetectedObject
                {
                    ObjectType = classId < (_classNames?.Length ?? 0) ? _classNames![classId] : "unknown",
                    Confidence = confidence,
                    BoundingBox = new System.Drawing.Rectangle(box.X, box.Y, box.Width, box.Height)
                };

                detections.Add(detectedObject);
            }

            foreach (var output in outs)
                output?.Dispose();
        }
        catch (Exception ex)
        {
            // Detection errors are logged, not thrown. The caller gets whatever was collected
            // before the failure, normally an empty list.
            Logging.Debug(ex);
            Logging.Error($"Error during object detection: {ex}");
            Logging.Error(ex.ToString());
        }

        return detections;
    }

    public void Dispose()
    {
        _net?.Dispose();
    }
}
