// Miberia.Common.Hash.SHA1Value is not in the first commit: the storages use it as a 20-byte hash that
// prints as (and parses from) 40 hexadecimal digits: file-system storage file names (057) and the
// serializer stamps of the SQL storages (164, 216).
using System.Buffers.Binary;

namespace Miberia.Common.Hash;

/// <summary>A SHA-1 hash value (20 bytes).</summary>
public readonly struct SHA1Value : IEquatable<SHA1Value>
{
    /// <summary>The size of the value in bytes.</summary>
    public const int Size = 20;

    private readonly ulong a;
    private readonly ulong b;
    private readonly uint c;

    /// <summary>The value of the first <see cref="Size"/> bytes of <paramref name="hash"/>.</summary>
    public SHA1Value(byte[] hash)
        : this(new ReadOnlySpan<byte>(hash ?? throw new ArgumentNullException(nameof(hash))))
    {
    }

    public SHA1Value(ReadOnlySpan<byte> hash)
    {
        if (hash.Length < Size)
            throw new ArgumentException($"A SHA-1 value has {Size} bytes.", nameof(hash));
        a = BinaryPrimitives.ReadUInt64BigEndian(hash);
        b = BinaryPrimitives.ReadUInt64BigEndian(hash.Slice(8));
        c = BinaryPrimitives.ReadUInt32BigEndian(hash.Slice(16));
    }

    /// <summary>The number of characters of the printed value.</summary>
    public static int EncodedLength => Size * 2;

    /// <summary>The value's bytes.</summary>
    public byte[] ToArray()
    {
        var bytes = new byte[Size];
        BinaryPrimitives.WriteUInt64BigEndian(bytes, a);
        BinaryPrimitives.WriteUInt64BigEndian(bytes.AsSpan(8), b);
        BinaryPrimitives.WriteUInt32BigEndian(bytes.AsSpan(16), c);
        return bytes;
    }

    /// <summary>The value as 40 lower-case hexadecimal digits.</summary>
    public override string ToString() => Convert.ToHexStringLower(ToArray());

    public static bool TryParse(string text, out SHA1Value value) => TryParse(text.AsSpan(), out value);

    /// <summary>Reads a value printed by <see cref="ToString"/> (either case).</summary>
    public static bool TryParse(ReadOnlySpan<char> text, out SHA1Value value)
    {
        Span<byte> bytes = stackalloc byte[Size];
        if (text.Length != EncodedLength
            || Convert.FromHexString(text, bytes, out _, out int written) != System.Buffers.OperationStatus.Done
            || written != Size)
        {
            value = default;
            return false;
        }
        value = new SHA1Value(bytes);
        return true;
    }

    public bool Equals(SHA1Value other) => a == other.a && b == other.b && c == other.c;

    public override bool Equals(object obj) => obj is SHA1Value other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(a, b, c);

    public static bool operator ==(SHA1Value left, SHA1Value right) => left.Equals(right);

    public static bool operator !=(SHA1Value left, SHA1Value right) => !left.Equals(right);
}
