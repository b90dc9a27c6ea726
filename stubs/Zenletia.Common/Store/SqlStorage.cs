// Replaces Zenletia.Common.Store.SqlStorage<TConnection> of the maker's framework (not in the first
// commit): the base of storages that index versions in a SQL database and keep the serialized items in
// data files of their folder (216 SqliteStorage). Written from its subclass: the data files are
// numbered by the database ("<id:X8>.bin"); writers take a file of the right kind (loaded or stored items)
// from a pool, append at its end and give it back with its new length (GetFileId/ReleaseFileId); a file
// that grew past MaxFileLength is retired (no more appends) and deleted once its last version is
// discarded; at open the subclass's connection checks the schema against the serializer stamp and
// sorts the files found on disk into valid and invalid ones (Setup), and invalid files are deleted.
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using Microsoft.Extensions.Logging;
using Miberia.Common.Hash;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>A storage that indexes versions in a SQL database and keeps items in data files.</summary>
public abstract class SqlStorage<TConnection> : Storage
    where TConnection : SqlStorage<TConnection>.SqlConnection
{
    private const string DataFileExtension = ".bin";
    private const int BufferSize = 64 * 1024;
    private const ulong StampSeed = 0x5A53_514C_5354_4F52UL;

    /// <summary>The folder of the database and the data files (argument "Folder").</summary>
    protected readonly string folder;

    private readonly ConcurrentBag<TConnection> idleConnections = new();
    private readonly List<TConnection> allConnections = new();
    private readonly SemaphoreSlim connectionSlots;
    private readonly object fileGate = new();
    private readonly Dictionary<FileFlags, List<(uint id, long length)>> freeFiles = new();
    private readonly HashSet<uint> retiredFiles = new();
    private readonly long loadedFileRetention;
    private readonly long storedFileRetention;

    protected SqlStorage(CompositionContainer container, Dictionary<string, string> args)
        : base(container, args)
    {
        if (!this.args.TryGetValue("Folder", out var f) || string.IsNullOrWhiteSpace(f))
            throw new ArgumentException("Missing Folder argument.");
        folder = Path.GetFullPath(f);
        loadedFileRetention = GetDays("LoadedFileRetentionDays", 30);
        storedFileRetention = GetDays("StoredFileRetentionDays", 7);
        connectionSlots = new SemaphoreSlim(MaxConnections);
    }

    /// <summary>How many connections may be open at once (one: an in-memory database is one connection).</summary>
    protected virtual int MaxConnections => 1;

    /// <summary>The length past which a data file takes no more items.</summary>
    protected virtual long MaxFileLength => 64L * 1024 * 1024;

    /// <summary>How the schema was found when the storage opened.</summary>
    public SchemaState State { get; private set; }

    /// <summary>Makes a new (closed) connection to the database.</summary>
    protected abstract TConnection CreateConnection();

    private long GetDays(string name, int defaultDays)
    {
        double days = defaultDays;
        if (args.TryGetValue(name, out var text) && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out days))
            throw new ArgumentException($"{name} must be a number of days.");
        return TimeSpan.FromDays(days).Ticks;
    }

    protected override void Init()
    {
        Directory.CreateDirectory(folder);
        var stamp = ComputeStamp();
        var binFiles = ListDataFiles();
        TConnection conn = GetConnection();
        try
        {
            State = conn.SetupSchema(in stamp, binFiles, loadedFileRetention, storedFileRetention, out var validFiles, out var invalidFiles);
            if (invalidFiles != null)
                foreach (var id in invalidFiles)
                    TryDelete(GetDataFilePath(id));
            lock (fileGate)
            {
                if (validFiles != null)
                    foreach (var (id, length, flags) in validFiles)
                    {
                        if (length >= MaxFileLength)
                            retiredFiles.Add(id);
                        else
                            FreeList(flags).Add((id, length));
                    }
            }
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
        GetLogger()?.LogDebug("Storage {Folder} opened: {State}.", folder, State);
    }

    protected override void DisposeImpl()
    {
        lock (allConnections)
        {
            foreach (var c in allConnections)
                c.Dispose();
            allConnections.Clear();
        }
        idleConnections.Clear();
    }

    private SHA1Value ComputeStamp()
    {
        var hasher = new Hasher(SHA1.Create());
        try
        {
            hasher.Write(StampSeed);
            serializer.GetStamp(ref hasher, false);
            return new SHA1Value(hasher.GetHash());
        }
        finally
        {
            hasher.Dispose();
        }
    }

    /// <summary>The data files in the folder: their number and last write time (UTC).</summary>
    private List<(uint, DateTime)> ListDataFiles()
    {
        var result = new List<(uint, DateTime)>();
        foreach (var path in Directory.EnumerateFiles(folder, "*" + DataFileExtension))
        {
            var name = Path.GetFileNameWithoutExtension(path);
            if (name.Length == 8 && uint.TryParse(name, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var id))
                result.Add((id, System.IO.File.GetLastWriteTimeUtc(path)));
        }
        return result;
    }

    /// <summary>The path of data file <paramref name="fileId"/>.</summary>
    protected string GetDataFilePath(uint fileId) => Path.Combine(folder, fileId.ToString("X8", CultureInfo.InvariantCulture) + DataFileExtension);

    // ---- connections

    /// <summary>An open connection, taken from the pool (wait for one when all are in use).</summary>
    protected TConnection GetConnection()
    {
        connectionSlots.Wait();
        try
        {
            if (idleConnections.TryTake(out var conn))
                return conn;
            conn = CreateConnection();
            conn.OpenConnection();
            lock (allConnections)
                allConnections.Add(conn);
            return conn;
        }
        catch
        {
            connectionSlots.Release();
            throw;
        }
    }

    /// <summary>Gives <paramref name="conn"/> back to the pool and clears it (a second call does nothing).</summary>
    protected void ReleaseConnection(ref TConnection conn)
    {
        var c = Interlocked.Exchange(ref conn, null);
        if (c == null)
            return;
        idleConnections.Add(c);
        connectionSlots.Release();
    }

    // ---- data files

    /// <summary>The data file kind of a version with <paramref name="flags"/>.</summary>
    protected static FileFlags GetFileFlags(ItemFlags flags) => (flags & ItemFlags.Loaded) != 0 ? FileFlags.LoadedItems : FileFlags.StoredItems;

    private List<(uint id, long length)> FreeList(FileFlags flags)
    {
        if (!freeFiles.TryGetValue(flags, out var list))
            freeFiles.Add(flags, list = new List<(uint id, long length)>());
        return list;
    }

    /// <summary>
    /// A data file of kind <paramref name="flags"/> to append to, and its current end
    /// (<paramref name="offset"/>); a new one, numbered by <paramref name="newFileId"/>, when none is free.
    /// The writer owns the file until <see cref="ReleaseFileId"/>.
    /// </summary>
    protected File GetFileId(FileFlags flags, out long offset, TConnection conn, Func<TConnection, FileFlags, uint> newFileId)
    {
        lock (fileGate)
        {
            var list = FreeList(flags);
            if (list.Count > 0)
            {
                var (id, length) = list[^1];
                list.RemoveAt(list.Count - 1);
                offset = length;
                return new File(id, GetDataFilePath(id));
            }
        }
        uint newId = newFileId(conn, flags);
        offset = 0;
        return new File(newId, GetDataFilePath(newId));
    }

    /// <summary>Gives back a file taken with <see cref="GetFileId"/>, now <paramref name="endOffset"/> long.</summary>
    protected void ReleaseFileId(File file, FileFlags flags, long endOffset)
    {
        lock (fileGate)
        {
            if (endOffset >= MaxFileLength)
                retiredFiles.Add(file.id);
            else
                FreeList(flags).Add((file.id, endOffset));
        }
    }

    /// <summary>Whether data file <paramref name="fileId"/> takes no more items.</summary>
    protected bool IsRetired(uint fileId)
    {
        lock (fileGate)
            return retiredFiles.Contains(fileId);
    }

    /// <summary>Deletes a retired data file that holds no version any more.</summary>
    protected void DeleteRetiredFile(uint fileId)
    {
        lock (fileGate)
            retiredFiles.Remove(fileId);
        TryDelete(GetDataFilePath(fileId));
    }

    private void TryDelete(string path)
    {
        try
        {
            System.IO.File.Delete(path);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            GetLogger()?.LogWarning("Could not delete data file {Path}: {Message}", path, ex.Message);
        }
    }

    /// <summary>
    /// Writes <paramref name="item"/> into <paramref name="file"/> at <paramref name="offset"/>; gives the
    /// number of bytes written. False when the serializer did not write the item.
    /// </summary>
    protected bool Serialize(IRepositoryItem item, File file, ref long offset, CancellationToken cancellationToken, out uint length)
    {
        using var stream = fileSystem.OpenFileStream(file.objFilename, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite,
            BufferSize, FileOptions.None, false);
        stream.Position = offset;
        var ctx = serializer.CreateContext(stream, cancellationToken, true);
        ctx.SetSerializationIndex(item.Name);
        if (!serializer.Serialize(item, ctx, raiseInitContext, raiseDoneContext))
        {
            length = 0;
            return false;
        }
        stream.Flush();
        length = checked((uint)(stream.Position - offset));
        return true;
    }

    /// <summary>Reads the item stored in data file <paramref name="fileId"/> at <paramref name="offset"/>.</summary>
    protected object Deserialize(string itemName, uint fileId, long offset, Action<SerializerContext> init, Action<SerializerContext> done,
        ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        try
        {
            using var stream = fileSystem.OpenFileStream(GetDataFilePath(fileId), FileMode.Open, FileAccess.Read, FileShare.ReadWrite,
                BufferSize, FileOptions.SequentialScan, false);
            stream.Position = offset;
            var ctx = serializer.CreateContext(stream, cancellationToken, false);
            ctx.SetSerializationIndex(itemName);
            return serializer.Deserialize(ctx, init, done);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex) when (exceptionHandler(this, ex.SetData(nameof(Deserialize), itemName, default, RepositoryOperation.Deserialize)))
        {
            return null;
        }
    }

    /// <summary>Reads the <paramref name="length"/> bytes of an item asynchronously, then the item from them.</summary>
    protected async Task<object> DeserializeAsync(string itemName, uint fileId, long offset, uint length, Action<SerializerContext> init, Action<SerializerContext> done,
        ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        try
        {
            var buffer = new byte[length];
            using (var stream = fileSystem.OpenFileStream(GetDataFilePath(fileId), FileMode.Open, FileAccess.Read, FileShare.ReadWrite,
                BufferSize, FileOptions.SequentialScan, useAsyncIO))
            {
                stream.Position = offset;
                await stream.ReadExactlyAsync(buffer, cancellationToken).ConfigureAwait(false);
            }
            using var memory = new MemoryStream(buffer, writable: false);
            var ctx = serializer.CreateContext(memory, cancellationToken, false);
            ctx.SetSerializationIndex(itemName);
            return serializer.Deserialize(ctx, init, done);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex) when (exceptionHandler(this, ex.SetData(nameof(DeserializeAsync), itemName, default, RepositoryOperation.Deserialize)))
        {
            return null;
        }
    }

    /// <summary>The text of the resource <paramref name="name"/> (e.g. "Scripts.X.sql") of <typeparamref name="T"/>'s assembly.</summary>
    protected static string ReadResource<T>(string name)
    {
        var assembly = typeof(T).Assembly;
        var full = typeof(T).Namespace + "." + name;
        var resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n == full)
            ?? assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + name, StringComparison.Ordinal))
            ?? throw new InvalidOperationException($"Resource {name} not found in {assembly.GetName().Name}.");
        using var stream = assembly.GetManifestResourceStream(resource);
        using var reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }

    /// <summary>The kind of items a data file holds (they are kept for different times).</summary>
    public enum FileFlags
    {
        StoredItems = 1,
        LoadedItems = 2,
    }

    /// <summary>How a storage found its database schema when it opened.</summary>
    public enum SchemaState
    {
        /// <summary>The schema was there, of this version and serializer stamp.</summary>
        Found,
        /// <summary>There was no schema metadata: a new database.</summary>
        NotFound,
        /// <summary>The schema was of another version and was made again.</summary>
        VersionMismatch,
        /// <summary>The serializer stamp changed: the tables were emptied, the data files dropped.</summary>
        RebuildedWithMissingFiles,
    }

    /// <summary>A data file a writer holds.</summary>
    public readonly struct File
    {
        public File(uint id, string objFilename)
        {
            this.id = id;
            this.objFilename = objFilename;
        }

        public readonly uint id;
        public readonly string objFilename;
    }

    /// <summary>The row of one version written by a batch store.</summary>
    public struct StoreVersionParameters
    {
        public UniqueId id;
        public int version;
        public uint fileId;
        public long offset;
        public uint length;
        public DateTime lastWriteTime;
        public ItemFlags flags;
        public uint itemNameRowId;
    }

    /// <summary>A connection to the storage's database.</summary>
    public abstract class SqlConnection : IDisposable
    {
        public abstract void Dispose();

        /// <summary>Opens the connection.</summary>
        protected abstract void Open();

        /// <summary>
        /// Checks (and makes or cleans) the schema for <paramref name="stamp"/>, drops the references to
        /// files missing from <paramref name="binFiles"/> or older than their retention, and sorts the
        /// files on disk into valid ones (with their used length and kind) and invalid ones.
        /// </summary>
        protected abstract SchemaState Setup(in SHA1Value stamp, IEnumerable<(uint, DateTime)> binFiles, long loadedFileRetention, long storedFileRetention,
            out List<(uint id, long length, FileFlags)> validFiles, out List<uint> invalidFiles);

        internal void OpenConnection() => Open();

        internal SchemaState SetupSchema(in SHA1Value stamp, IEnumerable<(uint, DateTime)> binFiles, long loadedFileRetention, long storedFileRetention,
            out List<(uint id, long length, FileFlags)> validFiles, out List<uint> invalidFiles)
            => Setup(in stamp, binFiles, loadedFileRetention, storedFileRetention, out validFiles, out invalidFiles);
    }
}
