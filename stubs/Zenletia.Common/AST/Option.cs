// Replaces Zenletia.Common.AST.Option<T> / Option of the maker's framework (not in the first commit):
// an optional child member of a node. A value type: "Option<X>?" in Copy signatures means "not given".
using Zenletia.Common.Serialization;

namespace Zenletia.Common.AST;

/// <summary>A member that may hold a node (<see cref="HasValue"/>) or be empty.</summary>
public readonly struct Option<T> : IEquatable<Option<T>>
{
    private readonly T value;
    private readonly bool hasValue;

    public Option(T value)
    {
        this.value = value;
        hasValue = value != null;
    }

    /// <summary>The empty option.</summary>
    public static Option<T> Empty => default;

    /// <summary>Lifts a node that may be null into an option (empty for null); the form 144's parser writes (<c>Option&lt;X&gt;.From(node)</c>).</summary>
    public static Option<T> From(T value) => new Option<T>(value);

    /// <summary>The node <paramref name="value"/> when there is one (a builder's result), else <paramref name="option"/> (168's builders).</summary>
    public static Option<T> ValueOrOption(T value, Option<T> option) => value != null ? new Option<T>(value) : option;

    public bool HasValue => hasValue;

    /// <summary>
    /// The node; the default (null) when the option is empty: the callers read it unguarded in patterns
    /// (`{ TableScope.Value: SqlTemporaryScope }`) and with `?.` (`node.IndexName.Value?.GetName()`).
    /// </summary>
    public T Value => value;

    /// <summary>The node, or default when empty.</summary>
    public T GetValueOrDefault() => value;

    /// <summary>Whether there is a node; <paramref name="node"/> is it, or default when empty.</summary>
    public bool TryGetValue(out T node)
    {
        node = value;
        return hasValue;
    }

    /// <summary>Runs <paramref name="action"/> on the node when there is one.</summary>
    public void IfSome(Action<T> action)
    {
        if (hasValue) action(value);
    }

    /// <summary>Hands the node (or nothing) to a compound's slot.</summary>
    public int Fill(ref Slot slot) => hasValue ? slot.Fill(value) : slot.Clear();

    /// <summary>Same as <see cref="Fill(ref Slot)"/>; the type argument names the node type, as generated slot code writes it.</summary>
    public int Fill<TNode>(ref Slot slot) => Fill(ref slot);

    /// <summary>Writes the option: a presence flag, then the node.</summary>
    public void Serialize(SerializerContext ctx)
    {
        ctx.Writer.Write(hasValue);
        if (hasValue) ctx.Write<T>(value);
    }

    /// <summary>Reads an option written by <see cref="Serialize"/>.</summary>
    public static Option<T> Read(SerializerContext ctx)
        => ctx.Reader.ReadBoolean() ? new Option<T>((T)ctx.Read()) : default;

    public static implicit operator Option<T>(T value) => new Option<T>(value);

    public static implicit operator Option<T>(OptionEmpty _) => default;

    /// <summary>The node, or default (null) when empty, like <see cref="Value"/>: 168's emitters write <c>x ?? (X)Option&lt;X&gt;.Empty</c>.</summary>
    public static explicit operator T(Option<T> option) => option.value;

    /// <summary>Whether the option holds a node (023 tests flag attributes written only when set, as SSIS's isErrorOut).</summary>
    public static explicit operator bool(Option<T> option) => option.hasValue;

    /// <summary>
    /// A token kind (a value of a language's keyword/punctuator enum) as an option of its token node:
    /// the node comes from the conversion operator the node class <typeparamref name="T"/> declares
    /// from that enum (e.g. <c>(Option&lt;SqlKeyword&gt;)Keyword.Recursive</c>).
    /// </summary>
    public static implicit operator Option<T>(Enum kind)
        => kind is null ? default : new Option<T>(EnumConversions<T>.Convert(kind));

    public bool Equals(Option<T> other)
        => hasValue == other.hasValue && EqualityComparer<T>.Default.Equals(value, other.value);

    public override bool Equals(object obj) => obj is Option<T> o && Equals(o);

    public override int GetHashCode() => hasValue ? value.GetHashCode() : 0;

    public static bool operator ==(Option<T> a, Option<T> b) => a.Equals(b);

    public static bool operator !=(Option<T> a, Option<T> b) => !a.Equals(b);

    public override string ToString() => hasValue ? value.ToString() : "(none)";
}

/// <summary>The empty option of any type (<see cref="Option.Empty"/>); converts to every <see cref="Option{T}"/>.</summary>
public readonly struct OptionEmpty
{
}

/// <summary>Creates options.</summary>
public static class Option
{
    /// <summary>An empty option, for any member type.</summary>
    public static OptionEmpty Empty => default;

    /// <summary>An option holding <paramref name="value"/> (empty for null).</summary>
    public static Option<T> New<T>(T value) => new Option<T>(value);

    /// <summary>An option of a node that may be null (empty for null).</summary>
    public static Option<T> NewNullable<T>(T value) => new Option<T>(value);

    /// <summary>Lifts a node that may be null into an option (empty for null); the form 106's parser writes.</summary>
    public static Option<T> Lift<T>(T value) => new Option<T>(value);
}

/// <summary>Finds and caches the conversion operators of a token class from its kind enums.</summary>
internal static class EnumConversions<T>
{
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Func<Enum, T>> Converters = new();

    public static T Convert(Enum kind) => Converters.GetOrAdd(kind.GetType(), Find)(kind);

    private static Func<Enum, T> Find(Type enumType)
    {
        for (var t = typeof(T); t != null; t = t.BaseType)
        {
            var op = t.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit")
                    && typeof(T).IsAssignableFrom(m.ReturnType)
                    && m.GetParameters() is { Length: 1 } ps && ps[0].ParameterType == enumType);
            if (op != null)
                return e => (T)op.Invoke(null, new object[] { e });
        }
        return e => throw new InvalidCastException($"{typeof(T).FullName} declares no conversion from {enumType.FullName}.");
    }
}

/// <summary>The members of <see cref="Option{T}"/> in the static form some nodes call them in.</summary>
public static class OptionExt
{
    /// <summary>Hands the option's node (if any) to a compound's slot.</summary>
    public static int Fill<T>(this Option<T> option, ref Slot slot) => option.Fill(ref slot);

    /// <summary>Writes the option (presence, then the node).</summary>
    public static void Serialize<T>(this Option<T> option, SerializerContext ctx) => option.Serialize(ctx);
}
