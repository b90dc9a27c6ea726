// Miberia.Common.Tools.Pools.Pool is not in the first commit. The file-system storage (057) reads a
// stored item's file with CreateReadableStreamAsync: the file is read asynchronously, in one go, into a
// buffer rented from the shared array pool, and deserialized from that memory; disposing the stream
// returns the buffer.
using System.Buffers;

namespace Miberia.Common.Tools.Pools;

public static class Pool
{
    /// <summary>
    /// A readable, seekable stream over the rest of <paramref name="source"/>, read into a pooled
    /// buffer; dispose it to give the buffer back.
    /// </summary>
    public static async Task<Stream> CreateReadableStreamAsync(Stream source, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(source);
        long remaining = source.CanSeek ? source.Length - source.Position : -1;
        if (remaining > int.MaxValue)
            throw new IOException("The stream is too long to be read into memory.");
        var buffer = ArrayPool<byte>.Shared.Rent(remaining >= 0 ? Math.Max((int)remaining, 1) : 64 * 1024);
        int length = 0;
        try
        {
            while (true)
            {
                if (length == buffer.Length)
                {
                    var bigger = ArrayPool<byte>.Shared.Rent(buffer.Length * 2);
                    Buffer.BlockCopy(buffer, 0, bigger, 0, length);
                    ArrayPool<byte>.Shared.Return(buffer);
                    buffer = bigger;
                }
                int read = await source.ReadAsync(buffer.AsMemory(length), cancellationToken).ConfigureAwait(false);
                if (read == 0)
                    break;
                length += read;
            }
        }
        catch
        {
            ArrayPool<byte>.Shared.Return(buffer);
            throw;
        }
        return new PooledStream(buffer, length);
    }

    private sealed class PooledStream : MemoryStream
    {
        private byte[] buffer;

        public PooledStream(byte[] buffer, int length)
            : base(buffer, 0, length, writable: false, publiclyVisible: true)
        {
            this.buffer = buffer;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            var b = Interlocked.Exchange(ref buffer, null);
            if (b != null)
                ArrayPool<byte>.Shared.Return(b);
        }
    }
}
