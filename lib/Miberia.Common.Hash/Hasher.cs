// Miberia.Common.Hash.Hasher is not in the first commit: the Postgres storage (164) feeds a seed and the
// serializer's stamp into it to get the SHA-1 that marks which serializer wrote a database, and the
// workspace relations (140) combine hash codes with SimpleCombine.
using System.Buffers.Binary;
using System.Security.Cryptography;
using System.Text;

namespace Miberia.Common.Hash;

/// <summary>Feeds values, in a fixed byte order, into a hash algorithm.</summary>
public struct Hasher : IDisposable
{
    private HashAlgorithm algorithm;

    /// <summary>A hasher over <paramref name="algorithm"/>, which it disposes.</summary>
    public Hasher(HashAlgorithm algorithm)
    {
        this.algorithm = algorithm ?? throw new ArgumentNullException(nameof(algorithm));
        algorithm.Initialize();
    }

    public void Write(ReadOnlySpan<byte> bytes)
    {
        var buffer = bytes.ToArray();
        Algorithm.TransformBlock(buffer, 0, buffer.Length, null, 0);
    }

    public void Write(ulong value)
    {
        Span<byte> bytes = stackalloc byte[8];
        BinaryPrimitives.WriteUInt64LittleEndian(bytes, value);
        Write(bytes);
    }

    public void Write(long value) => Write(unchecked((ulong)value));

    public void Write(uint value)
    {
        Span<byte> bytes = stackalloc byte[4];
        BinaryPrimitives.WriteUInt32LittleEndian(bytes, value);
        Write(bytes);
    }

    public void Write(int value) => Write(unchecked((uint)value));

    public void Write(bool value) => Write(value ? 1u : 0u);

    /// <summary>Writes the length and the UTF-8 bytes of <paramref name="value"/> (null: length -1).</summary>
    public void Write(string value)
    {
        if (value == null)
        {
            Write(-1);
            return;
        }
        var bytes = Encoding.UTF8.GetBytes(value);
        Write(bytes.Length);
        Write(bytes);
    }

    /// <summary>The hash of everything written.</summary>
    public byte[] GetHash()
    {
        Algorithm.TransformFinalBlock(Array.Empty<byte>(), 0, 0);
        return Algorithm.Hash;
    }

    public void Dispose()
    {
        algorithm?.Dispose();
        algorithm = null;
    }

    private readonly HashAlgorithm Algorithm => algorithm ?? throw new ObjectDisposedException(nameof(Hasher));

    /// <summary>Combines two hash codes (order matters).</summary>
    public static int SimpleCombine(int h1, int h2) => unchecked(((h1 << 5) + h1) ^ h2);
}
