/*
 * Loads a TensorFlow SavedModel directory into a session and runs inference on float arrays.
 * Loading first parses saved_model.pb to choose a meta graph, a signature and its input and output
 * tensor names. It then opens the session and checks that both names exist in the graph, keeping
 * the session, graph and names in fields. RunInferenceAsync works only after a successful load and
 * otherwise returns null, as it does on any failure. Dispose drops the session, so later inference
 * also returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Tensorflow;
using Tensorflow.NumPy;

namespace EvvaZa.Core
{
    public class TensorFlowModelLoader
    {
        /// <summary>
        /// Set by a successful load and cleared by Dispose or at the start of every reload.
        /// </summary>
        private Session? _session;
        private Graph? _graph;
        private string? _inputTensorName;
        private string? _outputTensorName;

        public async Task<bool> LoadSavedModelAsync(string modelDirectory)
        {
            try
            {
                Logging.Info($"Loading TensorFlow model from {modelDirectory}", nameof(LoadSavedModelAsync));

                // The previous session is released before anything is checked, so a reload that
                // fails early leaves no model loaded.
                _session?.Dispose();
                _session = null;
                _graph = null;

                string savedModelPath = Path.Combine(modelDirectory, "saved_model.pb");
                string variablesPath = Path.Combine(modelDirectory, "variables");

                if (!File.Exists(savedModelPath))
                {
                    Logging.Error($"Model file not found: {savedModelPath}", nameof(LoadSavedModelAsync));
                    return false;
                }

                if (!Directory.Exists(variablesPath))
                {
                    Logging.Error($"Variables directory not found: {variablesPath}", nameof(LoadSavedModelAsync));
                    return false;
                }

                // Tensor names are resolved from the file before the session opens; an exception
                // for a missing or malformed signature reaches the catch below and gives false.
                var (signatureName, inputTensorName, outputTensorName) = ResolveSavedModelTensorNames(modelDirectory);

                _session = Session.LoadFromSavedModel(modelDirectory);
                _graph = _session.graph;

                // Ensure all operations are added to the graph
                _graph._add_new_tf_operations(true).ToList();

                _inputTensorName = inputTensorName;
                _outputTensorName = outputTensorName;

                // Validate that tensors exist in the graph
                _ = _graph.get_tensor_by_name(_inputTensorName);
                _ = _graph.get_tensor_by_name(_outputTensorName);

                Logging.Info($"Model loaded successfully. Signature: {signatureName}, Input: {_inputTensorName}, Output: {_outputTensorName}", nameof(LoadSavedModelAsync));
                return true;
            }
            catch (Exception ex)
            {
                // Every failure, including a tensor name missing from the graph, is reported as
                // false instead of being thrown.
                Logging.Debug(ex);
                Logging.Error($"Failed to load TensorFlow model: {ex}", nameof(LoadSavedModelAsync));
                Logging.Error($"{ex}");
                return false;
            }
        }

        internal static (string SignatureName, string InputTensorName, string OutputTensorName) ResolveSavedModelTensorNames(string modelDirectory)
        {
            string savedModelPath = Path.Combine(modelDirectory, "saved_model.pb");

            if (!File.Exists(savedModelPath))
            {
                throw new FileNotFoundException($"SavedModel file not found: {savedModelPath}");
            }

            SavedModel savedModel = SavedModel.Parser.ParseFrom(File.ReadAllBytes(savedModelPath));

            if (savedModel.MetaGraphs.Count == 0)
            {
                throw new InvalidDataException($"SavedModel does not contain any MetaGraph entries: {savedModelPath}");
            }

            // Prefers the meta graph tagged serve and otherwise takes the first; the count check
            // above guarantees that First finds an element.
            MetaGraphDef metaGraph = savedModel.MetaGraphs.FirstOrDefault(graph => graph.MetaInfoDef?.Tags.Contains("serve") ?? false)
                ?? savedModel.MetaGraphs.First();

            if (metaGraph.SignatureDef.Count == 0)
            {
                throw new InvalidDataException($"SavedModel does not contain any signature definitions: {savedModelPath}");
            }

            // Uses the serving_default signature when it exists, otherwise the first signature in
            // map order.
            KeyValuePair<string, SignatureDef> signature = metaGraph.SignatureDef.TryGetValue("serving_default", out SignatureDef? servingDefault)
                ? new KeyValuePair<string, SignatureDef>("serving_default", servingDefault)
                : metaGraph.SignatureDef.First();
            // The keys waveform and scores are tried first, and any other non-blank name is the
            // fallback.
            string inputTensorName = ResolveTensorName(signature.Value.Inputs, "waveform");
            string outputTensorName = ResolveTensorName(signature.Value.Outputs, "scores");

            // An empty string from ResolveTensorName means no entry had a name, which is reported
            // as invalid data.
            if (string.IsNullOrWhiteSpace(inputTensorName))
            {
                throw new InvalidDataException($"SavedModel signature '{signature.Key}' does not define an input tensor name.");
            }

            if (string.IsNullOrWhiteSpace(outputTensorName))
            {
                throw new InvalidDataException($"SavedModel signature '{signature.Key}' does not define an output tensor name.");
            }

            return (signature.Key, inputTensorName, outputTensorName);
        }

        private static string ResolveTensorName(Google.Protobuf.Collections.MapField<string, TensorInfo> tensors, string preferredKey)
        {
            // Example: inputs that hold only the key audio with name audio_in:0 miss waveform and
            // return audio_in:0; a map whose names are all blank returns an empty string.
            if (tensors.TryGetValue(preferredKey, out TensorInfo? preferredTensor) &&
                 !string.IsNullOrWhiteSpace(preferredTensor.Name))
            {
                return preferredTensor.Name;
            }

            return tensors.Values
                 .Select(tensor => tensor.Name)
                 .FirstOrDefault(name => !string.IsNullOrWhiteSpace(name)) ?? string.Empty;
        }

        public async Task<float[]?> RunInferenceAsync(float[] audioData)
        {
            // Returns null before any work is queued if any part of the loaded state is missing.
            if (_session == null || _graph == null || string.IsNullOrWhiteSpace(_inputTensorName) || string.IsNullOrWhiteSpace(_outputTensorName))
            {
                Logging.Error("Model not loaded", nameof(RunInferenceAsync));
                return null;
            }

            try
            {
                // The session runs on a thread-pool thread, and exceptions thrown there surface at
                // the await and are caught below.
                return await Task.Run(() =>
                {
                    // Get input and output tensors from graph
                    Tensor inputTensor = _graph.get_tensor_by_name(_inputTensorName);
                    Tensor outputTensor = _graph.get_tensor_by_name(_outputTensorName);

                    // Run inference
                    NDArray results = _session.run(outputTensor, new FeedItem(inputTensor, audioData));

                    // Get scores array
                    float[] scores = results.ToArray<float>();
                    // Scores are flattened into one array whatever the output's rank, and an empty
                    // result is returned as null.
                    if (scores.Length == 0)
                    {
                        Logging.Error("No results from inference", nameof(RunInferenceAsync));
                        return null;
                    }

                    // These counts are only logged. Shape [4, 10] gives 40 scores, 4 frames and 10
                    // classes; a one-dimensional result of 10 gives 10 and 10; a scalar gives 0
                    // and 1.
                    int frameCount = results.shape.ndim > 0 ? (int)results.shape[0] : 0;
                    int classCount = results.shape.ndim > 1 ? (int)results.shape[1] : scores.Length;

                    Logging.Debug($"Inference complete: {frameCount} frames, {classCount} classes", nameof(RunInferenceAsync));
                    return scores;
                });
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Inference failed: {ex}", nameof(RunInferenceAsync));
                Logging.Error(ex.ToString(), nameof(RunInferenceAsync));
                return null;
            }
        }

        /// <summary>
        /// After this call, RunInferenceAsync returns null until another load succeeds.
        /// </summary>
        public void Dispose()
        {
            _session?.Dispose();
            _session = null;
            _graph = null;
        }
    }
}
