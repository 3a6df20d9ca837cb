using EvvaZa.Core;
using Google.Protobuf;
using NAudio.Wave;

namespace EvvaZa.Core.Tests;

/// <summary>
/// Motion, object and audio detection through the core's own services. The object model is a tiny
/// Darknet network written by the test where YoloModelManager looks first; the YAMNet files are
/// written where AudioModelManager looks, and TensorFlow is a stand-in that can run no model.
/// </summary>
public class DetectionTests
{
    public DetectionTests() => CoreFixture.InitializeCore();

    /// <summary>An opaque black BGRA frame with a white square (in pixels: left, top, size).</summary>
    private static byte[] FrameWithSquare(int width, int height, int left, int top, int size)
    {
        var frame = new byte[width * height * 4];
        for (var y = 0; y < height; y++)
        for (var x = 0; x < width; x++)
        {
            var i = (y * width + x) * 4;
            var inside = x >= left && x < left + size && y >= top && y < top + size;
            frame[i] = frame[i + 1] = frame[i + 2] = inside ? (byte)255 : (byte)0;
            frame[i + 3] = 255;
        }
        return frame;
    }

    [Fact]
    public async Task MotionIsDetectedBetweenDifferingFramesAndNotBetweenEqualOnes()
    {
        using var service = new MotionDetectionService();
        var detected = new List<MotionDetectedEventArgs>();
        service.MotionDetected += (_, e) => detected.Add(e);
        var dark = FrameWithSquare(64, 48, 0, 0, 0);
        var square = FrameWithSquare(64, 48, 8, 8, 24);

        await service.ProcessFrameAsync(square, 64, 48); // not started: ignored, no baseline
        await service.StartAsync("test source");
        await service.ProcessFrameAsync(dark, 64, 48);
        await service.ProcessFrameAsync(dark, 64, 48);
        Assert.Empty(detected);

        await service.ProcessFrameAsync(square, 64, 48);
        var motion = Assert.Single(detected);
        Assert.Equal(24.0 * 24 / (64 * 48), motion.MotionLevel, 3);
        Assert.Equal(motion.MotionLevel, Assert.Single(service.MotionLog).MotionLevel);

        await service.ProcessFrameAsync(square, 64, 48);
        Assert.Single(detected);
        await service.StopAsync();
        Assert.False(service.IsRunning);
    }

    /// <summary>
    /// One 32×32 max pool, then a 1×1 convolution whose objectness and class logits are
    /// 10·(R+G+B) − 15: bright cells hold a "person", dark ones nothing.
    /// </summary>
    private static void WriteTinyDarknetModel(IObjectDetectionModel model)
    {
        File.WriteAllText(YoloModelManager.GetConfigPath(model), """
            [net]
            width=416
            height=416
            channels=3

            [maxpool]
            size=32
            stride=32

            [convolutional]
            filters=6
            size=1
            stride=1
            pad=0
            activation=linear

            [yolo]
            mask=0
            anchors=64,64
            classes=1
            num=1
            """);
        File.WriteAllLines(YoloModelManager.GetClassesPath(model), ["person"]);

        using var weights = new BinaryWriter(File.Create(YoloModelManager.GetModelPath(model)));
        weights.Write(0); weights.Write(2); weights.Write(0); weights.Write(0L); // version 0.2.0, seen
        float[] biases = [0, 0, 0, 0, -15, -15];
        foreach (var bias in biases) weights.Write(bias);
        for (var filter = 0; filter < 6; filter++)
        for (var channel = 0; channel < 3; channel++)
            weights.Write(filter >= 4 ? 10f : 0f);
    }

    [Fact]
    public async Task ObjectDetectionFindsTheBrightSquareWithTheTestModel()
    {
        var model = ObjectDetectionModelRegistry.GetDefaultModel();
        WriteTinyDarknetModel(model);

        using var service = new ObjectDetectionService();
        // A small square lights one cell of the 13×13 grid.
        var frame = FrameWithSquare(416, 416, 276, 100, 8);
        var detections = await service.DetectObjectsAsync(frame, 416, 416, 0.5);

        var person = Assert.Single(detections);
        Assert.Equal("person", person.ObjectType);
        Assert.True(person.Confidence > 0.9);
        Assert.InRange(person.BoundingBox.X + person.BoundingBox.Width / 2, 256, 320);
        Assert.InRange(person.BoundingBox.Y + person.BoundingBox.Height / 2, 96, 160);
        Assert.Empty(await service.DetectObjectsAsync(FrameWithSquare(416, 416, 0, 0, 0), 416, 416, 0.5));

        var objects = await ObjectFilterHelper.GetDetectableObjectsWithDefaultsAsync(model.Id);
        Assert.Equal("Person", Assert.Single(objects).Category);
        Assert.Single(ObjectFilterHelper.FilterDetectionResults(detections, ObjectFilterHelper.GetEnabledClassNames(objects)));
    }

    private static byte[] Message(params (int Field, object Value)[] fields)
    {
        using var buffer = new MemoryStream();
        var output = new CodedOutputStream(buffer);
        foreach (var (field, value) in fields)
        {
            output.WriteTag(field, WireFormat.WireType.LengthDelimited);
            if (value is string text) output.WriteString(text);
            else output.WriteBytes(ByteString.CopyFrom((byte[])value));
        }
        output.Flush();
        return buffer.ToArray();
    }

    /// <summary>The YAMNet files, so nothing is downloaded: labels, variables and a SavedModel with its serving signature.</summary>
    private static void WriteYamnetFiles(IAudioDetectionModel model)
    {
        var directory = AudioModelManager.GetModelDirectory(model);
        File.WriteAllLines(AudioModelManager.GetLabelsPath(model),
            ["index,mid,display_name", "0,/m/09x0r,Speech", "1,/m/07rn7sz,\"Glass, shatter\""]);
        foreach (var file in model.AdditionalFiles.Keys)
            File.WriteAllBytes(Path.Combine(directory, file), []);

        byte[] Tensor(string name) => Message((1, name));
        var signature = Message(
            (1, Message((1, "waveform"), (2, Tensor("serving_default_waveform:0")))),
            (2, Message((1, "scores"), (2, Tensor("StatefulPartitionedCall:0")))));
        var metaGraph = Message((1, Message((4, "serve"))), (5, Message((1, "serving_default"), (2, signature))));
        File.WriteAllBytes(AudioModelManager.GetModelPath(model), Message((2, metaGraph)));
    }

    [Fact]
    public async Task AudioDetectionReadsTheWavAndEndsInTheModelUnavailablePath()
    {
        var model = AudioDetectionModelRegistry.GetDefaultModel();
        WriteYamnetFiles(model);
        Assert.Equal(("serving_default", "serving_default_waveform:0", "StatefulPartitionedCall:0"),
            TensorFlowModelLoader.ResolveSavedModelTensorNames(AudioModelManager.GetModelDirectory(model)));

        var wav = Path.Combine(CoreFixture.DataDirectory, "tone.wav");
        using (var writer = new WaveFileWriter(wav, WaveFormat.CreateIeeeFloatWaveFormat(44100, 2)))
        {
            var samples = Enumerable.Range(0, 2 * 44100).SelectMany(i => Enumerable.Repeat(0.5f * MathF.Sin(2 * MathF.PI * 440 * i / 44100), 2)).ToArray();
            writer.WriteSamples(samples, 0, samples.Length);
        }

        // The file is decoded, mixed down and resampled; the model then cannot be loaded.
        using var service = new AudioDetectionService();
        var error = await Assert.ThrowsAnyAsync<Exception>(() => service.DetectInFileAsync(wav));
        Assert.Equal("Failed to load TensorFlow model", error.Message);
        Assert.False(service.IsInitialized);

        // The camera manager hands the same failure back and does not keep the device.
        var device = GlobalShelf.GetFromShelf<IDeviceFactory>().Create();
        device.CustomName = "audio camera";
        device.DeviceStreams = new List<IDeviceStream> { GlobalShelf.GetFromShelf<IDeviceStreamFactory>().Create(wav) };
        device.DefaultDeviceStream = device.DeviceStreams[0];
        using var manager = new CameraAudioDetectionManager();
        error = await Assert.ThrowsAnyAsync<Exception>(() => manager.StartAudioDetectionAsync(device));
        Assert.Equal("Failed to load TensorFlow model", error.Message);
        Assert.False(manager.IsMonitoringDevice(device.Identifier.ToString()));

        // A failed start leaves the extractor stopped, so a second start tries again.
        var extractor = new FFmpegAudioExtractor(device, service);
        await Assert.ThrowsAnyAsync<Exception>(() => extractor.StartExtractionAsync());
        error = await Assert.ThrowsAnyAsync<Exception>(() => extractor.StartExtractionAsync());
        Assert.Equal("Failed to load TensorFlow model", error.Message);
    }

    [Fact]
    public void SecurityRelevantClassesComeFromTheModelLabels()
    {
        WriteYamnetFiles(AudioDetectionModelRegistry.GetDefaultModel());
        Assert.Equal(["Glass, shatter"], AudioDetectionModelRegistry.GetSecurityRelevantClasses());
    }

    [Fact]
    public void StoredAudioCategoriesReplaceTheDefaults()
    {
        var stored = GeneralSerializer.Instance.Serialize(new AudioDetectionSettings { EnabledCategories = ["glass_break"] });
        Assert.Equal(["glass_break"], GeneralSerializer.Instance.Deserialize<AudioDetectionSettings>(stored).EnabledCategories);
    }
}
