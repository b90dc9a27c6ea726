// Replaces Zenletia.Common.AST.Choice<T1,T2>, Choice<T1,T2,T3> and ChoiceKind of the maker's framework
// (not in the first commit): a member that holds a node of one of two (three) types. A value type:
// the default value has Kind None ("not given" in Copy signatures).
using Zenletia.Common.Serialization;

namespace Zenletia.Common.AST;

/// <summary>
/// Which alternative a choice holds: 0 for none, else the alternative's position. The callers compare it with
/// the named kinds and with plain numbers (<c>choice.Kind == 1</c>), so it converts to int; the default value is
/// <see cref="None"/>.
/// </summary>
public readonly struct ChoiceKind : IEquatable<ChoiceKind>
{
    private readonly byte value;

    private ChoiceKind(byte value) => this.value = value;

    public static readonly ChoiceKind None = default;
    public static readonly ChoiceKind Value1 = new(1);
    public static readonly ChoiceKind Value2 = new(2);
    public static readonly ChoiceKind Value3 = new(3);

    // Other names the callers give the same kinds.
    public static readonly ChoiceKind Empty = None;
    public static readonly ChoiceKind Undefined = None;
    public static readonly ChoiceKind Null = None;
    public static readonly ChoiceKind Kind1 = Value1;
    public static readonly ChoiceKind Kind2 = Value2;

    public static implicit operator int(ChoiceKind kind) => kind.value;

    public static explicit operator ChoiceKind(int kind) => new((byte)kind);

    public bool Equals(ChoiceKind other) => value == other.value;

    public override bool Equals(object obj) => obj is ChoiceKind other && Equals(other);

    public override int GetHashCode() => value;

    public override string ToString() => value == 0 ? nameof(None) : "Value" + value;
}

/// <summary>A member holding a node of type <typeparamref name="T1"/> or <typeparamref name="T2"/>.</summary>
public readonly struct Choice<T1, T2>
{
    private readonly object value;
    private readonly ChoiceKind kind;

    public Choice(T1 value)
    {
        this.value = value;
        kind = value == null ? ChoiceKind.None : ChoiceKind.Value1;
    }

    public Choice(T2 value)
    {
        this.value = value;
        kind = value == null ? ChoiceKind.None : ChoiceKind.Value2;
    }

    public ChoiceKind Kind => kind;

    /// <summary>The node held, whichever alternative it is (null for None).</summary>
    public object Value => value;

    public bool HasValue1 => kind == ChoiceKind.Value1;

    public bool HasValue2 => kind == ChoiceKind.Value2;

    /// <summary>The first alternative (default when the choice holds the other one).</summary>
    public T1 Value1 => kind == ChoiceKind.Value1 ? (T1)value : default;

    /// <summary>The second alternative (default when the choice holds the other one).</summary>
    public T2 Value2 => kind == ChoiceKind.Value2 ? (T2)value : default;

    /// <summary>Hands the node to a compound's slot.</summary>
    public int Fill(ref Slot slot) => slot.Fill(value);

    /// <summary>Writes the kind, then the node.</summary>
    public void Serialize(SerializerContext ctx)
    {
        ctx.Writer.Write((byte)kind);
        if (kind != ChoiceKind.None) ctx.Write<object>(value);
    }

    /// <summary>Reads a choice written by <see cref="Serialize"/>.</summary>
    public static Choice<T1, T2> Read(SerializerContext ctx)
    {
        var kind = (ChoiceKind)ctx.Reader.ReadByte();
        return (int)kind switch
        {
            1 => new Choice<T1, T2>((T1)ctx.Read()),
            2 => new Choice<T1, T2>((T2)ctx.Read()),
            _ => default,
        };
    }

    public static implicit operator Choice<T1, T2>(T1 value) => new Choice<T1, T2>(value);

    public static implicit operator Choice<T1, T2>(T2 value) => new Choice<T1, T2>(value);

    public override string ToString() => value?.ToString() ?? "(none)";
}

/// <summary>A member holding a node of one of three types.</summary>
public readonly struct Choice<T1, T2, T3>
{
    private readonly object value;
    private readonly ChoiceKind kind;

    public Choice(T1 value)
    {
        this.value = value;
        kind = value == null ? ChoiceKind.None : ChoiceKind.Value1;
    }

    public Choice(T2 value)
    {
        this.value = value;
        kind = value == null ? ChoiceKind.None : ChoiceKind.Value2;
    }

    public Choice(T3 value)
    {
        this.value = value;
        kind = value == null ? ChoiceKind.None : ChoiceKind.Value3;
    }

    public ChoiceKind Kind => kind;

    public object Value => value;

    public bool HasValue1 => kind == ChoiceKind.Value1;

    public bool HasValue2 => kind == ChoiceKind.Value2;

    public bool HasValue3 => kind == ChoiceKind.Value3;

    public T1 Value1 => kind == ChoiceKind.Value1 ? (T1)value : default;

    public T2 Value2 => kind == ChoiceKind.Value2 ? (T2)value : default;

    public T3 Value3 => kind == ChoiceKind.Value3 ? (T3)value : default;

    public int Fill(ref Slot slot) => slot.Fill(value);

    public void Serialize(SerializerContext ctx)
    {
        ctx.Writer.Write((byte)kind);
        if (kind != ChoiceKind.None) ctx.Write<object>(value);
    }

    public static Choice<T1, T2, T3> Read(SerializerContext ctx)
    {
        var kind = (ChoiceKind)ctx.Reader.ReadByte();
        return (int)kind switch
        {
            1 => new Choice<T1, T2, T3>((T1)ctx.Read()),
            2 => new Choice<T1, T2, T3>((T2)ctx.Read()),
            3 => new Choice<T1, T2, T3>((T3)ctx.Read()),
            _ => default,
        };
    }

    public static implicit operator Choice<T1, T2, T3>(T1 value) => new Choice<T1, T2, T3>(value);

    public static implicit operator Choice<T1, T2, T3>(T2 value) => new Choice<T1, T2, T3>(value);

    public static implicit operator Choice<T1, T2, T3>(T3 value) => new Choice<T1, T2, T3>(value);

    public override string ToString() => value?.ToString() ?? "(none)";
}
