// Stand-in, not part of the program: TensorFlow.NET's NDArray and Shape with the members
// TensorFlowModelLoader reads; none can exist here, since no model can run (see Session.cs).
namespace Tensorflow.NumPy;

public sealed class NDArray
{
    private NDArray() { }

    public Shape shape => throw new NotSupportedException(Session.NoRuntime);

    public T[] ToArray<T>() where T : unmanaged => throw new NotSupportedException(Session.NoRuntime);
}

public sealed class Shape
{
    private Shape() { }

    public int ndim => throw new NotSupportedException(Session.NoRuntime);

    public long this[int dimension] => throw new NotSupportedException(Session.NoRuntime);
}
