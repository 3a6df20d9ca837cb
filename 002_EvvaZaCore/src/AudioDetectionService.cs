/*
 * Detects sound events in 16-bit PCM audio by converting it to 16 kHz mono float samples, cutting
 * it into 15360-sample frames, scoring each frame with a loaded TensorFlow model and mapping the
 * scores to sounds from a classification manager. InitializeAsync must succeed first, and
 * DetectInStreamAsync calls it lazily, because it picks the model, loads the detectable sounds and
 * enabled categories, and creates the model loader that every frame goes through. Stream and file
 * detection merge per-frame hits into one result, update shared statistics and raise events.
 * Continuous detection instead buffers pushed audio under a lock and reports each frame separately
 * through a callback. The enabled-category list filters every path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace EvvaZa.Core
{
    /// <summary>
    /// Main service for audio event detection using TensorFlow.
    /// </summary>
    public class AudioDetectionService : IAudioDetectionService, IDisposable
    {
        /// <summary>
        /// Created fresh on each model load, after the previous one is disposed. It is null before
        /// initialization and after Dispose, and in that state ProcessFrameAsync returns empty
        /// results.
        /// </summary>
        private TensorFlowModelLoader _modelLoader;
        private IAudioDetectionModel _currentModel;
        /// <summary>
        /// Maps a class index to its detectable sound and refines per-frame and aggregated
        /// detections. It is replaced on every model initialization.
        /// </summary>
        private IAudioClassificationManager _classificationManager;
        /// <summary>
        /// Holds mono samples pushed during continuous detection until a full frame is available.
        /// It is only read or changed while _bufferLock is held.
        /// </summary>
        private readonly Queue<float> _audioBuffer = new Queue<float>();
        private bool _isInitialized;
        private bool _disposed;
        private readonly object _bufferLock = new object();

        // Constants for audio processing
        private const int TARGET_SAMPLE_RATE = 16000;
        /// <summary>
        /// Turns a frame index into seconds for StartTime, Duration and TimeOffset, e.g. frame 3
        /// starts at 2.88 s.
        /// </summary>
        private const float FRAME_DURATION = 0.96f; // 0.96 seconds per frame
        private const int FRAME_SAMPLES = 15360; // 16000 * 0.96
        /// <summary>
        /// Samples carried from the end of one continuous-detection frame into the next. At 16 kHz,
        /// 4800 samples is 0.3 s, so each following frame needs 10560 fresh samples.
        /// </summary>
        private const int OVERLAP_SAMPLES = 4800;

        /// <summary>
        /// Linked to the caller's token, so the caller, StopContinuousDetectionAsync or Dispose can
        /// each end the background loop. Each call to StartContinuousDetectionAsync overwrites it.
        /// </summary>
        private CancellationTokenSource _continuousDetectionCts;

        // Statistics
        private readonly AudioDetectionStatistics _statistics = new AudioDetectionStatistics();
        /// <summary>
        /// A sound must belong to one of these categories before it can be reported. The list is
        /// filled from enabled detectable sounds at initialization and can be replaced through
        /// SetEnabledCategories. Contains uses default string equality, so matching is
        /// case-sensitive.
        /// </summary>
        private readonly List<string> _enabledCategories = new List<string>();

        /// <summary>
        /// Raised once per DetectInStreamAsync call that ends with at least one merged detection.
        /// Continuous detection does not raise it.
        /// </summary>
        public event EventHandler<AudioDetectedEventArgs> AudioDetected;
        /// <summary>
        /// Raised after AudioDetected, carrying the first security sound of the merged result, and
        /// only when that result is flagged security-relevant.
        /// </summary>
        public event EventHandler<SecurityAudioEventArgs> SecurityEventDetected;

        public bool IsInitialized => _isInitialized;
        public IAudioDetectionModel CurrentModel => _currentModel;

        /// <summary>
        /// Initializes the service with the default or specified model.
        /// </summary>
        public async Task InitializeAsync(string modelId = null)
        {
            // The default model is resolved up front, so a null or empty modelId and an unknown id
            // both end up on it.
            var defaultModel = AudioDetectionModelRegistry.GetDefaultModel();
            var targetModelId = string.IsNullOrEmpty(modelId) ? defaultModel.Id : modelId;

            // Re-initializing with the model that is already loaded does nothing. Any other id
            // reloads everything: the model, classification manager, loader and enabled
            // categories.
            if (_isInitialized)
            {
                var alreadyLoadedTargetModel = _currentModel?.Id == targetModelId;
                if (alreadyLoadedTargetModel)
                {
                    return;
                }
            }

            try
            {
                Logging.Info($"Initializing AudioDetectionService with model: {modelId ?? "default"}");

                // Get the specified model or default
                _currentModel = targetModelId == defaultModel.Id
                    ? defaultModel
                    : AudioDetectionModelRegistry.GetModel(targetModelId) ?? defaultModel;

                // Ensure model files are downloaded
                await AudioModelManager.EnsureModelFilesExistAsync(_currentModel);

                // Create classification manager for the model
                _classificationManager = _currentModel.CreateClassificationManager();
                // The sounds loaded here are applied as enabled categories only after the
                // TensorFlow model loads, so a failed load leaves the previous category list in
                // place.
                var detectableSounds = await _classificationManager.LoadDetectableSoundsAsync(_currentModel);

                // Load TensorFlow model
                await LoadTensorFlowModelAsync();
                ApplyDefaultEnabledCategories(detectableSounds);

                // Set last, so a failure at any earlier step leaves the service uninitialized and
                // the next DetectInStreamAsync call retries the whole sequence.
                _isInitialized = true;
                Logging.Info($"AudioDetectionService initialized successfully with {_currentModel.Name}");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Failed to initialize AudioDetectionService: {ex}");
                // The flag is cleared even if an earlier model had loaded, so the next detection
                // call reinitializes with the default model.
                _isInitialized = false;
                throw;
            }
        }

        /// <summary>
        /// Loads the TensorFlow model for inference.
        /// </summary>
        private async Task LoadTensorFlowModelAsync()
        {
            try
            {
                // The directory is loaded as a SavedModel path. InitializeAsync has already
                // ensured its files exist before this runs.
                var modelPath = AudioModelManager.GetModelDirectory(_currentModel);

                // The previous loader is disposed before it is replaced, so switching models
                // releases the old one.
                _modelLoader?.Dispose();
                _modelLoader = new TensorFlowModelLoader();

                // Load the SavedModel
                if (!await _modelLoader.LoadSavedModelAsync(modelPath))
                {
                    // A false return is turned into an exception, which the catch below logs and
                    // InitializeAsync rethrows.
                    throw new Exception("Failed to load TensorFlow model");
                }

                // Warm up the model with a dummy inference
                await WarmUpModelAsync();

                Logging.Debug("TensorFlow model loaded successfully");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Failed to load TensorFlow model: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Warms up the model with a dummy inference to optimize performance.
        /// </summary>
        private async Task WarmUpModelAsync()
        {
            try
            {
                // Create a dummy frame (0.96 seconds of silence at 16kHz)
                float[] dummyFrame = new float[FRAME_SAMPLES];

                // Run a dummy inference
                if (_modelLoader != null)
                {
                    // The array is zero-filled by the runtime, so this is silence of exactly the
                    // frame length the real detection path uses.
                    await _modelLoader.RunInferenceAsync(dummyFrame);
                }

                Logging.Debug("Model warm-up completed");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // A warm-up failure is only logged, so LoadTensorFlowModelAsync still completes
                // and initialization carries on.
                Logging.Warning($"Model warm-up failed: {ex}");
                // Non-fatal error, continue
            }
        }

        /// <summary>
        /// Detects sounds in audio stream.
        /// </summary>
        public async Task<AudioDetectionResult> DetectInStreamAsync(byte[] audioData, int sampleRate, int channels, float confidenceThreshold = 0.5f)
        {
            // Lazy initialization always uses the default model. An exception thrown here is
            // outside the try below and reaches the caller.
            if (!_isInitialized)
            {
                await InitializeAsync();
            }

            // The timing covers conversion, resampling, inference and aggregation, but not lazy
            // initialization.
            var stopwatch = Stopwatch.StartNew();

            try
            {
                // Convert to mono and resample to the model rate
                float[] monoAudio = ConvertToMono(audioData, channels);
                // As an example, one second of 44.1 kHz stereo is 176400 bytes, which becomes
                // 44100 mono samples and then about 16000 after resampling.
                if (sampleRate != TARGET_SAMPLE_RATE)
                {
                    monoAudio = await ResampleAudioAsync(monoAudio, sampleRate, TARGET_SAMPLE_RATE);
                }

                var frames = ExtractFrames(monoAudio);
                var allResults = new List<AudioDetectionResult>();

                // Frames run one after another with their index, so each result carries its own
                // time offset. Frames with no detections are dropped before aggregation.
                foreach (var (frame, index) in frames.Select((f, i) => (f, i)))
                {
                    var frameResult = await ProcessFrameAsync(frame, index, confidenceThreshold);
                    if (frameResult.DetectedSounds.Any())
                    {
                        allResults.Add(frameResult);
                    }
                }

                // With no surviving frames the aggregate is an empty result, so no event is
                // raised, but statistics still count the call and its time.
                var result = AggregateResults(allResults);
                result.ProcessingTimeMs = stopwatch.ElapsedMilliseconds;
                UpdateStatistics(result);

                if (result.DetectedSounds.Any())
                {
                    // Handlers run synchronously before the result is returned to the caller.
                    AudioDetected?.Invoke(this, new AudioDetectedEventArgs(result));

                    if (result.HasSecurityRelevantSound)
                    {
                        var securitySound = result.GetSecuritySounds().FirstOrDefault();
                        if (securitySound != null)
                        {
                            SecurityEventDetected?.Invoke(this, new SecurityAudioEventArgs(result, securitySound));
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error during audio detection: {ex}");
                // Any failure in conversion, inference or aggregation yields an empty result with
                // the elapsed time instead of an exception. No event fires and statistics are not
                // updated.
                return new AudioDetectionResult { ProcessingTimeMs = stopwatch.ElapsedMilliseconds };
            }
        }

        /// <summary>
        /// Processes a single frame of audio.
        /// </summary>
        private async Task<AudioDetectionResult> ProcessFrameAsync(float[] frame, int frameIndex, float confidenceThreshold)
        {
            // Without a loaded model or classification manager, every frame reports nothing rather
            // than failing.
            if (_modelLoader == null || _classificationManager == null)
            {
                return new AudioDetectionResult { FrameNumber = frameIndex };
            }

            try
            {
                // RawScores keeps this unreduced output; only the per-class values derived below
                // are compared with thresholds.
                float[] scores = await _modelLoader.RunInferenceAsync(frame);
                if (scores == null || scores.Length == 0)
                {
                    Logging.Warning($"Audio inference returned no scores for frame {frameIndex}.");
                    return new AudioDetectionResult { FrameNumber = frameIndex };
                }

                // Without a current model the scores are used as they are. Otherwise they are
                // reduced using the model's class count, and index i below is treated as a class
                // index.
                var frameClasses = _currentModel == null
                    ? scores
                    : AudioInferenceScoreHelper.MeanAcrossFrames(scores, _currentModel.NumClasses);

                var detectedSounds = new List<DetectedSound>();

                // Process all detected classes
                for (int i = 0; i < frameClasses.Length; i++)
                {
                    // Indexes for which the manager returns null are skipped.
                    var sound = _classificationManager.GetSound(i);
                    // A sound passes this check if it is enabled or flagged security-relevant, but
                    // in either case its category must also be in the enabled list.
                    if (sound != null && (sound.IsEnabled || sound.IsSecurityRelevant))
                    {
                        // Skip if category is not enabled
                        if (!_enabledCategories.Contains(sound.Category))
                            continue;

                        // The stricter of the caller's threshold and the sound's own applies. With
                        // 0.5 requested and a default of 0.7, a score of 0.6 is not reported.
                        var threshold = Math.Max(confidenceThreshold, sound.DefaultThreshold);
                        if (frameClasses[i] >= threshold)
                        {
                            detectedSounds.Add(new DetectedSound
                            {
                                ClassName = sound.ClassName,
                                DisplayName = sound.DisplayName,
                                Confidence = frameClasses[i],
                                Category = sound.Category,
                                Timestamp = DateTime.Now,
                                StartTime = frameIndex * FRAME_DURATION,
                                Duration = FRAME_DURATION,
                                ClassIndex = i,
                                MID = sound.MID,
                                Priority = sound.Priority
                            });
                        }
                    }
                }

                // Refinement runs on the unsorted list and may change it before the sort and the
                // security check below.
                ApplyCategorySpecificFilters(frameClasses, detectedSounds);

                // Sort by confidence
                detectedSounds = detectedSounds.OrderByDescending(s => s.Confidence).ToList();

                // Determine if any detected sound is security-relevant
                string primaryCategory = detectedSounds.FirstOrDefault()?.Category;
                // Security relevance is judged from Priority, where Medium or above counts. This is
                // separate from the IsSecurityRelevant flag used above.
                bool hasSecurityRelevant = detectedSounds.Any(s => s.Priority >= SecurityPriority.Medium);

                return new AudioDetectionResult
                {
                    DetectedSounds = detectedSounds,
                    RawScores = scores,
                    FrameNumber = frameIndex,
                    TimeOffset = frameIndex * FRAME_DURATION,
                    HasSecurityRelevantSound = hasSecurityRelevant,
                    PrimaryCategory = primaryCategory
                };
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error processing frame {frameIndex}: {ex}");
                return new AudioDetectionResult { FrameNumber = frameIndex };
            }
        }

        /// <summary>
        /// Converts audio bytes to mono float array.
        /// </summary>
        private float[] ConvertToMono(byte[] audioData, int channels)
        {
            // Each sample takes two bytes per channel, so 1000 bytes of stereo give 250 mono
            // samples. A trailing partial sample is ignored.
            int samples = audioData.Length / (2 * channels);
            float[] mono = new float[samples];

            for (int i = 0; i < samples; i++)
            {
                if (channels == 1)
                {
                    // Already mono
                    short sample = BitConverter.ToInt16(audioData, i * 2);
                    // Dividing by 32768 maps the 16-bit range -32768..32767 onto -1 up to just
                    // below 1.
                    mono[i] = sample / 32768f;
                }
                else
                {
                    // Stereo - average the first two channels
                    short left = BitConverter.ToInt16(audioData, i * 2 * channels);
                    // Only the first two channels are read. The right sample starts two bytes
                    // after the left within each interleaved group.
                    short right = BitConverter.ToInt16(audioData, i * 2 * channels + 2);
                    // Dividing the sum by 65536 averages the two channels on the same -1..1 scale
                    // as the mono path, e.g. samples 16384 and 0 give 0.25.
                    mono[i] = (left + right) / 65536f;
                }
            }

            return mono;
        }

        /// <summary>
        /// Resamples audio to target sample rate.
        /// </summary>
        private async Task<float[]> ResampleAudioAsync(float[] input, int inputSampleRate, int outputSampleRate)
        {
            // Resampling runs on the thread pool, so a long buffer does not block the caller's
            // thread.
            return await Task.Run(() =>
            {
                // Wraps the array as a one-channel float source at the input rate.
                var provider = new FloatArrayProvider(input, inputSampleRate);
                var resampler = new WdlResamplingSampleProvider(provider, outputSampleRate);

                // The capacity is the expected output length. The product is computed in double so
                // large inputs do not overflow int, e.g. 44100 samples going from 44.1 kHz to 16
                // kHz reserve 16000.
                var output = new List<float>((int)Math.Ceiling((double)input.Length * outputSampleRate / inputSampleRate));
                var buffer = new float[16384];
                int read;
                // Reading stops when the resampler returns 0, which follows FloatArrayProvider
                // running out of samples.
                while ((read = resampler.Read(buffer)) > 0)
                {
                    for (int i = 0; i < read; i++)
                    {
                        output.Add(buffer[i]);
                    }
                }

                return output.ToArray();
            });
        }

        /// <summary>
        /// Extracts overlapping frames from audio.
        /// </summary>
        private List<float[]> ExtractFrames(float[] audio)
        {
            var frames = new List<float[]>();
            int hopSize = (int)(FRAME_SAMPLES * 0.5f); // 50% overlap

            // Empty audio yields no frames, so detection returns an empty aggregate.
            if (audio.Length == 0)
            {
                return frames;
            }

            // Input shorter than a frame is zero-padded to one full frame, e.g. 10000 samples
            // become one frame ending in 5360 zeros.
            if (audio.Length < FRAME_SAMPLES)
            {
                var paddedFrame = new float[FRAME_SAMPLES];
                Array.Copy(audio, paddedFrame, audio.Length);
                frames.Add(paddedFrame);
                return frames;
            }

            // The hop is 7680 and only full frames are taken. For example, 40000 samples give
            // frames starting at 0, 7680, 15360 and 23040, and the 1600 samples after 38400 fall
            // in no frame.
            for (int i = 0; i <= audio.Length - FRAME_SAMPLES; i += hopSize)
            {
                float[] frame = new float[FRAME_SAMPLES];
                Array.Copy(audio, i, frame, 0, FRAME_SAMPLES);
                frames.Add(frame);
            }

            return frames;
        }

        /// <summary>
        /// Aggregates results from multiple frames.
        /// </summary>
        private AudioDetectionResult AggregateResults(List<AudioDetectionResult> results)
        {
            if (!results.Any())
                return new AudioDetectionResult();

            // Merge detections, keeping highest confidence for each category
            var allDetections = results.SelectMany(r => r.DetectedSounds).ToList();
            // Only the most confident detection per category survives across all frames. The
            // merged list is then ordered by priority and then confidence, so its first entry sets
            // the primary category.
            var mergedDetections = allDetections
                .GroupBy(s => s.Category)
                .Select(g => g.OrderByDescending(s => s.Confidence).First())
                .OrderByDescending(s => s.Priority)
                .ThenByDescending(s => s.Confidence)
                .ToList();

            // All per-frame detections are passed alongside the merged list, so the manager can
            // consult the full set while refining the merged one.
            ApplyAggregatedCategoryFilters(mergedDetections, allDetections);

            // Security relevance is recomputed from the merged list after refinement, not taken
            // from the frame results.
            bool hasSecurityRelevant = mergedDetections.Any(s => s.Priority >= SecurityPriority.Medium);
            string primaryCategory = mergedDetections.FirstOrDefault()?.Category;

            // FrameNumber and TimeOffset come from the last frame that had any detections, which
            // need not be the last frame of the audio.
            return new AudioDetectionResult
            {
                DetectedSounds = mergedDetections,
                FrameNumber = results.Last().FrameNumber,
                TimeOffset = results.Last().TimeOffset,
                HasSecurityRelevantSound = hasSecurityRelevant,
                PrimaryCategory = primaryCategory
            };
        }

        /// <summary>
        /// Performs detection on a .wav file using the strict file-decode boundary policy.
        /// </summary>
        public async Task<List<AudioDetectionResult>> DetectInFileAsync(string filePath, float confidenceThreshold = 0.5f)
        {
            // A missing file throws before the try, so this case is not logged here.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException($"Audio file not found: {filePath}");
            }

            try
            {
                // The reader yields interleaved float samples in the file's own rate and channel
                // layout.
                using (var reader = new AudioFileReader(filePath))
                {
                    // Strict policy: file-declared sample rate + channel count.
                    float[] sourcePcm = ReadAllSamples(reader);
                    // Every channel is averaged here, unlike ConvertToMono, which reads only the
                    // first two.
                    float[] monoSource = DownmixToMono(sourcePcm, reader.WaveFormat.Channels);

                    float[] modelPcm = reader.WaveFormat.SampleRate == TARGET_SAMPLE_RATE
                        ? monoSource
                        : await ResampleAudioAsync(monoSource, reader.WaveFormat.SampleRate, TARGET_SAMPLE_RATE);

                    // Feed exactly one contiguous model-rate mono buffer to existing detection core.
                    byte[] modelBytes = ConvertFloatSamplesToPcm16(modelPcm);
                    // The samples are packed back into 16-bit PCM so they take the same
                    // conversion, framing, statistics and event path as stream input. Because they
                    // are already at 16 kHz mono, no second resampling happens.
                    AudioDetectionResult result = await DetectInStreamAsync(
                        modelBytes,
                        TARGET_SAMPLE_RATE,
                        1,
                        confidenceThreshold);

                    // The whole file yields one aggregated result, so the returned list has
                    // exactly one element.
                    return new List<AudioDetectionResult> { result };
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error processing audio file: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Drains the provider in 16384-float chunks into one array. For multi-channel sources the
        /// samples stay interleaved.
        /// </summary>
        private static float[] ReadAllSamples(ISampleProvider sampleProvider)
        {
            float[] buffer = new float[16384];
            var output = new List<float>();
            int read;
            while ((read = sampleProvider.Read(buffer)) > 0)
            {
                for (int i = 0; i < read; i++)
                {
                    output.Add(buffer[i]);
                }
            }

            return output.ToArray();
        }

        /// <summary>
        /// Averages each group of interleaved channel samples. With one channel or fewer, the input
        /// array itself is returned.
        /// </summary>
        private static float[] DownmixToMono(float[] samples, int channels)
        {
            if (channels <= 1)
            {
                return samples;
            }

            // Integer division drops a trailing incomplete group, e.g. 10 samples over 3 channels
            // give 3 mono samples.
            int frames = samples.Length / channels;
            var mono = new float[frames];
            for (int frame = 0; frame < frames; frame++)
            {
                float sum = 0f;
                int baseIndex = frame * channels;
                for (int ch = 0; ch < channels; ch++)
                {
                    sum += samples[baseIndex + ch];
                }

                mono[frame] = sum / channels;
            }

            return mono;
        }

        /// <summary>
        /// Writes two bytes per sample in BitConverter's byte order, which is the same order
        /// ConvertToMono reads back.
        /// </summary>
        private static byte[] ConvertFloatSamplesToPcm16(float[] samples)
        {
            var output = new byte[samples.Length * sizeof(short)];
            for (int i = 0; i < samples.Length; i++)
            {
                float clamped = Math.Clamp(samples[i], -1f, 1f);
                // Exactly -1 maps to -32768. Other values are scaled by 32767 and rounded, with
                // midpoints going to even, e.g. 0.5 gives 16383.5 and then 16384.
                short pcm = clamped <= -1f ? short.MinValue : (short)Math.Round(clamped * short.MaxValue);
                var bytes = BitConverter.GetBytes(pcm);
                output[i * 2] = bytes[0];
                output[i * 2 + 1] = bytes[1];
            }

            return output;
        }

        /// <summary>
        /// The manager call is skipped when nothing was detected, so refinement only ever sees
        /// non-empty lists.
        /// </summary>
        private void ApplyCategorySpecificFilters(float[] frameScores, List<DetectedSound> detectedSounds)
        {
            if (_classificationManager == null || detectedSounds.Count == 0)
            {
                return;
            }

            _classificationManager.RefineFrameDetections(frameScores, detectedSounds);
        }

        /// <summary>
        /// Applies the same guard as the frame filter, this time to the merged list.
        /// </summary>
        private void ApplyAggregatedCategoryFilters(List<DetectedSound> aggregatedSounds, IReadOnlyList<DetectedSound> allFrameDetections)
        {
            if (_classificationManager == null || aggregatedSounds.Count == 0)
            {
                return;
            }

            _classificationManager.RefineAggregatedDetections(aggregatedSounds, allFrameDetections);
        }

        /// <summary>
        /// Rebuilds the category list from scratch using sounds marked enabled. Blank categories
        /// are ignored, and duplicates are kept once by exact ordinal match.
        /// </summary>
        private void ApplyDefaultEnabledCategories(IEnumerable<DetectableSound> detectableSounds)
        {
            _enabledCategories.Clear();

            foreach (var category in detectableSounds
                         .Where(sound => sound.IsEnabled && !string.IsNullOrWhiteSpace(sound.Category))
                         .Select(sound => sound.Category)
                         .Distinct(StringComparer.Ordinal))
            {
                _enabledCategories.Add(category);
            }
        }

        /// <summary>
        /// Runs continuous detection on audio stream.
        /// </summary>
        public async Task StartContinuousDetectionAsync(Func<Task<byte[]>> audioProvider,
            Action<AudioDetectionResult> onDetection, CancellationToken cancellationToken)
        {
            _continuousDetectionCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

            // The loop runs in the background and this method returns as soon as it is scheduled.
            // Errors inside the loop are only logged.
            _ = Task.Run(async () =>
            {
                while (!_continuousDetectionCts.Token.IsCancellationRequested)
                {
                    try
                    {
                        byte[] audioData = await audioProvider();
                        // A null or empty read waits 100 ms before polling again instead of
                        // spinning.
                        if (audioData == null || audioData.Length == 0)
                        {
                            await Task.Delay(100, _continuousDetectionCts.Token);
                            continue;
                        }

                        // Process audio in chunks
                        lock (_bufferLock)
                        {
                            // Convert to mono and add to buffer
                            var monoSamples = ConvertToMono(audioData, 1);
                            // The bytes were decoded with a channel count of 1, so each two-byte
                            // value becomes one queued sample.
                            foreach (var sample in monoSamples)
                            {
                                _audioBuffer.Enqueue(sample);
                            }

                            // Process when buffer is full
                            while (_audioBuffer.Count >= FRAME_SAMPLES)
                            {
                                // Extract frame
                                var frame = new float[FRAME_SAMPLES];
                                // Dequeues exactly one frame in arrival order.
                                for (int i = 0; i < FRAME_SAMPLES; i++)
                                {
                                    frame[i] = _audioBuffer.Dequeue();
                                }

                                // Keep some overlap
                                var pendingSamples = _audioBuffer.ToArray();
                                // A queue cannot insert at its head, so the buffer is cleared and
                                // refilled to put the overlap first. For example, 20000 queued
                                // samples leave 4640 pending, giving 9440 after the 4800-sample
                                // overlap, which is short of a new frame.
                                _audioBuffer.Clear();
                                for (int i = 0; i < OVERLAP_SAMPLES; i++)
                                {
                                    // The overlap is placed ahead of any samples still queued,
                                    // so the tail of one frame starts the next frame.
                                    _audioBuffer.Enqueue(frame[FRAME_SAMPLES - OVERLAP_SAMPLES + i]);
                                }
                                foreach (var pendingSample in pendingSamples)
                                {
                                    _audioBuffer.Enqueue(pendingSample);
                                }

                                // Process frame
                                _ = Task.Run(async () =>
                                {
                                    // Each frame is processed on its own pool task with frame
                                    // index 0 and a fixed 0.5 threshold, so callbacks can arrive
                                    // out of order and on any thread. These results do not update
                                    // statistics or raise events.
                                    var result = await ProcessFrameAsync(frame, 0, 0.5f);
                                    if (result.DetectedSounds.Any())
                                    {
                                        onDetection(result);
                                    }
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Error($"Error in continuous detection: {ex}");
                    }

                    // Paces the loop at 50 ms between reads. Once the token is cancelled, this
                    // delay throws, which also ends the loop.
                    await Task.Delay(50, _continuousDetectionCts.Token);
                }
            }, _continuousDetectionCts.Token);

            await Task.CompletedTask;
        }

        /// <summary>
        /// Stops continuous detection.
        /// </summary>
        public async Task StopContinuousDetectionAsync()
        {
            // The buffer is cleared under the same lock the loop uses, so a frame being assembled
            // finishes first and the next start begins with an empty buffer.
            _continuousDetectionCts?.Cancel();
            lock (_bufferLock)
            {
                _audioBuffer.Clear();
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Gets currently enabled sound categories.
        /// </summary>
        public List<string> GetEnabledCategories()
        {
            // Returns a copy, so callers cannot change the filter by editing the list.
            return new List<string>(_enabledCategories);
        }

        /// <summary>
        /// Sets which sound categories to detect.
        /// </summary>
        public void SetEnabledCategories(List<string> categories)
        {
            // Replaces the filter wholesale. The next InitializeAsync that loads a model
            // overwrites it again with the defaults.
            _enabledCategories.Clear();
            _enabledCategories.AddRange(categories);
        }

        /// <summary>
        /// Gets detection statistics.
        /// </summary>
        public AudioDetectionStatistics GetStatistics()
        {
            // Copies the counters and the dictionary, so the snapshot does not change as later
            // detections update the live object.
            return new AudioDetectionStatistics
            {
                TotalFramesProcessed = _statistics.TotalFramesProcessed,
                TotalDetections = _statistics.TotalDetections,
                SecurityDetections = _statistics.SecurityDetections,
                AverageProcessingTimeMs = _statistics.AverageProcessingTimeMs,
                LastDetectionTime = _statistics.LastDetectionTime,
                DetectionsByCategory = new Dictionary<string, int>(_statistics.DetectionsByCategory)
            };
        }

        /// <summary>
        /// Updates detection statistics.
        /// </summary>
        private void UpdateStatistics(AudioDetectionResult result)
        {
            // Counted once per completed DetectInStreamAsync call, not once per frame inside it.
            _statistics.TotalFramesProcessed++;
            
            if (result.DetectedSounds.Any())
            {
                _statistics.TotalDetections++;
                _statistics.LastDetectionTime = DateTime.Now;

                if (result.HasSecurityRelevantSound)
                    _statistics.SecurityDetections++;

                // Each merged sound adds one to its category, so a result holding two categories
                // counts once under each.
                foreach (var sound in result.DetectedSounds)
                {
                    if (!_statistics.DetectionsByCategory.ContainsKey(sound.Category))
                        _statistics.DetectionsByCategory[sound.Category] = 0;
                    _statistics.DetectionsByCategory[sound.Category]++;
                }
            }

            // Update average processing time
            if (_statistics.TotalFramesProcessed > 0)
            {
                // Running mean: the old average times the previous count, plus the new time,
                // divided by the new count. With an average of 10 over 2 calls and a new 30 ms
                // call, (20 + 30) / 3 ≈ 16.7.
                double totalTime = _statistics.AverageProcessingTimeMs * (_statistics.TotalFramesProcessed - 1);
                _statistics.AverageProcessingTimeMs = (totalTime + result.ProcessingTimeMs) / _statistics.TotalFramesProcessed;
            }
        }

        /// <summary>
        /// Float array audio provider for NAudio.
        /// </summary>
        private class FloatArrayProvider : ISampleProvider
        {
            private readonly float[] _samples;
            private int _position;

            public FloatArrayProvider(float[] samples, int sampleRate)
            {
                _samples = samples;
                WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(sampleRate, 1);
            }

            public WaveFormat WaveFormat { get; }

            public int Read(Span<float> buffer)
            {
                // Copies as many samples as remain or fit, and returns 0 once the array is
                // exhausted, which ends the resampler's reads.
                int count = Math.Min(_samples.Length - _position, buffer.Length);
                _samples.AsSpan(_position, count).CopyTo(buffer);
                _position += count;
                return count;
            }
        }

        /// <summary>
        /// Disposes of resources.
        /// </summary>
        public void Dispose()
        {
            // Calls after the first do nothing.
            if (_disposed)
                return;

            // Cancelling first stops the continuous loop before the loader it uses is disposed.
            _continuousDetectionCts?.Cancel();
            _continuousDetectionCts?.Dispose();

            _modelLoader?.Dispose();
            // Nulling the loader makes later frame processing return empty results instead of
            // calling a disposed object.
            _modelLoader = null;

            lock (_bufferLock)
            {
                _audioBuffer.Clear();
            }

            _disposed = true;
        }
    }

    /// <summary>
    /// Statistics about audio detection performance.
    /// </summary>
    public class AudioDetectionStatistics
    {
        /// <summary>
        /// Counts UpdateStatistics calls, one per completed DetectInStreamAsync call, rather than
        /// individual frames.
        /// </summary>
        public int TotalFramesProcessed { get; set; }
        public int TotalDetections { get; set; }
        public int SecurityDetections { get; set; }
        public double AverageProcessingTimeMs { get; set; }
        public DateTime? LastDetectionTime { get; set; }
        /// <summary>
        /// Keyed by category string and starts empty; UpdateStatistics adds a key the first time a
        /// category is detected.
        /// </summary>
        public Dictionary<string, int> DetectionsByCategory { get; set; } = new Dictionary<string, int>();
    }
}
