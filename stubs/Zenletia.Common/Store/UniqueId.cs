// Replaces Zenletia.Common.Store.UniqueId of the maker's framework (not in the first commit): the id of
// a stored item version. The storages print it in file names (057: fixed EncodedLength, StoreEncoded,
// TryParse), bind it as a 64-bit SQL parameter and read it back (164, 216: SetParam, Read), and test
// it against the default value (IsDefault, ==).
using System.Data;
using System.Globalization;

namespace Zenletia.Common.Store;

/// <summary>The id of an item (a 64-bit value; 0 is the default, "no id").</summary>
public readonly struct UniqueId : IEquatable<UniqueId>, IComparable<UniqueId>
{
    private readonly ulong value;

    public UniqueId(ulong value)
    {
        this.value = value;
    }

    /// <summary>A new id, distinct (with overwhelming probability) from every other id ever made.</summary>
    public static UniqueId NewId()
    {
        Span<byte> bytes = stackalloc byte[8];
        ulong v;
        do
        {
            System.Security.Cryptography.RandomNumberGenerator.Fill(bytes);
            v = BitConverter.ToUInt64(bytes);
        }
        while (v == 0);
        return new UniqueId(v);
    }

    /// <summary>The 64 bits of the id.</summary>
    public ulong Value => value;

    /// <summary>The number of characters of the printed id.</summary>
    public static int EncodedLength => 16;

    public static bool IsDefault(UniqueId id) => id.value == 0;

    /// <summary>Writes the <see cref="EncodedLength"/> characters of the printed id at <paramref name="destination"/>.</summary>
    public unsafe void StoreEncoded(char* destination)
    {
        var text = ToString();
        for (int i = 0; i < text.Length; i++)
            destination[i] = text[i];
    }

    /// <summary>The id as 16 upper-case hexadecimal digits.</summary>
    public override string ToString() => value.ToString("X16", CultureInfo.InvariantCulture);

    public static bool TryParse(string text, out UniqueId id) => TryParse(text.AsSpan(), out id);

    /// <summary>Reads an id printed by <see cref="ToString"/>.</summary>
    public static bool TryParse(ReadOnlySpan<char> text, out UniqueId id)
    {
        if (text.Length == EncodedLength && ulong.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var v))
        {
            id = new UniqueId(v);
            return true;
        }
        id = default;
        return false;
    }

    /// <summary>Sets <paramref name="parameter"/> to the id's bits as a signed 64-bit integer.</summary>
    public void SetParam(IDataParameter parameter)
    {
        parameter.DbType = DbType.Int64;
        parameter.Value = unchecked((long)value);
    }

    /// <summary>The id stored (as by <see cref="SetParam"/>) in column <paramref name="ordinal"/>.</summary>
    public static UniqueId Read(IDataRecord record, int ordinal) => new UniqueId(unchecked((ulong)record.GetInt64(ordinal)));

    public bool Equals(UniqueId other) => value == other.value;

    public override bool Equals(object obj) => obj is UniqueId other && Equals(other);

    public override int GetHashCode() => value.GetHashCode();

    public int CompareTo(UniqueId other) => value.CompareTo(other.value);

    public static bool operator ==(UniqueId left, UniqueId right) => left.value == right.value;

    public static bool operator !=(UniqueId left, UniqueId right) => left.value != right.value;
}
