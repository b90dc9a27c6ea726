namespace Zenletia.Common.Serialization;

/// <summary>
/// A serializer delegate built from a key and two functions: one that writes a value and one that
/// reads it back. Used for decorations and small values that are not nodes.
/// </summary>
public class LambdaSerializer<T> : ISerializerDelegate
{
    private readonly Action<T, SerializerContext> write;
    private readonly Func<SerializerContext, T> read;

    public LambdaSerializer(long key, Action<T, SerializerContext> write, Func<SerializerContext, T> read)
    {
        Key = key;
        this.write = write ?? throw new ArgumentNullException(nameof(write));
        this.read = read ?? throw new ArgumentNullException(nameof(read));
    }

    public long Key { get; }

    public Type Type => typeof(T);

    void ISerializerDelegate.Write(object value, SerializerContext ctx) => write((T)value, ctx);

    object ISerializerDelegate.Read(SerializerContext ctx) => read(ctx);
}

/// <summary>The delegate of a value type (enum, struct, tuple) given by its write and read functions.</summary>
public class ValueSerializer<T> : LambdaSerializer<T>
    where T : struct
{
    public ValueSerializer(long key, Action<T, SerializerContext> write, Func<SerializerContext, T> read)
        : base(key, write, read)
    {
    }
}

/// <summary>The delegate of a reference type given by its write and read functions.</summary>
public class ObjectSerializer<T> : LambdaSerializer<T>
    where T : class
{
    public ObjectSerializer(long key, Action<T, SerializerContext> write, Func<SerializerContext, T> read)
        : base(key, write, read)
    {
    }
}
