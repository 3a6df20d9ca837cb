// Stand-in, not part of the program: TensorFlow.NET's Session, Graph, Tensor, FeedItem and NDArray
// with the members TensorFlowModelLoader calls. There is no TensorFlow runtime here, so no model can
// be loaded or run: LoadFromSavedModel says so, and nothing can reach the other members.
using Tensorflow.NumPy;

namespace Tensorflow;

public sealed class Session : IDisposable
{
    internal const string NoRuntime = "TensorFlow stand-in: there is no TensorFlow runtime on this machine, so no model can run";

    private Session() { }

    public Graph graph => throw new NotSupportedException(NoRuntime);

    public static Session LoadFromSavedModel(string path) => throw new NotSupportedException($"{NoRuntime} ({path})");

    public NDArray run(Tensor fetch, params FeedItem[] feedDict) => throw new NotSupportedException(NoRuntime);

    public void Dispose() { }
}

public sealed class Graph
{
    private Graph() { }

    public IEnumerable<object> _add_new_tf_operations(bool compute_devices = true) => throw new NotSupportedException(Session.NoRuntime);

    public Tensor get_tensor_by_name(string name) => throw new NotSupportedException(Session.NoRuntime);
}

public sealed class Tensor
{
    private Tensor() { }
}

public sealed class FeedItem
{
    public FeedItem(Tensor key, object value)
    {
        Key = key;
        Value = value;
    }

    public Tensor Key { get; }
    public object Value { get; }
}
