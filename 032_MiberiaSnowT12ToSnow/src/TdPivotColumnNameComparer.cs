using Miberia.Snow.Common;
using Utils = Miberia.Snow.Common.Utils;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Equality comparer for pivot column names: two names are equal only when both or neither are
/// double-quoted and they match under Snowflake identifier comparison.
/// </summary>
public sealed class TdPivotColumnNameComparer : IEqualityComparer<string>
{
    public bool Equals(string x, string y)
    {
        // Nulls are mapped to empty strings for the quote test only; the comparer instance still
        // receives the original values.
        return Utils.SnowflakeIdentifierComparer.IsDoubleQuoted(x ?? string.Empty) == Utils.SnowflakeIdentifierComparer.IsDoubleQuoted(y ?? string.Empty)
           && Utils.SnowflakeIdentifierComparer.Instance.Equals(x, y);
    }

    public int GetHashCode(string obj)
    {
        // The quote flag is part of the hash so it stays consistent with Equals, where quoted and
        // unquoted names are never equal.
        return HashCode.Combine(Utils.SnowflakeIdentifierComparer.IsDoubleQuoted(obj), Utils.SnowflakeIdentifierComparer.Instance.GetHashCode(obj));
    }
}
