// Part of the replacement of Zenletia.Common.Store (maker's framework, not in the first commit): plain values
// kept in a repository under a name. The conversion tasks store checkpoints and indexes with
// `repository.Store(name, value)` (032, 099, 186, 211) and read them back with
// `repository.RetrieveStored(name) is RepositoryItem<T> { Data: ... }` (099, 125). The serializer delegate
// of RepositoryItem<T> is registered for each T when it is first stored or read; the value is written
// directly for strings and numbers, and through the serializer's delegate for T otherwise.
using System.Security.Cryptography;
using System.Text;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>A value of type <typeparamref name="T"/> kept under a name.</summary>
public class RepositoryItem<T> : RepositoryItem
{
    public RepositoryItem(string name, T data)
        : base(name)
    {
        Data = data;
    }

    public T Data { get; }

    internal sealed class Delegate : ISerializerDelegate
    {
        public long Key { get; } = RepositoryItemValues.KeyOf(typeof(RepositoryItem<T>));

        public Type Type => typeof(RepositoryItem<T>);

        public void Write(object value, SerializerContext ctx)
        {
            var item = (RepositoryItem<T>)value;
            ctx.Writer.Write(item.Name ?? string.Empty);
            RepositoryItemValues.WriteValue(ctx, item.Data);
        }

        public object Read(SerializerContext ctx)
        {
            var name = ctx.Reader.ReadString();
            return new RepositoryItem<T>(name.Length == 0 ? null : name, RepositoryItemValues.ReadValue<T>(ctx));
        }
    }
}

internal static class RepositoryItemValues
{
    /// <summary>A key for <paramref name="type"/>'s delegate, from its full name.</summary>
    internal static long KeyOf(Type type)
    {
        var hash = SHA1.HashData(Encoding.UTF8.GetBytes("RepositoryItem:" + type.FullName));
        return BitConverter.ToInt64(hash, 0) | long.MinValue;
    }

    internal static void WriteValue<T>(SerializerContext ctx, T value)
    {
        var w = ctx.Writer;
        switch (value)
        {
            case string s when typeof(T) == typeof(string):
                w.Write(true);
                w.Write(s);
                break;
            case null when typeof(T) == typeof(string):
                w.Write(false);
                break;
            case int i:
                w.Write(i);
                break;
            case long l:
                w.Write(l);
                break;
            case bool b:
                w.Write(b);
                break;
            case double d:
                w.Write(d);
                break;
            default:
                ctx.Write<object>(value);
                break;
        }
    }

    internal static T ReadValue<T>(SerializerContext ctx)
    {
        var r = ctx.Reader;
        object value = typeof(T) == typeof(string) ? (r.ReadBoolean() ? r.ReadString() : null)
            : typeof(T) == typeof(int) ? r.ReadInt32()
            : typeof(T) == typeof(long) ? r.ReadInt64()
            : typeof(T) == typeof(bool) ? r.ReadBoolean()
            : typeof(T) == typeof(double) ? r.ReadDouble()
            : ctx.Read();
        return (T)value;
    }
}

public partial class Repository
{
    private readonly object valueDelegatesGate = new();
    private readonly HashSet<Type> valueDelegates = new();

    /// <summary>The values a stored item may hold without its type being named first (read by RetrieveStored).</summary>
    private void RegisterValueTypes()
    {
        RegisterValueType<string>();
        RegisterValueType<int>();
        RegisterValueType<long>();
        RegisterValueType<bool>();
        RegisterValueType<double>();
    }

    /// <summary>Makes sure the serializer knows <see cref="RepositoryItem{T}"/>.</summary>
    private void RegisterValueType<T>()
    {
        lock (valueDelegatesGate)
        {
            if (valueDelegates.Add(typeof(T)))
                Serializer.Register(new RepositoryItem<T>.Delegate());
        }
    }

    /// <summary>Stores <paramref name="data"/> as the next version of the item named <paramref name="name"/>; gives its id.</summary>
    public UniqueId Store<T>(string name, T data, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        RegisterValueType<T>();
        return Store(new RepositoryItem<T>(name, data), exceptionHandler, cancellationToken);
    }

    /// <summary>The latest value stored as <typeparamref name="T"/> under <paramref name="name"/> (null when none).</summary>
    public RepositoryItem<T> RetrieveStored<T>(string name, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        RegisterValueType<T>();
        return RetrieveStored(name, exceptionHandler, cancellationToken) as RepositoryItem<T>;
    }
}
