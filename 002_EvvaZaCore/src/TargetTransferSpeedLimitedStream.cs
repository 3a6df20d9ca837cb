using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

/// <summary>
/// A read-only view of an upload's source stream: every chunk read is counted for the transfer's
/// speed and held back by the global target transfer speed limit.
/// </summary>
internal sealed class TargetTransferSpeedLimitedStream : Stream
{
    private readonly Stream _inner;

    private TargetTransferSpeedLimitedStream(Stream inner)
    {
        _inner = inner;
    }

    public static Stream Wrap(Stream source)
    {
        return new TargetTransferSpeedLimitedStream(source ?? throw new ArgumentNullException(nameof(source)));
    }

    public override bool CanRead => _inner.CanRead;
    public override bool CanSeek => _inner.CanSeek;
    public override bool CanWrite => false;
    public override long Length => _inner.Length;

    public override long Position
    {
        get => _inner.Position;
        set => _inner.Position = value;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        int read = _inner.Read(buffer, offset, count);
        TargetTransferSpeedTracker.RecordProcessedBytes(read);
        TargetTransferSpeedLimiter.Delay(read);
        return read;
    }

    public override async ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default)
    {
        int read = await _inner.ReadAsync(buffer, cancellationToken).ConfigureAwait(false);
        TargetTransferSpeedTracker.RecordProcessedBytes(read);
        await TargetTransferSpeedLimiter.DelayAsync(read, cancellationToken).ConfigureAwait(false);
        return read;
    }

    public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
    {
        return ReadAsync(buffer.AsMemory(offset, count), cancellationToken).AsTask();
    }

    public override void Flush() => _inner.Flush();
    public override long Seek(long offset, SeekOrigin origin) => _inner.Seek(offset, origin);
    public override void SetLength(long value) => throw new NotSupportedException();
    public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _inner.Dispose();
        }

        base.Dispose(disposing);
    }
}
