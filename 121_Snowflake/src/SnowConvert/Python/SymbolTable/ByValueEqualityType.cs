using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// Wraps a value so that grouping and comparison go by the wrapped value's equality (used by
/// PySymbolResolver.FlatUnion to drop repeated member types). Written for the build: the first
/// commit uses it without declaring it.
/// </summary>
public sealed class ByValueEqualityType<T> : IEquatable<ByValueEqualityType<T>>
{
    public ByValueEqualityType(T value)
    {
        Value = value;
    }

    public T Value { get; }

    public bool Equals(ByValueEqualityType<T> other)
    {
        return other is not null && EqualityComparer<T>.Default.Equals(Value, other.Value);
    }

    public override bool Equals(object obj) => Equals(obj as ByValueEqualityType<T>);

    public override int GetHashCode() => Value is null ? 0 : EqualityComparer<T>.Default.GetHashCode(Value);
}
