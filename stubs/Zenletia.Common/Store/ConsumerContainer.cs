// Replaces Zenletia.Common.Store.ConsumerContainer (with its Relation, Relation.Base, Relation.Entry,
// Content, Producer, Producer.Set, Producer.Accessor, EnumDto and Serializer), LatestAccessor and
// FolderItemRefProducer of the maker's framework (not in the first commit), written from 140 Workspace,
// WorkspaceRelation and WorkspaceProducer. A consumer container is filled by a producer: the producer
// finds the container's items (a folder's files, sorted into one set per relation) and stores an entry
// for each, a name and a reference through an accessor that loads the item when it is first consumed.
// Consumers (the tasks) take the references relation by relation, fixing them (loading and storing the
// item); once everything is consumed the container completes: its content keeps the entries whose item
// loaded (with their ids), and that content is what a stored container serializes.
using System.Collections;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Extensions.Logging;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>A container whose items a producer finds and its consumers load.</summary>
public abstract class ConsumerContainer : ContainerItem
{
    private Relation[] relations = [];
    private Encoding encoding = Encoding.UTF8;
    private string indentString = "    ";
    private Content content;
    private Producer producer;
    private Task completion;

    /// <summary>A container to be read by its serializer.</summary>
    protected ConsumerContainer()
    {
    }

    /// <summary>A new version of <paramref name="origin"/> with <paramref name="content"/>.</summary>
    protected ConsumerContainer(ConsumerContainer origin, Content content)
        : base(origin.Name)
    {
        relations = origin.relations;
        encoding = origin.encoding;
        indentString = origin.indentString;
        this.content = content ?? throw new ArgumentNullException(nameof(content));
        SetRepository(origin.Repository);
    }

    /// <summary>A complete container.</summary>
    protected ConsumerContainer(string key, Encoding encoding, string indentStr, Relation[] allRelations, Content content)
        : base(key)
    {
        this.encoding = encoding ?? Encoding.UTF8;
        indentString = indentStr;
        relations = allRelations ?? [];
        this.content = content;
    }

    /// <summary>A container that <paramref name="producer"/> fills.</summary>
    protected ConsumerContainer(string name, Encoding encoding, Relation[] allRelations, Producer producer)
        : base(name)
    {
        this.encoding = encoding ?? Encoding.UTF8;
        relations = allRelations ?? [];
        this.producer = producer ?? throw new ArgumentNullException(nameof(producer));
        producer.Attach(this);
        SetRepository(producer.Repository);
    }

    /// <summary>The name of the kind of container.</summary>
    public abstract string Language { get; }

    /// <summary>The encoding of the container's sources.</summary>
    public Encoding Encoding => encoding;

    /// <summary>The indentation the container's sources use.</summary>
    public string IndentString => indentString;

    /// <summary>All the relations, one set of items each.</summary>
    public ImmutableArray<Relation> Relations => [.. relations];

    /// <summary>Whether everything was consumed (the content is final).</summary>
    public bool IsComplete => Volatile.Read(ref content) != null;

    /// <summary>The indices (into <see cref="Relations"/>) of the relations whose items are containers (null: none).</summary>
    protected abstract int[] GetChildContainerIndices();

    /// <summary>The indices (into <see cref="Relations"/>) of the relations whose items are plain items (null: none).</summary>
    protected abstract int[] GetChildItemIndices();

    /// <summary>An empty content of this container's kind, to be read by its serializer.</summary>
    protected abstract Content CreateEmptyContent();

    /// <summary>The identity of the item at <paramref name="location"/>, to find it again if its stored version is gone.</summary>
    protected virtual bool GetItemIdentity(uint location, ref LatestAccessor.Identity identity) => false;

    public override ImmutableArray<ContainerItem.Relation> ChildContainerRelations => Select(GetChildContainerIndices());

    public override ImmutableArray<ContainerItem.Relation> ChildItemRelations => Select(GetChildItemIndices());

    private ImmutableArray<ContainerItem.Relation> Select(int[] indices)
        => indices == null ? ImmutableArray<ContainerItem.Relation>.Empty : [.. indices.Select(i => (ContainerItem.Relation)relations[i])];

    /// <summary>The set index of <paramref name="relation"/>.</summary>
    protected int GetIndex(ContainerItem.Relation relation)
    {
        for (int i = 0; i < relations.Length; i++)
            if (Equals(relations[i], relation))
                return i;
        throw new ArgumentException($"{relation} is not a relation of {Name}.", nameof(relation));
    }

    /// <summary>The location of item <paramref name="index"/> of set <paramref name="set"/>.</summary>
    protected internal static uint EncodeLocation(int set, int index)
    {
        if ((uint)set > 0xFF || (uint)index > 0xFF_FFFF)
            throw new ArgumentOutOfRangeException(nameof(index), "Too many sets or items in a container.");
        return ((uint)set << 24) | (uint)index;
    }

    /// <summary>The set of <paramref name="location"/>; its item index in <paramref name="index"/>.</summary>
    protected static int DecodeLocation(uint location, out int index)
    {
        index = (int)(location & 0xFF_FFFF);
        return (int)(location >> 24);
    }

    /// <summary>The final content (the container completes first when it has not yet).</summary>
    protected Content GetContent()
    {
        if (Volatile.Read(ref content) is { } c)
            return c;
        CompleteAsync(LogAndSkip, CancellationToken.None).GetAwaiter().GetResult();
        return content;
    }

    private bool LogAndSkip(object sender, Exception exception)
    {
        Repository?.LoggerFactory?.CreateLogger(GetType()).LogWarning(exception, "An item of {Container} could not be loaded.", Name);
        return exception is not OperationCanceledException;
    }

    public override Task CompleteAsync(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        if (IsComplete)
            return Task.CompletedTask;
        var task = Volatile.Read(ref completion);
        if (task != null)
            return task;
        // Only the caller that publishes its task starts it, so the container completes once.
        var start = new Task<Task>(() => CompleteCoreAsync(exceptionHandler ?? LogAndSkip, cancellationToken));
        var mine = start.Unwrap();
        if (Interlocked.CompareExchange(ref completion, mine, null) != null)
            return completion;
        start.Start(TaskScheduler.Default);
        return mine;
    }

    private async Task CompleteCoreAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        await WaitDeferralsAsync(cancellationToken).ConfigureAwait(false);
        var p = producer;
        p.Produce();
        var repo = Repository ?? p.Repository;
        foreach (var entry in p.AllEntries())
        {
            cancellationToken.ThrowIfCancellationRequested();
            var r = entry.Ref;
            if (r != null && !r.IsFixed && !(r.Accessor is Producer.Accessor a && a.Attempted))
                await r.FixAsync(null, repo, exceptionHandler).ConfigureAwait(false);
        }
        Volatile.Write(ref content, p.CreateContent());
        producer = null;
    }

    public override async IAsyncEnumerable<ItemRef> GetRelatedItemsAsync(RefState state, ImmutableArray<ContainerItem.Relation> relations, ItemFilter filter,
        LoaderHost host, ExceptionHandler exceptionHandler, [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        var eh = Repository.OrRethrow(exceptionHandler);
        var repo = Repository;
        foreach (var relation in relations.IsDefault ? [] : relations)
        {
            int setIndex = GetIndex(relation);
            ((Relation)relation).EnsureInitialized();
            foreach (var (entry, location) in EntriesOf(setIndex))
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (entry.Ref == null || (filter != null && !filter(entry.Name, relation)))
                    continue;
                var r = Resolve(entry.Ref, location, repo, host);
                if (state == RefState.Fixed && !r.IsFixed)
                {
                    await r.FixAsync(null, repo, eh).ConfigureAwait(false);
                    if (!r.IsFixed)
                        continue;
                }
                yield return r;
            }
        }
    }

    /// <summary>The entries of set <paramref name="setIndex"/> with their locations: from the content, or as produced.</summary>
    private IEnumerable<(IEntry, uint)> EntriesOf(int setIndex)
    {
        if (Volatile.Read(ref content) is { } c)
        {
            var items = c.GetSet(setIndex);
            for (int i = 0; i < (items?.Length ?? 0); i++)
                yield return ((IEntry)items.GetValue(i), EncodeLocation(setIndex, i));
            yield break;
        }
        var p = producer;
        p.Produce();
        foreach (var e in p.EntriesOf(setIndex))
            yield return e;
    }

    /// <summary>A reference able to reach its item: bound to the repository, or by identity when its version is gone.</summary>
    private ItemRef Resolve(ItemRef r, uint location, Repository repo, LoaderHost host)
    {
        if (repo == null || !r.IsFixed || r.Accessor != null || r.GetCachedItem<IRepositoryItem>() != null)
            return r;
        if (repo.Exists(r.Id))
            return r.Bind(repo);
        var identity = default(LatestAccessor.Identity);
        if (GetItemIdentity(location, ref identity) && identity.Name != null)
            return new ItemRef(new LatestAccessor(repo, host, identity));
        return r.Bind(repo);
    }

    /// <summary>An entry of a set: a name and a reference.</summary>
    public interface IEntry
    {
        string Name { get; }

        ItemRef Ref { get; }
    }

    /// <summary>A set of items: what the producer stores in it, and the entries it keeps.</summary>
    public new abstract class Relation : ContainerItem.Relation
    {
        private protected Relation()
        {
        }

        /// <summary>Where the relation's items are read from.</summary>
        protected virtual IItemSourceStore GetSourceStore(Repository repo, LoaderHost host) => FileSystemItemSourceStore.Instance;

        internal IItemSourceStore SourceStoreFor(Repository repo, LoaderHost host) => GetSourceStore(repo, host) ?? FileSystemItemSourceStore.Instance;

        /// <summary>Adds the item named <paramref name="itemName"/> at <paramref name="location"/> to <paramref name="set"/>.</summary>
        internal abstract unsafe void Add(Producer producer, ref Producer.Set set, string itemName, void* data, uint location);

        internal abstract Array CreateArray(int length);

        /// <summary>An entry: the item's name and its reference.</summary>
        public struct Entry<TRef> : IEntry where TRef : ItemRef
        {
            public string name;
            public TRef theRef;

            public Entry(string name, TRef theRef)
            {
                this.name = name;
                this.theRef = theRef;
            }

            readonly string IEntry.Name => name;

            readonly ItemRef IEntry.Ref => theRef;
        }

        /// <summary>A relation whose entries are <typeparamref name="TEntry"/> referring to <typeparamref name="TItem"/> items.</summary>
        public abstract class Base<TEntry, TItem, TRef> : Relation
            where TEntry : struct, IEntry
            where TItem : class
            where TRef : ItemRef
        {
            /// <summary>How many entries a chunk of a set holds.</summary>
            protected const int ChunkSize = 256;

            /// <summary>Fills <paramref name="chunk"/>[<paramref name="itemIndex"/>] with the entry of <paramref name="itemName"/>.</summary>
            protected abstract unsafe void Store(Producer producer, ref Producer.Set set, TEntry[] chunk, int itemIndex, string itemName, void* data, uint location);

            internal sealed override unsafe void Add(Producer producer, ref Producer.Set set, string itemName, void* data, uint location)
            {
                int index = set.count % ChunkSize;
                if (index == 0)
                    (set.chunks ??= new List<Array>()).Add(new TEntry[ChunkSize]);
                Store(producer, ref set, (TEntry[])set.chunks[^1], index, itemName, data, location);
                set.count++;
            }

            internal sealed override Array CreateArray(int length) => new TEntry[length];
        }
    }

    /// <summary>The final entries of a container, set by set.</summary>
    public new abstract class Content
    {
        /// <summary>The entries of set <paramref name="index"/> (an array of the relation's entry type).</summary>
        protected abstract Array GetSetItems(int index);

        /// <summary>The host the children of the container load under.</summary>
        protected abstract LoaderHost GetChildrenHost(LoaderHost host);

        public abstract void Serialize(SerializerContext ctx);

        public abstract void Deserialize(SerializerContext ctx);

        internal Array GetSet(int index) => GetSetItems(index);

        /// <summary>The first <paramref name="count"/> entries of <paramref name="chunks"/>, in one array.</summary>
        protected static T[] ChunksToArray<T>(Array[] chunks, int count)
        {
            var result = new T[count];
            int at = 0;
            foreach (var chunk in chunks ?? [])
            {
                int n = Math.Min(chunk.Length, count - at);
                if (n <= 0)
                    break;
                Array.Copy(chunk, 0, result, at, n);
                at += n;
            }
            return result;
        }
    }

    /// <summary>Finds the items of a container and stores an entry for each in the set of its relation.</summary>
    public abstract class Producer
    {
        /// <summary>The repository the items load into.</summary>
        protected readonly Repository repo;

        /// <summary>The host the items load under.</summary>
        protected readonly LoaderHost host;

        /// <summary>The name of the container item (e.g. the workspace file).</summary>
        protected readonly string itemName;

        /// <summary>How many items were stored, over all sets.</summary>
        protected int globalCount;

        private readonly Relation[] relations;
        private readonly Set[] sets;
        private readonly object gate = new();
        private bool produced;
        private ConsumerContainer container;

        protected Producer(string itemName, Relation[] relations, in LoadContext context)
        {
            this.itemName = itemName;
            this.relations = relations ?? [];
            sets = new Set[this.relations.Length];
            repo = context.repo;
            host = context.host;
            SourceStore = context.sourceStore ?? FileSystemItemSourceStore.Instance;
        }

        internal Repository Repository => repo;

        /// <summary>Where the container item itself is read from.</summary>
        protected IItemSourceStore SourceStore { get; }

        internal void Attach(ConsumerContainer owner) => container = owner;

        /// <summary>Finds the items (once).</summary>
        internal void Produce()
        {
            lock (gate)
            {
                if (produced)
                    return;
                foreach (var r in relations)
                    r.EnsureInitialized();
                Run();
                produced = true;
            }
        }

        /// <summary>Finds the items and stores each with <see cref="StoreItem"/>.</summary>
        protected abstract void Run();

        /// <summary>Stores an entry for <paramref name="name"/> in set <paramref name="setIndex"/>.</summary>
        protected unsafe void StoreItem(int setIndex, string name, bool isLast)
        {
            ref Set set = ref sets[setIndex];
            uint location = EncodeLocation(setIndex, set.count);
            relations[setIndex].Add(this, ref set, name, null, location);
            globalCount++;
        }

        /// <summary>Remembers the store key of the item loaded at <paramref name="location"/>.</summary>
        protected virtual void StoreKey(ItemKey.Token key, uint location)
        {
        }

        /// <summary>The content of the container once its items were consumed.</summary>
        protected abstract Content CreateContainerContent(Set[] sets);

        internal Content CreateContent() => CreateContainerContent(sets);

        internal IEnumerable<(IEntry, uint)> EntriesOf(int setIndex)
        {
            var set = sets[setIndex];
            for (int i = 0; i < set.count; i++)
                yield return ((IEntry)set.chunks[i / 256].GetValue(i % 256), EncodeLocation(setIndex, i));
        }

        internal IEnumerable<IEntry> AllEntries()
        {
            for (int s = 0; s < sets.Length; s++)
                foreach (var (e, _) in EntriesOf(s))
                    yield return e;
        }

        /// <summary>The items of one relation, as produced: chunks of entries.</summary>
        public struct Set
        {
            internal List<Array> chunks;
            internal int count;

            /// <summary>The chunks of entries (the last one may be partly filled).</summary>
            public readonly Array[] Chunks => chunks?.ToArray() ?? [];

            /// <summary>How many entries the set holds.</summary>
            public readonly int Count => count;
        }

        /// <summary>Loads a produced item (from its source, through the repository) when it is first consumed.</summary>
        public sealed class Accessor : IItemAccessor
        {
            private readonly Producer producer;
            private readonly string itemName;
            private readonly uint location;
            private Task<IRepositoryItem> loading;

            public Accessor(Producer producer, string itemName, uint location)
            {
                this.producer = producer ?? throw new ArgumentNullException(nameof(producer));
                this.itemName = itemName;
                this.location = location;
            }

            /// <summary>Whether loading was tried.</summary>
            public bool Attempted => loading != null;

            public IRepositoryItem GetCachedItem() => loading is { IsCompletedSuccessfully: true } t ? t.Result : null;

            public Task<IRepositoryItem> GetItemAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
            {
                var task = Volatile.Read(ref loading);
                if (task != null)
                    return task;
                var mine = LoadAsync(exceptionHandler, cancellationToken);
                return Interlocked.CompareExchange(ref loading, mine, null) ?? mine;
            }

            private async Task<IRepositoryItem> LoadAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
            {
                await Task.Yield();
                var item = await producer.repo.LoadAsync(itemName, producer.host, exceptionHandler, cancellationToken).ConfigureAwait(false);
                if (item != null)
                {
                    var setIndex = DecodeLocation(location, out _);
                    var store = producer.relations[setIndex].SourceStoreFor(producer.repo, producer.host);
                    if (store.GetKey(itemName, Loader.GetFlavor(producer.host, itemName)) is { } key)
                        producer.StoreKey(key.CreateToken(itemName), location);
                }
                return item;
            }

            public override string ToString() => itemName;
        }
    }

    /// <summary>The state an enumeration of entries carries.</summary>
    public struct EnumDto<TIn, TOut>
    {
        public TIn input;
        public TOut output;
        public int index;
    }

    /// <summary>
    /// Serializer base of consumer containers: writes the name, encoding, indentation, relations and
    /// content (the container completes first); reads them back in the same order.
    /// </summary>
    public new abstract class Serializer<T> : ISerializerDelegate where T : ConsumerContainer
    {
        public abstract long Key { get; }

        public Type Type => typeof(T);

        protected abstract T CreateObject(SerializerContext ctx);

        protected virtual void SerializeItem(T node, SerializerContext ctx)
        {
            var content = node.GetContent();
            var w = ctx.Writer;
            w.Write(node.Name ?? string.Empty);
            w.Write(node.encoding.WebName);
            w.Write(node.indentString ?? string.Empty);
            ctx.WritePacked((uint)node.relations.Length);
            foreach (var r in node.relations)
                ctx.Write<object>(r);
            content.Serialize(ctx);
        }

        protected virtual void DeserializeItem(T node, SerializerContext ctx)
        {
            var r = ctx.Reader;
            var name = r.ReadString();
            node.Name = name.Length == 0 ? null : name;
            node.encoding = Encoding.GetEncoding(r.ReadString());
            node.indentString = r.ReadString();
            var relations = new Relation[ctx.ReadPacked()];
            for (int i = 0; i < relations.Length; i++)
                relations[i] = (Relation)ctx.Read();
            node.relations = relations;
            var content = node.CreateEmptyContent();
            content.Deserialize(ctx);
            node.content = content;
        }

        void ISerializerDelegate.Write(object value, SerializerContext ctx) => SerializeItem((T)value, ctx);

        object ISerializerDelegate.Read(SerializerContext ctx)
        {
            var node = CreateObject(ctx);
            DeserializeItem(node, ctx);
            return node;
        }
    }
}

/// <summary>Reaches the latest version of an item by its identity (its name and source).</summary>
public sealed class LatestAccessor : IItemAccessor
{
    private readonly Repository repo;
    private readonly LoaderHost host;
    private readonly Identity identity;
    private Task<IRepositoryItem> loading;

    public LatestAccessor(Repository repo, LoaderHost host, in Identity identity)
    {
        this.repo = repo ?? throw new ArgumentNullException(nameof(repo));
        this.host = host;
        this.identity = identity;
    }

    public IRepositoryItem GetCachedItem() => loading is { IsCompletedSuccessfully: true } t ? t.Result : null;

    public Task<IRepositoryItem> GetItemAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        var task = Volatile.Read(ref loading);
        if (task != null)
            return task;
        var mine = LoadAsync(exceptionHandler, cancellationToken);
        return Interlocked.CompareExchange(ref loading, mine, null) ?? mine;
    }

    private async Task<IRepositoryItem> LoadAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        => await repo.RetrieveAsync(identity.Name, RetrieveFlags.Stored, exceptionHandler, cancellationToken).ConfigureAwait(false)
            ?? await repo.LoadAsync(identity.Name, host, exceptionHandler, cancellationToken).ConfigureAwait(false);

    /// <summary>What identifies an item: its name, when its source was written (default: unknown) and where it is read.</summary>
    public struct Identity
    {
        public string Name { get; private set; }

        public DateTime LastWriteTime { get; private set; }

        public IItemSourceStore SourceStore { get; private set; }

        public void Set(string name, DateTime lastWriteTime, IItemSourceStore sourceStore)
        {
            Name = name;
            LastWriteTime = lastWriteTime;
            SourceStore = sourceStore;
        }
    }
}

/// <summary>A producer whose items are the files of the container's folder, sorted into sets by extension.</summary>
public abstract class FolderItemRefProducer : ConsumerContainer.Producer
{
    /// <summary>The set of each extension (keys compare by extension: a file name finds its extension's set).</summary>
    protected readonly Dictionary<string, int> ext2Set;

    private readonly string[] searchPatterns;

    /// <param name="itemName">The container item; its folder is searched (unless its own file lists the items).</param>
    /// <param name="searchPatterns">The file patterns ("*.sql") to search for.</param>
    /// <param name="ext2Set">The set of each extension.</param>
    protected FolderItemRefProducer(string itemName, ConsumerContainer.Relation[] relations, string[] searchPatterns, Dictionary<string, int> ext2Set, in LoadContext context)
        : base(itemName, relations, in context)
    {
        this.searchPatterns = searchPatterns ?? [];
        this.ext2Set = ext2Set ?? new Dictionary<string, int>(ExtensionComparer.Instance);
    }

    /// <summary>Produces the items listed in the container's own file; false when the file lists none (the folder is then searched).</summary>
    protected abstract bool ProduceFromCustomFile(Stream stream);

    /// <summary>Stores the file <paramref name="itemName"/> in the set of its extension.</summary>
    protected virtual void ProduceItem(string itemName, bool isLast)
    {
        if (ext2Set.TryGetValue(itemName, out var setIndex))
            StoreItem(setIndex, itemName, isLast);
    }

    protected override void Run()
    {
        var path = Path.GetFullPath(itemName);
        if (File.Exists(path))
        {
            using var stream = SourceStore.OpenRead(path);
            if (ProduceFromCustomFile(stream))
                return;
        }
        var folder = Path.GetDirectoryName(path);
        if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            return;
        var comparer = repo?.FileSystem.FilenameComparer ?? StringComparer.Ordinal;
        var files = new SortedSet<string>(comparer);
        var options = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true, MatchType = MatchType.Win32, MatchCasing = MatchCasing.CaseInsensitive };
        foreach (var pattern in searchPatterns)
            foreach (var file in Directory.EnumerateFiles(folder, pattern, options))
                if (!string.Equals(file, path, StringComparison.Ordinal))
                    files.Add(file);
        int n = 0;
        foreach (var file in files)
            ProduceItem(file, ++n == files.Count);
    }

    /// <summary>Compares file names (or extensions) by their extension, ignoring case.</summary>
    public sealed class ExtensionComparer : IEqualityComparer<string>
    {
        public static readonly ExtensionComparer Instance = new();

        private ExtensionComparer()
        {
        }

        private static string Extension(string s) => s == null ? null : s.StartsWith('.') && s.IndexOfAny(['/', '\\']) < 0 && s.LastIndexOf('.') == 0 ? s : Path.GetExtension(s);

        public bool Equals(string x, string y) => string.Equals(Extension(x), Extension(y), StringComparison.OrdinalIgnoreCase);

        public int GetHashCode(string obj) => StringComparer.OrdinalIgnoreCase.GetHashCode(Extension(obj) ?? string.Empty);
    }
}

/// <summary>The value types stored containers write (the relation index arrays of 140 Workspace).</summary>
[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal sealed class Int32ArraySerializer : SerializerDelegate<int[]>
{
    public override long Key => 637656824432439601L;

    protected override void Serialize(int[] value, SerializerContext ctx)
    {
        ctx.WritePacked((uint)value.Length);
        foreach (var v in value)
            ctx.Writer.Write(v);
    }

    protected override int[] CreateObject(SerializerContext ctx)
    {
        var result = new int[ctx.ReadPacked()];
        for (int i = 0; i < result.Length; i++)
            result[i] = ctx.Reader.ReadInt32();
        return result;
    }
}
