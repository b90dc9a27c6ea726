// Replaces Zenletia.Common.Serialization (Serializer, SerializerContext, ISerializerDelegate, ValueSerializerDelegate<T>,
// SerializerDelegate<T>, SerializerException) of the maker's framework (not in the first commit):
// a binary writer/reader of object graphs. Every serializable type has a delegate, exported through
// MEF as ISerializerDelegate, that names a unique Key; an object is written as its delegate's Key
// followed by what the delegate writes, and read back by looking the Key up.
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Reflection;
using Zenletia.Common.AST;

namespace Zenletia.Common.Serialization;

/// <summary>Writes and reads the objects of one type.</summary>
public interface ISerializerDelegate
{
    /// <summary>The key that marks objects of <see cref="Type"/> in serialized data (never 0).</summary>
    long Key { get; }

    /// <summary>The type the delegate handles (exactly; subclasses have their own delegates).</summary>
    Type Type { get; }

    void Write(object value, SerializerContext ctx);

    object Read(SerializerContext ctx);
}

/// <summary>
/// The delegate of a plain (non-node) type: <see cref="Serialize"/> writes the fields,
/// <see cref="CreateObject"/> makes the object (reading what its constructor needs) and
/// <see cref="Deserialize"/> reads the rest into it.
/// </summary>
public abstract class SerializerDelegate<T> : ISerializerDelegate
{
    public abstract long Key { get; }

    public Type Type => typeof(T);

    protected abstract void Serialize(T value, SerializerContext ctx);

    protected abstract T CreateObject(SerializerContext ctx);

    protected virtual void Deserialize(T value, SerializerContext ctx)
    {
    }

    void ISerializerDelegate.Write(object value, SerializerContext ctx) => Serialize((T)value, ctx);

    object ISerializerDelegate.Read(SerializerContext ctx)
    {
        var value = CreateObject(ctx);
        ctx.Created(value);
        Deserialize(value, ctx);
        return value;
    }
}

/// <summary>
/// The delegate of a value type (not shared, so no back references): <see cref="Serialize"/> writes the
/// fields and <see cref="Deserialize"/> reads them into a default value.
/// </summary>
public abstract class ValueSerializerDelegate<T> : ISerializerDelegate
    where T : struct
{
    public abstract long Key { get; }

    public Type Type => typeof(T);

    protected abstract void Serialize(in T value, SerializerContext ctx);

    protected abstract void Deserialize(ref T value, SerializerContext ctx);

    void ISerializerDelegate.Write(object value, SerializerContext ctx)
    {
        var typed = (T)value;
        Serialize(in typed, ctx);
    }

    object ISerializerDelegate.Read(SerializerContext ctx)
    {
        var value = default(T);
        Deserialize(ref value, ctx);
        return value;
    }
}

/// <summary>Serialized data that cannot be read.</summary>
public class SerializerException : Exception
{
    public SerializerException(string message)
        : base(message)
    {
    }

    public SerializerException(string message, Exception inner)
        : base(message, inner)
    {
    }
}

/// <summary>
/// The set of serializer delegates (from a MEF container) and the entry points that write and read a
/// whole object: a mark, then the object.
/// </summary>
public class Serializer
{
    /// <summary>Starts every serialized stream.</summary>
    private const uint Mark = 0x5A53_4552; // "ZSER"

    private readonly Dictionary<Type, ISerializerDelegate> byType = new();
    private readonly Dictionary<long, ISerializerDelegate> byKey = new();

    /// <summary>Keys two types share (two versions of one AST in one process: 220's and 062's Spark SQL nodes).</summary>
    private readonly HashSet<long> sharedKeys = new();

    /// <summary>The registered delegates (the storages stamp their data with them).</summary>
    internal IEnumerable<ISerializerDelegate> Delegates => byKey.Values;

    /// <summary>Uses the <see cref="ISerializerDelegate"/> exports of <paramref name="container"/>.</summary>
    public Serializer(CompositionContainer container)
        : this(container.GetExportedValues<ISerializerDelegate>())
    {
    }

    public Serializer(IEnumerable<ISerializerDelegate> delegates)
    {
        foreach (var d in PrimitiveSerializers.All)
            Register(d);
        foreach (var d in delegates)
            Register(d);
    }

    /// <summary>A serializer of the delegates exported by the given assemblies (and this one).</summary>
    public static Serializer ForAssemblies(params Assembly[] assemblies)
    {
        var catalogs = assemblies.Append(typeof(Serializer).Assembly).Distinct().Select(a => (ComposablePartCatalog)new AssemblyCatalog(a));
        using var catalog = new AggregateCatalog(catalogs);
        using var container = new CompositionContainer(catalog);
        return new Serializer(container);
    }

    /// <summary>Adds a delegate; its key and type must be new.</summary>
    public void Register(ISerializerDelegate d)
    {
        if (d.Key == 0)
            throw new SerializerException($"Serializer delegate {d.GetType().FullName} has the reserved key 0.");
        // Either type is written; data with a shared key cannot be read back (ForKey throws).
        if (byKey.TryGetValue(d.Key, out var other) && other.Type != d.Type)
        {
            sharedKeys.Add(d.Key);
            byType[d.Type] = d;
            return;
        }
        byKey[d.Key] = d;
        byType[d.Type] = d;
    }

    internal ISerializerDelegate ForType(Type type)
        => byType.TryGetValue(type, out var d) ? d
            // One delegate may serve every closed type of a generic class (CompoundRef<T>): it names its open type.
            : type.IsConstructedGenericType && byType.TryGetValue(type.GetGenericTypeDefinition(), out d) ? d
            // A class without a delegate of its own is written by its nearest base class's delegate (the dialects'
            // key factories, e.g. 194 PgSymbolKeyFactory, by 085's SqlSymbolKeyFactory one).
            : ForBaseType(type) ?? throw new SerializerException($"No serializer delegate for {type.FullName}.");

    private ISerializerDelegate ForBaseType(Type type)
    {
        for (var t = type.BaseType; t != null && t != typeof(object); t = t.BaseType)
            if (byType.TryGetValue(t, out var d))
                return d;
        return null;
    }

    internal ISerializerDelegate ForKey(long key)
        => sharedKeys.Contains(key) ? throw new SerializerException($"Serializer key {key} is used by more than one type.")
            : byKey.TryGetValue(key, out var d) ? d : throw new SerializerException($"No serializer delegate for key {key}.");

    /// <summary>A context that writes to (<paramref name="write"/> true) or reads from <paramref name="stream"/>.</summary>
    public SerializerContext CreateContext(Stream stream, CancellationToken cancellationToken = default, bool write = true)
        => new SerializerContext(this, stream, write, cancellationToken);

    /// <summary>Writes the mark and <paramref name="value"/>; true when it was written.</summary>
    public bool Serialize(object value, SerializerContext ctx, Action<SerializerContext> init = null, Action<SerializerContext> done = null)
    {
        init?.Invoke(ctx);
        ctx.Writer.Write(Mark);
        ctx.Write<object>(value);
        ctx.Writer.Flush();
        done?.Invoke(ctx);
        return true;
    }

    /// <summary>Reads an object written by <see cref="Serialize"/>.</summary>
    public object Deserialize(SerializerContext ctx, Action<SerializerContext> init = null, Action<SerializerContext> done = null)
    {
        init?.Invoke(ctx);
        if (ctx.Reader.ReadUInt32() != Mark)
            throw new SerializerException("Mark mismatch");
        var value = ctx.Read();
        done?.Invoke(ctx);
        return value;
    }
}

/// <summary>The state of one write or read: the stream and the delegates.</summary>
public class SerializerContext
{
    private readonly Serializer serializer;
    private readonly CancellationToken cancellationToken;
    private BinaryWriter writer;
    private BinaryReader reader;

    internal SerializerContext(Serializer serializer, Stream stream, bool write, CancellationToken cancellationToken)
    {
        this.serializer = serializer;
        this.cancellationToken = cancellationToken;
        if (write)
            writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, leaveOpen: true);
        else
            reader = new BinaryReader(stream, System.Text.Encoding.UTF8, leaveOpen: true);
    }

    public BinaryWriter Writer => writer ?? throw new InvalidOperationException("The context reads.");

    public BinaryReader Reader => reader ?? throw new InvalidOperationException("The context writes.");

    /// <summary>The name of the item being written or read (for messages).</summary>
    public string SerializationIndex { get; private set; }

    public void SetSerializationIndex(string name) => SerializationIndex = name;

    /// <summary>The repository that writes or reads the item (null outside a repository).</summary>
    public Zenletia.Common.Store.Repository Repository { get; internal set; }

    /// <summary>
    /// Marks an object (of a reference type other than string) written earlier in the same stream: its
    /// number follows. Graphs with shared objects and cycles (a symbol that writes the scope holding it)
    /// are written once per object.
    /// </summary>
    private const long BackReference = -1L;

    private Dictionary<object, int> written;
    private List<object> read;
    private Stack<int> pending;

    /// <summary>Whether objects of a delegate's type are written once per stream (reference types other than strings).</summary>
    private static bool IsShared(ISerializerDelegate d) => !d.Type.IsValueType && d.Type != typeof(string);

    /// <summary>Writes an object (null allowed): its delegate's key, then its content (or a reference to where it was written before).</summary>
    public void Write<T>(T node)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (node == null)
        {
            Writer.Write(0L);
            return;
        }
        var d = serializer.ForType(node.GetType());
        if (IsShared(d))
        {
            written ??= new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
            if (written.TryGetValue(node, out int index))
            {
                Writer.Write(BackReference);
                WritePacked((uint)index);
                return;
            }
            written[node] = written.Count;
        }
        Writer.Write(d.Key);
        d.Write(node, this);
    }

    /// <summary>Reads an object written by <see cref="Write{T}"/>.</summary>
    public object Read()
    {
        cancellationToken.ThrowIfCancellationRequested();
        long key = Reader.ReadInt64();
        if (key == 0)
            return null;
        if (key == BackReference)
        {
            int index = (int)ReadPacked();
            if (read == null || index >= read.Count || read[index] == null)
                throw new SerializerException($"The data refers to object {index}, which is not read yet (a cycle through an object its delegate makes only after reading its content).");
            return read[index];
        }
        var d = serializer.ForKey(key);
        if (!IsShared(d))
            return d.Read(this);
        read ??= new List<object>();
        pending ??= new Stack<int>();
        int slot = read.Count;
        read.Add(null);
        pending.Push(slot);
        try
        {
            var value = d.Read(this);
            read[slot] = value;
            return value;
        }
        finally
        {
            pending.Pop();
        }
    }

    /// <summary>
    /// Called by a delegate with the object it made before it reads the object's content, so that
    /// references back to the object from within its content resolve to it.
    /// </summary>
    public void Created(object value)
    {
        if (pending != null && pending.Count > 0 && read[pending.Peek()] == null)
            read[pending.Peek()] = value;
    }

    public T Read<T>() => (T)Read();

    /// <summary>Writes an unsigned number in 7-bit groups.</summary>
    public void WritePacked(uint value) => Writer.Write7BitEncodedInt((int)value);

    public uint ReadPacked() => (uint)Reader.Read7BitEncodedInt();

    /// <summary>Writes the number of items, then each item with <paramref name="writeItem"/>.</summary>
    public void Write<T>(IEnumerable<T> items, Action<T, SerializerContext> writeItem)
    {
        var list = items as ICollection<T> ?? items?.ToList();
        if (list == null)
        {
            WritePacked(0);
            Writer.Write(false);
            return;
        }
        WritePacked((uint)list.Count);
        Writer.Write(true);
        foreach (var item in list)
            writeItem(item, this);
    }

    /// <summary>
    /// Reads items written by <see cref="Write{T}(IEnumerable{T}, Action{T, SerializerContext})"/>:
    /// <paramref name="create"/> makes the collection for the count, <paramref name="readItem"/> reads
    /// item i into it.
    /// </summary>
    public TCollection ReadCollection<TCollection>(Func<int, TCollection> create, Action<int, TCollection, SerializerContext> readItem)
    {
        int n = (int)ReadPacked();
        if (!Reader.ReadBoolean())
            return default;
        var c = create(n);
        for (int i = 0; i < n; i++)
            readItem(i, c, this);
        return c;
    }

    /// <summary>Reads items written by <see cref="Write{T}(IEnumerable{T}, Action{T, SerializerContext})"/> into an array.</summary>
    public T[] ReadArray<T>(Func<SerializerContext, T> readItem)
    {
        int n = (int)ReadPacked();
        if (!Reader.ReadBoolean())
            return null;
        var a = new T[n];
        for (int i = 0; i < n; i++)
            a[i] = readItem(this);
        return a;
    }

    /// <summary>Writes the number of pairs, then each key with <paramref name="writeKey"/> and its value with <paramref name="writeValue"/>.</summary>
    public void Write<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> pairs, Action<TKey, SerializerContext> writeKey, Action<TValue, SerializerContext> writeValue)
        => Write(pairs, (pair, ctx) =>
        {
            writeKey(pair.Key, ctx);
            writeValue(pair.Value, ctx);
        });

    /// <summary>
    /// Reads pairs written by <see cref="Write{TKey, TValue}"/>: <paramref name="create"/> makes the dictionary
    /// for the count, <paramref name="readKey"/> and <paramref name="readValue"/> read each pair.
    /// </summary>
    public TCollection ReadCollection<TCollection, TKey, TValue>(Func<int, TCollection> create, Func<SerializerContext, TKey> readKey, Func<SerializerContext, TValue> readValue)
        where TCollection : IDictionary<TKey, TValue>
        => ReadCollection(create, (i, c, ctx) =>
        {
            var key = readKey(ctx);
            c.Add(key, readValue(ctx));
        });

    internal void WriteLocation(in LocationInfo l)
    {
        var w = Writer;
        w.Write7BitEncodedInt(l.StartOffset);
        w.Write7BitEncodedInt(l.EndOffset);
        w.Write7BitEncodedInt(l.StartLine);
        w.Write7BitEncodedInt(l.StartColumn);
        w.Write7BitEncodedInt(l.EndLine);
        w.Write7BitEncodedInt(l.EndColumn);
        w.Write7BitEncodedInt(l.VSpacing);
        // The recorded spacing as tabs + 1 (0: none recorded) and spaces.
        w.Write7BitEncodedInt(l.HSpacing == null ? 0 : l.HSpacing.Tabs + 1);
        if (l.HSpacing != null)
            w.Write7BitEncodedInt(l.HSpacing.Spaces);
    }

    internal LocationInfo ReadLocation()
    {
        var r = Reader;
        var l = new LocationInfo(r.Read7BitEncodedInt(), r.Read7BitEncodedInt(), r.Read7BitEncodedInt(),
            r.Read7BitEncodedInt(), r.Read7BitEncodedInt(), r.Read7BitEncodedInt());
        l.VSpacing = r.Read7BitEncodedInt();
        int tabs = r.Read7BitEncodedInt();
        if (tabs > 0)
            l.HSpacing = HSpacingFactory.Create(tabs - 1, r.Read7BitEncodedInt());
        return l;
    }

    internal void WriteComments(Comments comments)
    {
        var w = Writer;
        if (comments == null || comments.IsEmpty)
        {
            w.Write(false);
            return;
        }
        w.Write(true);
        foreach (var pos in new[] { CommentPos.Above, CommentPos.Left, CommentPos.Right, CommentPos.Below })
        {
            var list = comments[pos];
            w.Write7BitEncodedInt(list.Count);
            foreach (var c in list)
            {
                w.Write(c is LineComment);
                w.Write(c.Text ?? string.Empty);
                WriteLocation(c.Location);
            }
        }
    }

    internal Comments ReadComments()
    {
        var r = Reader;
        if (!r.ReadBoolean())
            return null;
        var comments = new Comments();
        foreach (var pos in new[] { CommentPos.Above, CommentPos.Left, CommentPos.Right, CommentPos.Below })
        {
            int n = r.Read7BitEncodedInt();
            for (int i = 0; i < n; i++)
            {
                bool line = r.ReadBoolean();
                var text = r.ReadString();
                var loc = ReadLocation();
                comments.Add(line ? new LineComment(text, loc) : new BlockComment(text, loc), pos);
            }
        }
        return comments;
    }

    /// <summary>Makes an error node of <typeparamref name="T"/> through its constructor taking the raw tokens.</summary>
    internal T CreateErrorNode<T>(Sequence<PlainAtom> text) where T : Compound
    {
        var ctor = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Sequence<PlainAtom>) }, null)
            ?? throw new SerializerException($"{typeof(T).FullName} has no error-node constructor.");
        return (T)ctor.Invoke(new object[] { text });
    }
}
