// Part of the replacement of Zenletia.Common.Store (maker's framework, not in the first commit): what the
// storages call on the serializer besides the context entry points: writing and reading a whole item
// to and from a stream (164 PostgresStorage), the stamp that tells which set of serializer delegates wrote
// a database (164, 216: GetStamp into a Hasher), and value-type fields of stored items (140 Workspace:
// WriteValue/ReadValue of a UniqueId). Tasks<T>.CompletedTask is the shared completed task of a type
// (216).
using Miberia.Common.Hash;
using Zenletia.Common.Serialization;

namespace Zenletia.Common.Store;

public static class StoreSerializerExtensions
{
    /// <summary>Writes <paramref name="item"/> to <paramref name="stream"/>; true when it was written.</summary>
    public static bool Serialize(this Serializer serializer, object item, Stream stream, CancellationToken cancellationToken,
        Action<SerializerContext> init = null, Action<SerializerContext> done = null)
    {
        var ctx = serializer.CreateContext(stream, cancellationToken, true);
        ctx.SetSerializationIndex((item as IRepositoryItem)?.Name);
        return serializer.Serialize(item, ctx, init, done);
    }

    /// <summary>Reads an object written by <see cref="Serialize"/> from <paramref name="stream"/>.</summary>
    public static object Deserialize(this Serializer serializer, Stream stream, CancellationToken cancellationToken,
        Action<SerializerContext> init = null, Action<SerializerContext> done = null)
    {
        var ctx = serializer.CreateContext(stream, cancellationToken, false);
        return serializer.Deserialize(ctx, init, done);
    }

    /// <summary>
    /// Feeds the keys and type names of every serializer delegate (and, with
    /// <paramref name="withVersions"/>, the versions of their assemblies) into <paramref name="hasher"/>:
    /// data written under another stamp may not read back.
    /// </summary>
    public static void GetStamp(this Serializer serializer, ref Hasher hasher, bool withVersions)
    {
        var delegates = serializer.Delegates.OrderBy(d => d.Key).ToList();
        hasher.Write(delegates.Count);
        foreach (var d in delegates)
        {
            hasher.Write(d.Key);
            hasher.Write(d.Type.FullName);
            if (withVersions)
                hasher.Write(d.Type.Assembly.GetName().Version?.ToString());
        }
    }

    /// <summary>Writes a value (a <see cref="UniqueId"/> as its 64 bits, anything else as an object).</summary>
    public static void WriteValue<T>(this SerializerContext ctx, ref T value)
    {
        if (typeof(T) == typeof(UniqueId))
            ctx.Writer.Write(((UniqueId)(object)value).Value);
        else
            ctx.Write<T>(value);
    }

    /// <summary>Reads a value written by <see cref="WriteValue{T}"/> into <paramref name="value"/>.</summary>
    public static void ReadValue<T>(this SerializerContext ctx, ref T value)
    {
        if (typeof(T) == typeof(UniqueId))
            value = (T)(object)new UniqueId(ctx.Reader.ReadUInt64());
        else
            value = (T)ctx.Read();
    }
}

/// <summary>Shared completed tasks.</summary>
public static class Tasks<T>
{
    /// <summary>A completed task whose result is the default of <typeparamref name="T"/>.</summary>
    public static readonly Task<T> CompletedTask = Task.FromResult(default(T));
}
