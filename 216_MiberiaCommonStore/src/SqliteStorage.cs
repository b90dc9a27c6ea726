/*
 * Stores repository items in a SQLite database that indexes serialized data kept in separate
 * numbered files, and reads them back by file range. The storage class maps base-class hooks onto
 * the nested Connection. Each operation takes a connection from GetConnection, runs its queries,
 * and returns it through ReleaseConnection in a finally block, while writes to ItemVersion and
 * ItemFile are serialized by one shared lock. Storing first reserves a file and a start offset,
 * serializes the item outside any database call, and only then records a version row that points
 * at the written range. At setup the Connection checks the schema version and stamp, recreates or
 * cleans the schema when they differ, and splits the supplied bin files into still-referenced and
 * orphaned ones.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using System.Data;
using System.Text;
using Zenletia.Common.Store;
using static Zenletia.Common.Store.Storage;
using Zenletia.Common.Tools;
using Microsoft.Data.Sqlite;
using Miberia.Common.Hash;

namespace Miberia.Common.Store;

/// <summary>
/// SQLite-backed storage. Item names live in ItemName, each stored version in ItemVersion with its
/// file, offset and length, and each data file in ItemFile.
/// </summary>
public class SqliteStorage : SqlStorage<SqliteStorage.Connection>
{
    /// <summary>
    /// Compared with Metadata.version in Setup. Any stored value other than this one makes Setup
    /// drop and recreate the whole schema, so changing it forces a rebuild of existing databases.
    /// </summary>
    private const int Version = 0;

    private const string DbFile = "repo.db";

    /// <summary>
    /// Full database path, built from the base folder and DbFile by the ??= in CreateConnection on
    /// first use and reused afterwards.
    /// </summary>
    private string? dbFile;

    /// <summary>
    /// Shared entry for unnamed items, created on first request by GetUnnamedEntry and never
    /// replaced afterwards.
    /// </summary>
    private SqliteItemEntry? unnamedEntry;

    /// <summary>
    /// When true, every connection opens the SQLite ":memory:" data source, which gives each opened
    /// connection its own private database instead of the repo.db file.
    /// </summary>
    private readonly bool inMemory;

    /// <summary>
    /// Serializes the writing statements (StoreVersion, StoreVersions and the delete steps of
    /// Discard) across pooled connections, so that inserts into ItemVersion and versionCount
    /// updates from different threads do not interleave. Reads take no lock.
    /// </summary>
    private readonly object writeLock = new();

    /// <summary>
    /// Convenience constructor: the folder becomes the "Folder" entry of the argument dictionary,
    /// and inMemory keeps its default of false.
    /// </summary>
    public SqliteStorage(CompositionContainer container, string folder) : base(container, new Dictionary<string, string> { { "Folder", folder } })
    {
    }

    public SqliteStorage(CompositionContainer container, Dictionary<string, string> args) : this(container, args, false) { }

    public SqliteStorage(CompositionContainer container, Dictionary<string, string> args, bool inMemory) : base(container, args)
    {
        this.inMemory = inMemory;
    }

    protected override Connection CreateConnection()
        => new(inMemory ? "DataSource=:memory:" : $"Filename={dbFile ??= Path.Combine(folder, DbFile)}");

    protected override void DisposeImpl()
    {
        base.DisposeImpl();

        // Runs after the base disposal and clears every SQLite connection pool in the process, not
        // only the pools used by this storage.
        SqliteConnection.ClearAllPools();
    }

    protected override bool GetItemInfo(UniqueId itemId, out ItemInfo itemInfo)
    {
        // Each call holds a connection just for one query and always returns it in the finally
        // block, even when the query throws.
        Connection conn = GetConnection();
        try
        {
            return conn.GetItemInfo(itemId, out itemInfo);
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
    }

    protected override bool GetItemInfo(string name, bool loaded, out ItemInfo itemInfo)
    {
        Connection conn = GetConnection();
        try
        {
            return conn.GetItemInfo(name, loaded, out itemInfo);
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
    }

    protected override ItemEntry GetUnnamedEntry()
        => unnamedEntry ?? Interlocked.CompareExchange(ref unnamedEntry, new(repo), null) ?? unnamedEntry;

    protected override ItemEntry CreateItemEntry() => new SqliteItemEntry(repo);

    protected override void InitNamedEntry(ItemKey.Token key, ItemEntry entry)
    {
        Connection conn = GetConnection();
        try
        {
            // Finds the ItemName row for this key, or inserts one with versionCount 0. The entry
            // is then initialised with that row id, which StoreVersion later writes into each
            // version row, and with the stored version count.
            conn.CreateItem(key, out uint rowId, out int versionCount);
            ((SqliteItemEntry)entry).Init(key, versionCount, rowId);
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
    }

    protected override bool Exists(UniqueId itemId)
    {
        Connection conn = GetConnection();
        try
        {
            return conn.Exists(itemId);
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
    }

    public override void Discard(UniqueId id)
    {
        // Zero marks that no ItemFile row was removed. The physical file is deleted only after the
        // lock and the connection have been released, so that file I/O happens outside both.
        uint fileIdToDelete = 0;
        Connection conn = GetConnection();
        try
        {
            lock (writeLock)
            {
                // The checks short-circuit. The file row is only considered when a version was
                // actually deleted, and it is only removed when the file is retired and no other
                // ItemVersion row still points to it.
                if (conn.DeleteVersion(id, out uint fileId)
                    && IsRetired(fileId) && conn.DeleteFileIfEmpty(fileId))
                {
                    fileIdToDelete = fileId;
                }
            }
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
        if (fileIdToDelete != 0)
        {
            DeleteRetiredFile(fileIdToDelete);
        }
    }

    /// <summary>
    /// Looks up one numbered version of the name row identified by itemRowId. A false result means
    /// no such version row exists.
    /// </summary>
    internal bool GetVersionInfo(uint itemRowId, int version, out VersionInfo versionInfo)
    {
        Connection conn = GetConnection();
        try
        {
            return conn.GetVersionInfo(itemRowId, version, out versionInfo);
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
    }

    protected override void StoreItem(ItemVersion itemVersion, IRepositoryItem item,
        ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        File file;
        long offset;
        // The item flags select the file category. Files of different categories are reserved
        // separately, and the category is stored in ItemFile.flags.
        FileFlags fileFlags = GetFileFlags(itemVersion.Flags);
        Connection conn = GetConnection();
        try
        {
            // The connection is held only while a file and its start offset are reserved. It is
            // handed back before Serialize, so long serializations do not tie up a connection. The
            // lambda creates a new ItemFile row whenever the base needs a fresh file id.
            file = GetFileId(fileFlags, out offset, conn, (conn, flags)
                => conn.GetFileId(DateTime.UtcNow, flags));
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
        // Serialize writes the item into the reserved file and reports the byte length. On a true
        // result the offset passed back is the start of the written data, and that start is the
        // offset recorded in the version row.
        if (Serialize(item, file, ref offset, cancellationToken, out uint length))
        {
            conn = GetConnection();
            try
            {
                lock (writeLock)
                {
                    // The version row ties the unique id to its file range. A RowId of 0 becomes
                    // NULL in StoreVersion, leaving the version without a name row.
                    conn.StoreVersion(itemVersion.Id, itemVersion.Version, file.id, offset, length,
                        itemVersion.versionLastWriteTimeUtc, itemVersion.Flags,
                        ((SqliteItemEntry)itemVersion.ItemEntry).RowId);
                }
            }
            finally
            {
                ReleaseConnection(ref conn);
                // Runs even when StoreVersion throws, so the file is always handed back. It is
                // passed the end of the written range: with offset 4096 and length 300 that end is
                // 4396.
                ReleaseFileId(file, fileFlags, offset + length);
            }
        }
    }

    protected override void StoreItems(ItemVersion container, IEnumerable<ItemVersion> parts,
        ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        // Collects one parameter set per serialized item so that every row can be written in a
        // single transaction at the end. Nothing is inserted until every part has been serialized.
        ConcurrentBag<StoreVersionParameters> storeVersionsContainer = [];
        File file;
        long offset;
        // Only the bits in AllParts decide the file category here, for the container and for its
        // parts alike.
        FileFlags fileFlags = GetFileFlags(container.Flags & AllParts);
        Connection conn = GetConnection();
        try
        {
            file = GetFileId(fileFlags, out offset, conn, (conn, flags)
                => conn.GetFileId(DateTime.UtcNow, flags));
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
        // The container goes into its own file. If its serialization returns false, the parts are
        // skipped, the bag stays empty, and the final batch inserts no rows.
        if (Serialize(container.GetCachedItemOrThrow<IRepositoryItem>(), file, ref offset, cancellationToken, out uint length))
        {
            storeVersionsContainer.Add(
                new() { id = container.Id, version = container.Version, fileId = file.id, offset = offset, length = length, 
                    lastWriteTime = container.versionLastWriteTimeUtc, flags = container.Flags, 
                    itemNameRowId = ((SqliteItemEntry)container.ItemEntry).RowId });
            // The container's file is released before any part is written, so the parts are
            // written to a file reserved separately below.
            ReleaseFileId(file, fileFlags, offset + length);
            // A default File has an empty objFilename, which means no part file has been reserved
            // yet. The first part reserves one using that part's flags, and every later part is
            // appended to that same file.
            File subFile = default; 
            long subOffset = 0;
            FileFlags subFileFlags = default;
            try
            {
                foreach (ItemVersion part in parts)
                {
                    // A cancellation thrown here skips the final StoreVersions, so no part, and
                    // not even the container, gets a version row. The finally block below still
                    // releases the part file.
                    cancellationToken.ThrowIfCancellationRequested();
                    if (string.IsNullOrEmpty(subFile.objFilename))
                    {
                        conn = GetConnection();
                        try
                        {
                            subFile = GetFileId(subFileFlags = GetFileFlags(part.Flags & AllParts), out subOffset, conn, (localConnection, flags)
                                => localConnection.GetFileId(DateTime.UtcNow, flags));
                        }
                        finally
                        {
                            ReleaseConnection(ref conn);
                        }
                    }
                    // Serialize receives a copy of the running offset, so a part that fails leaves
                    // subOffset unchanged. For example, with subOffset 100, a part that ends up at
                    // 100 with length 40 is recorded at offset 100, and the next part starts at
                    // 140.
                    long subOffsetParam = subOffset;
                    if (Serialize(part.GetCachedItemOrThrow<IRepositoryItem>(), subFile, ref subOffsetParam, cancellationToken, out uint subLength))
                    {
                        storeVersionsContainer.Add(
                            new() { id = part.Id, version = part.Version, fileId = subFile.id, offset = subOffsetParam, length = subLength,
                            lastWriteTime = part.versionLastWriteTimeUtc, flags = part.Flags, 
                            itemNameRowId = ((SqliteItemEntry)part.ItemEntry).RowId });
                        subOffset = subOffsetParam + subLength;
                    }
                }
            }
            finally
            {
                // Releases the part file only if one was reserved, passing the end of the last
                // successfully written part.
                if(!string.IsNullOrEmpty(subFile.objFilename))
                    ReleaseFileId(subFile, subFileFlags, subOffset);
            }
        }

        // One locked call inserts every collected row and updates each versionCount inside a
        // single transaction.
        conn = GetConnection();
        try
        {
            lock (writeLock)
            {
                conn.StoreVersions(storeVersionsContainer);
            }
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
    }

    /// <summary>
    /// Runs the synchronous store on the calling thread and then returns an already completed task.
    /// Exceptions are thrown directly and are not stored in the returned task.
    /// </summary>
    protected override Task StoreItemsAsync(ItemVersion container, IEnumerable<ItemVersion> parts,
        ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        StoreItems(container, parts, exceptionHandler, cancellationToken);
        return Task.CompletedTask;
    }

    protected override Task StoreItemAsync(ItemVersion version, IRepositoryItem item,
        ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        StoreItem(version, item, exceptionHandler, cancellationToken);
        return Task.CompletedTask;
    }

    protected override Task<object?> RetrieveAsync(ItemVersion itemVersion, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        Connection conn = GetConnection();
        try
        {
            // The connection is returned as soon as the file location has been read, so
            // deserialization does not hold it.
            bool found = conn.GetItemFileInfo(itemVersion.Id, out string? itemName, out uint fileId, out long offset, out uint length);
            ReleaseConnection(ref conn);
            // An unknown id yields a completed task whose result is null. Otherwise
            // DeserializeAsync reads length bytes at offset from file fileId.
            return found
                ? DeserializeAsync(itemName, fileId, offset, length, raiseInitContext, raiseDoneContext, exceptionHandler, cancellationToken)
                : Tasks<object?>.CompletedTask;
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
    }

    protected override object? Retrieve(ItemVersion itemVersion, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        Connection conn = GetConnection();
        try
        {
            bool found = conn.GetItemFileInfo(itemVersion.Id, out string? itemName, out uint fileId, out long offset, out uint length);
            ReleaseConnection(ref conn);
            // Unlike the async variant, the synchronous call passes no length to Deserialize. A
            // missing row yields null.
            return found
                ? Deserialize(itemName, fileId, offset, raiseInitContext, raiseDoneContext, exceptionHandler, cancellationToken)
                : null;
        }
        finally
        {
            ReleaseConnection(ref conn);
        }
    }

    /// <summary>
    /// Wraps one SqliteConnection together with its lazily prepared commands. Each query command is
    /// created and prepared on first use, then reused with its parameters looked up by name, until
    /// Dispose releases it.
    /// </summary>
    public class Connection : SqlConnection
    {
        private readonly SqliteConnection conn;

        /// <summary>
        /// Prepared command cache, one field per query. Each stays null until first needed and is
        /// disposed together with the connection.
        /// </summary>
        private SqliteCommand? existsCmd;

        private SqliteCommand? createItemCmd1;

        private SqliteCommand? createItemCmd2;

        private SqliteCommand? createItemCmd3;

        private SqliteCommand? getItemInfoCmd;

        private SqliteCommand? getVersionInfoCmd;

        private SqliteCommand? storeVersionCmd;

        private SqliteCommand? storeMultiVersionCmd;

        private SqliteCommand? getItemFileInfoCmd;

        private SqliteCommand? getFileIdCmd;

        private SqliteCommand? getItemInfo2Cmd1;

        private SqliteCommand? getItemInfo2Cmd2;

        private SqliteCommand? deleteVersionCmd;

        private SqliteCommand? deleteFileIfEmptyCmd;

        /// <summary>
        /// Callers supply only the data source. The fixed options add create-if-missing mode,
        /// foreign key enforcement, no pooling, and a 30-second command timeout.
        /// </summary>
        internal Connection(string notFixedParams) =>
            conn = new SqliteConnection(notFixedParams + ";Mode=ReadWriteCreate;Foreign Keys=true;Pooling=false;Default Timeout=30");

        /// <summary>
        /// Disposes the cached commands before the connection itself. Fields that were never
        /// created are null and are skipped by the ?. operator.
        /// </summary>
        public override void Dispose()
        {
            existsCmd?.Dispose();
            createItemCmd1?.Dispose();
            createItemCmd2?.Dispose();
            createItemCmd3?.Dispose();
            getItemInfoCmd?.Dispose();
            getVersionInfoCmd?.Dispose();
            storeVersionCmd?.Dispose();
            storeMultiVersionCmd?.Dispose();
            getItemFileInfoCmd?.Dispose();
            getFileIdCmd?.Dispose();
            getItemInfo2Cmd1?.Dispose();
            getItemInfo2Cmd2?.Dispose();
            deleteVersionCmd?.Dispose();
            deleteFileIfEmptyCmd?.Dispose();
            SqliteConnection.ClearPool(conn);
            conn.Close();
            conn.Dispose();
        }

        /// <summary>
        /// Brings the schema to a usable state and reports which case applied: NotFound for a new
        /// metadata row, VersionMismatch after a drop and recreate, RebuildedWithMissingFiles when
        /// the stamp differs and the schema was cleaned, or Found when version and stamp both
        /// match. Only Found keeps existing file references; in every other case all bin files are
        /// reported invalid.
        /// </summary>
        protected override SchemaState Setup(in SHA1Value stamp, IEnumerable<(uint, DateTime)> binFiles,
            long loadedFileRetention, long storedFileRetention, out List<(uint id, long length, FileFlags)>? validFiles, out List<uint>? invalidFiles)
        {
            SchemaState state;
            SqliteCommand cmd = conn.CreateCommand();
            // The creation script is loaded once and used both for a new database and after a
            // version mismatch.
            string createDbCommand = ReadResource<SqliteStorage>("Scripts.CreateMainSchema.sqlite");
            try
            {
                // Checks whether the Metadata table exists. If it is absent, the whole creation
                // script runs before the metadata row is read.
                cmd.CommandText = "SELECT 1 FROM sqlite_master WHERE name = 'Metadata' AND type = 'table'";
                bool goodState;

                SqliteDataReader rd = cmd.ExecuteReader();
                if (!rd.Read())
                {
                    rd.Close();
                    cmd.CommandText = createDbCommand;
                    cmd.ExecuteNonQuery();
                }
                else
                    rd.Close();

                // All schema metadata lives in a single row with rowid 1.
                cmd.CommandText = "SELECT version, stamp FROM Metadata WHERE rowid = 1;";

                rd = cmd.ExecuteReader();
                if (rd.Read())
                {
                    // A different schema version drops the schema and recreates it from the same
                    // command text. No file references survive this path.
                    if (rd.GetInt32(0) != Version)
                    {
                        rd.Close();
                        cmd.CommandText = ReadResource<SqliteStorage>("Scripts.DropMainSchema.sqlite") + createDbCommand;
                        cmd.ExecuteNonQuery();
                        state = SchemaState.VersionMismatch;
                        goodState = false;
                    }
                    else
                    {
                        // A stored stamp that cannot be parsed stops setup with an exception
                        // instead of being treated as a mismatch.
                        if (!SHA1Value.TryParse(rd.GetString(1), out SHA1Value dbStamp))
                            throw new InvalidOperationException($"{rd.GetString(1)} is not a valid SHA1 value.");
                        if (dbStamp != stamp)
                        {
                            rd.Close();
                            // The same version with a different stamp runs the cleaning script and
                            // then records the new version and stamp in the metadata row.
                            cmd.CommandText =
                                $"{ReadResource<SqliteStorage>("Scripts.CleanMainSchema.sqlite")}" +
                                $"\nUPDATE metadata SET version = @p0, stamp = @p1 WHERE rowid = 1;";
                            cmd.Parameters.Add("@p0", SqliteType.Integer).Value = Version;
                            cmd.Parameters.Add("@p1", SqliteType.Text).Value = stamp.ToString();
                            cmd.ExecuteNonQuery();
                            state = SchemaState.RebuildedWithMissingFiles;
                            goodState = false;
                        }
                        else
                        {
                            rd.Close();
                            state = SchemaState.Found;
                            goodState = true;
                        }
                    }
                }
                else
                {
                    // The metadata row is missing, for example on a freshly created schema, so it
                    // is inserted with the current version and stamp.
                    state = SchemaState.NotFound;
                    rd.Close();
                    cmd.CommandText = "INSERT INTO Metadata(version, stamp) VALUES(@p0, @p1);";
                    cmd.Parameters.Add("@p0", SqliteType.Integer).Value = Version;
                    cmd.Parameters.Add("@p1", SqliteType.Text).Value = stamp.ToString();
                    cmd.ExecuteNonQuery();
                    goodState = false;
                }

                // The command object is reused below, so the parameters added by the branches
                // above must be cleared first.
                cmd.Parameters.Clear();

                // Index on ItemVersion.fileid, used by the file-emptiness check in
                // DeleteFileIfEmpty and by the per-file grouping in GetValidAndInvalidFiles.
                cmd.CommandText = "CREATE INDEX IF NOT EXISTS ix_ItemVersion_2 ON ItemVersion(fileid);";
                cmd.ExecuteNonQuery();

                GetValidAndInvalidFiles(binFiles, loadedFileRetention, storedFileRetention, goodState, cmd,
                    out validFiles, out invalidFiles);

                return state;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// When valid is true, reconciles ItemFile against the bin files through a temporary table.
        /// validFiles then receives each surviving file with the end of its last stored range and
        /// its flags, and invalidFiles receives bin files that have no ItemFile row. When valid is
        /// false, every bin file is invalid. In both cases an empty list is returned as null.
        /// </summary>
        private static void GetValidAndInvalidFiles(IEnumerable<(uint, DateTime)> binFiles,
            long loadedFileRetention, long storedFileRetention,
            bool valid, SqliteCommand cmd, out List<(uint id, long length, FileFlags)>? validFiles, out List<uint>? invalidFiles)
        {
            if (valid)
            {
                // The temporary BinFile table holds the supplied files for the set-based deletes
                // below. The open transaction groups all the inserts and is committed by the
                // cleanup batch.
                cmd.CommandText = $@"
            CREATE TEMP TABLE BinFile ( fileId INTEGER PRIMARY KEY NOT NULL, lastWriteTime INT );
            BEGIN TRANSACTION;";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO BinFile VALUES(@p0, @p1);";
                cmd.Prepare();
                SqliteParameter param0 = cmd.Parameters.Add("@p0", SqliteType.Integer);
                SqliteParameter param1 = cmd.Parameters.Add("p1", SqliteType.Integer);
                // Inserts one row per bin file, storing its last write time as ticks so it can be
                // compared with the retention values in SQL.
                foreach ((uint fileId, DateTime lastWriteTime) in binFiles)
                {
                    param0.Value = fileId;
                    param1.Value = lastWriteTime.Ticks;
                    cmd.ExecuteNonQuery();
                }
                // A file expires when lastWriteTime plus its retention is below now, with
                // LoadedItems files using loadedFileRetention and all others storedFileRetention.
                // For example, with ticks 1000, retention 500 and now 1600, the sum 1500 < 1600,
                // so the ItemFile row is deleted. Deleting a file row is assumed to remove its
                // versions through the foreign keys enabled on the connection, and names left
                // without versions are then deleted.
                long now = DateTime.UtcNow.Ticks;
                cmd.CommandText = $@"
            -- Deletes missing file references or expired ones
            DELETE FROM ItemFile WHERE rowId NOT IN (SELECT fileId FROM BinFile)
                                    OR EXISTS(SELECT 1 FROM BinFile WHERE fileId = rowId AND lastWriteTime + CASE flags WHEN {(int)FileFlags.LoadedItems} THEN {loadedFileRetention} ELSE {storedFileRetention} END < {now});
            -- Deletes dangling names
            DELETE FROM ItemName WHERE rowid NOT IN (SELECT itemNameRowid FROM ItemVersion);
            -- Deletes valid file references, leaving invalid ones
            DELETE FROM BinFile WHERE fileId IN (SELECT rowId FROM ItemFile);
            COMMIT;
            SELECT rowId, MAX(offset + length) offset2, ItemFile.flags FROM ItemFile, ItemVersion WHERE rowid = fileId GROUP BY rowid ORDER BY ItemFile.flags, offset2;
            SELECT fileId FROM BinFile;";
                // The batch yields two result sets: the surviving files, ordered by flags and by
                // end offset, followed by the leftover BinFile ids. ItemFile rows that have no
                // ItemVersion row fall out of the inner join and appear in neither list.
                SqliteDataReader rd = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
                if (rd.Read())
                {
                    validFiles = [];
                    do
                    {
                        validFiles.Add(((uint)rd.GetInt64(0), rd.GetInt64(1), (FileFlags)rd.GetInt32(2)));
                    }
                    while (rd.Read());
                }
                else
                    validFiles = null;
                // The second result set holds the bin files that have no ItemFile row left,
                // because valid references were removed from BinFile before this select.
                if (rd.NextResult() && rd.Read())
                {
                    invalidFiles = new();
                    do
                    {
                        invalidFiles.Add((uint)rd.GetInt64(0)); // fileId column
                    }
                    while (rd.Read());
                }
                else
                    invalidFiles = null;
                rd.Close();

                cmd.CommandText = "DROP TABLE BinFile;";
                cmd.ExecuteNonQuery();
            }
            else
            {
                // Without a trusted schema no file reference is kept, so every supplied file id
                // becomes invalid.
                validFiles = null;
                using IEnumerator<(uint id, DateTime)> e = binFiles.GetEnumerator();
                if (e.MoveNext())
                {
                    invalidFiles = new();
                    do
                    {
                        invalidFiles.Add(e.Current.Item1);
                    }
                    while (e.MoveNext());
                }
                else
                    invalidFiles = null;
            }
        }

        /// <summary>
        /// WAL journaling with synchronous NORMAL lets readers run alongside a writer, and the
        /// 30000 ms busy timeout makes a locked database wait instead of failing at once.
        /// </summary>
        protected override void Open()
        {
            conn.Open();
            using SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "PRAGMA journal_mode=WAL; PRAGMA synchronous=NORMAL; PRAGMA busy_timeout=30000;";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Looks up a version by its unique id. The LEFT JOIN keeps versions that have no name row.
        /// </summary>
        internal bool GetItemInfo(UniqueId itemId, out ItemInfo itemInfo)
        {
            SqliteParameter param;
            if (getItemInfoCmd == null)
            {
                getItemInfoCmd = conn.CreateCommand();
                getItemInfoCmd.CommandText =
                    @"SELECT name, storeKey, version, lastWriteTime, flags FROM ItemVersion " +
                    @"LEFT JOIN ItemName ON rowid = itemNameRowId WHERE uniqueId = @itemId;";
                param = getItemInfoCmd.Parameters.Add("itemId", SqliteType.Integer);
                getItemInfoCmd.Prepare();
            }
            else
                param = getItemInfoCmd.Parameters["itemId"];
            itemId.SetParam(param);
            SqliteDataReader reader = getItemInfoCmd.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow);
            try
            {
                if (reader.Read())
                {
                    // Versions stored with a NULL name row id come back with a null name and a
                    // null storeKey.
                    string name = reader.IsDBNull(0) ? null! : reader.GetString(0),
                        storeKey = reader.IsDBNull(1) ? null! : reader.GetString(1);
                    VersionInfo versionInfo = new(itemId,
                           reader.GetInt32(2), // version
                           new DateTime(reader.GetInt64(3)), // lastWriteTime
                           (ItemFlags)reader.GetInt32(4));
                    // Timestamps are stored as ticks and rebuilt with new DateTime(ticks), which
                    // yields DateTimeKind.Unspecified even though the values were written from UTC
                    // times.
                    itemInfo = new(name, storeKey, ref versionInfo);
                    return true;
                }
                itemInfo = default;
                return false;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Finds the most recently written version of a name. loaded picks the rows that carry a
        /// storeKey, and the other case picks the rows whose storeKey is NULL, so one name can
        /// resolve differently in the two modes.
        /// </summary>
        internal bool GetItemInfo(string itemName, bool loaded, out ItemInfo itemInfo)
        {
            SqliteParameter param;
            if (loaded)
            {
                if (getItemInfo2Cmd1 == null)
                {
                    getItemInfo2Cmd1 = conn.CreateCommand();
                    getItemInfo2Cmd1.CommandText =
                        @"SELECT name, storeKey, uniqueId, version, lastWriteTime, flags FROM ItemName "
                        + "JOIN ItemVersion ON rowid = itemNameRowId " 
                        + @"WHERE storeKey IS NOT NULL AND name = @itemName ORDER BY lastWriteTime DESC LIMIT 1;";
                    param = getItemInfo2Cmd1.Parameters.Add("itemName", SqliteType.Text);
                    getItemInfo2Cmd1.Prepare();
                }
                else
                    param = getItemInfo2Cmd1.Parameters["itemName"];
                param.Value = itemName;
                SqliteDataReader reader = getItemInfo2Cmd1.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow);
                try
                {
                    if (reader.Read())
                    {
                        string name = reader.GetString(0),
                            storeKey = reader.GetString(1);
                        VersionInfo versionInfo = new(UniqueId.Read(reader, 2),
                                           reader.GetInt32(3), // version
                                           new DateTime(reader.GetInt64(4)), // lastWriteTime
                                           (ItemFlags)reader.GetInt32(5));
                        itemInfo = new(name, storeKey, ref versionInfo);
                        return true;
                    }
                    itemInfo = default;
                    return false;
                }
                finally
                {
                    reader.Close();
                }
            }
            else
            {
                // Separate prepared command for names without a storeKey. The storeKey column is
                // neither selected nor used, and the result carries a null key.
                if (getItemInfo2Cmd2 == null)
                {
                    getItemInfo2Cmd2 = conn.CreateCommand();
                    getItemInfo2Cmd2.CommandText =
                        $@"SELECT name, uniqueId, version, lastWriteTime, flags FROM ItemName "
                        + "JOIN ItemVersion ON rowid = itemNameRowId " 
                        + @"WHERE storeKey IS NULL AND name = @itemName ORDER BY lastWriteTime DESC LIMIT 1;";
                    param = getItemInfo2Cmd2.Parameters.Add("itemName", SqliteType.Text);
                    getItemInfo2Cmd2.Prepare();
                }
                else
                    param = getItemInfo2Cmd2.Parameters["itemName"];
                param.Value = itemName;
                SqliteDataReader reader = getItemInfo2Cmd2.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow);
                try
                {
                    if (reader.Read())
                    {
                        string name = reader.GetString(0);
                        VersionInfo versionInfo = new(UniqueId.Read(reader, 1),
                                           reader.GetInt32(2), // version
                                           new DateTime(reader.GetInt64(3)), // lastWriteTime
                                           (ItemFlags)reader.GetInt32(4));
                        itemInfo = new(name, null, ref versionInfo);
                        return true;
                    }
                    itemInfo = default;
                    return false;
                }
                finally
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Exact lookup of one version of one name row. SingleRow limits the reader to the first
        /// match.
        /// </summary>
        internal bool GetVersionInfo(uint itemNameRowId, int version, out VersionInfo versionInfo)
        {
            SqliteParameter param, param2;
            if (getVersionInfoCmd == null)
            {
                getVersionInfoCmd = conn.CreateCommand();
                getVersionInfoCmd.CommandText = $"SELECT uniqueId, version, lastWriteTime, flags FROM ItemVersion WHERE itemNameRowId = @itemNameRowId AND version = @version;";
                param = getVersionInfoCmd.Parameters.Add("itemNameRowId", SqliteType.Integer);
                param2 = getVersionInfoCmd.Parameters.Add("version", SqliteType.Integer);
                getVersionInfoCmd.Prepare();

            }
            else
            {
                param = getVersionInfoCmd.Parameters["itemNameRowId"];
                param2 = getVersionInfoCmd.Parameters["version"];
            }
            param.Value = itemNameRowId;
            param2.Value = version;
            SqliteDataReader reader = getVersionInfoCmd.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow);
            try
            {
                if (reader.Read())
                {
                    versionInfo = new(UniqueId.Read(reader, 0), // uniqueId
                        reader.GetInt32(1), // version
                        new DateTime(reader.GetInt64(2)), // lastWriteTime
                        (ItemFlags)reader.GetInt32(3)); // flags
                    return true;
                }
                versionInfo = default;
                return false;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Inserts one version row and raises the name's versionCount within a single transaction.
        /// The update only ever increases the count: with a count of 3, storing version 5 sets it
        /// to 6, while storing version 1 leaves it unchanged.
        /// </summary>
        internal void StoreVersion(UniqueId id, int version, uint fileId, long offset, uint length,
            DateTime lastWriteTime, ItemFlags flags, uint itemNameRowId)
        {
            SqliteParameter p, p2, p3, p4, p5, p6, p7, p8;
            if (storeVersionCmd == null)
            {
                storeVersionCmd = conn.CreateCommand();
                // The insert relies on the column order of ItemVersion, since it names no columns.
                storeVersionCmd.CommandText =
                    $"INSERT INTO ItemVersion VALUES(@id, @version, @fileId, @offset, @length, @lastWriteTime, @flags, @itemNameRowId);\n" +
                     "UPDATE ItemName SET versionCount = @version + 1 WHERE rowid = @itemNameRowId AND versionCount <= @version;";
                SqliteParameterCollection pc = storeVersionCmd.Parameters;
                p = pc.Add("id", SqliteType.Integer);
                p2 = pc.Add("version", SqliteType.Integer);
                p3 = pc.Add("fileId", SqliteType.Integer);
                p4 = pc.Add("offset", SqliteType.Integer);
                p5 = pc.Add("length", SqliteType.Integer);
                p6 = pc.Add("lastWriteTime", SqliteType.Integer);
                p7 = pc.Add("flags", SqliteType.Integer);
                p8 = pc.Add("itemNameRowId", SqliteType.Integer);
                storeVersionCmd.Prepare();
            }
            else
            {
                SqliteParameterCollection pc = storeVersionCmd.Parameters;
                p = pc["id"];
                p2 = pc["version"];
                p3 = pc["fileId"];
                p4 = pc["offset"];
                p5 = pc["length"];
                p6 = pc["lastWriteTime"];
                p7 = pc["flags"];
                p8 = pc["itemNameRowId"];
            }
            id.SetParam(p);
            p2.Value = version;
            p3.Value = fileId;
            p4.Value = offset;
            p5.Value = length;
            p6.Value = lastWriteTime.Ticks;
            p7.Value = flags;
            // A row id of 0 is stored as NULL. The version then has no name row, and the
            // versionCount update matches no row.
            p8.Value = itemNameRowId == 0 ? DBNull.Value : itemNameRowId;
            // Binding the command to a fresh transaction makes the insert and the update commit
            // together. The transaction reference is cleared in the finally block so that later
            // calls start without it.
            try
            {
                using SqliteTransaction tr = storeVersionCmd.Transaction = conn.BeginTransaction();
                storeVersionCmd.ExecuteNonQuery();
                storeVersionCmd.Transaction.Commit();
            }
            finally
            {
                storeVersionCmd.Transaction = null;
            }
        }

        /// <summary>
        /// Same statement pair as StoreVersion, executed once per parameter set inside one
        /// transaction. If any row throws before Commit, disposing the transaction rolls back every
        /// row inserted in this call.
        /// </summary>
        internal void StoreVersions(IEnumerable<StoreVersionParameters> storeVersionsEnumerable)
        {
            SqliteParameter p, p2, p3, p4, p5, p6, p7, p8;
            if (storeMultiVersionCmd == null)
            {
                storeMultiVersionCmd = conn.CreateCommand();
                storeMultiVersionCmd.CommandText =
                    $"INSERT INTO ItemVersion VALUES(@id, @version, @fileId, @offset, @length, @lastWriteTime, @flags, @itemNameRowId);\n" +
                     "UPDATE ItemName SET versionCount = @version + 1 WHERE rowid = @itemNameRowId AND versionCount <= @version;";
                SqliteParameterCollection pc = storeMultiVersionCmd.Parameters;
                p = pc.Add("id", SqliteType.Integer);
                p2 = pc.Add("version", SqliteType.Integer);
                p3 = pc.Add("fileId", SqliteType.Integer);
                p4 = pc.Add("offset", SqliteType.Integer);
                p5 = pc.Add("length", SqliteType.Integer);
                p6 = pc.Add("lastWriteTime", SqliteType.Integer);
                p7 = pc.Add("flags", SqliteType.Integer);
                p8 = pc.Add("itemNameRowId", SqliteType.Integer);
                storeMultiVersionCmd.Prepare();
            }
            else
            {
                SqliteParameterCollection pc = storeMultiVersionCmd.Parameters;
                p = pc["id"];
                p2 = pc["version"];
                p3 = pc["fileId"];
                p4 = pc["offset"];
                p5 = pc["length"];
                p6 = pc["lastWriteTime"];
                p7 = pc["flags"];
                p8 = pc["itemNameRowId"];
            }
            using SqliteTransaction tr = storeMultiVersionCmd.Transaction = conn.BeginTransaction();
            foreach (StoreVersionParameters item in storeVersionsEnumerable)
            {
                StoreVersionParameters i = item;
                i.id.SetParam(p);
                p2.Value = i.version;
                p3.Value = i.fileId;
                p4.Value = i.offset;
                p5.Value = i.length;
                p6.Value = i.lastWriteTime.Ticks;
                p7.Value = i.flags;
                p8.Value = i.itemNameRowId == 0 ? DBNull.Value : i.itemNameRowId;
                storeMultiVersionCmd.ExecuteNonQuery();
            }
            storeMultiVersionCmd.Transaction.Commit();
        }

        /// <summary>
        /// Returns the file location of a version. When no row matches, it returns false with
        /// fileId 0, offset -1 and length 0.
        /// </summary>
        internal bool GetItemFileInfo(UniqueId itemId, out string? itemName, out uint fileId, out long offset, out uint length)
        {
            SqliteParameter param;
            if (getItemFileInfoCmd == null)
            {
                getItemFileInfoCmd = conn.CreateCommand();
                getItemFileInfoCmd.CommandText =
                    @"SELECT name, fileId, offset, length FROM ItemVersion " +
                    @"LEFT JOIN ItemName ON rowid = itemNameRowId WHERE uniqueId = @itemId;";
                param = getItemFileInfoCmd.Parameters.Add("itemId", SqliteType.Integer);
                getItemFileInfoCmd.Prepare();
            }
            else
                param = getItemFileInfoCmd.Parameters["itemId"];
            itemId.SetParam(param);
            SqliteDataReader reader = getItemFileInfoCmd.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow);
            try
            {
                if (reader.Read())
                {
                    itemName = reader.IsDBNull(0) ? null : reader.GetString(0);
                    // The checked casts throw OverflowException if a stored file id or length does
                    // not fit in a uint.
                    fileId = checked((uint)reader.GetInt64(1));
                    offset = reader.GetInt64(2);
                    length = checked((uint)reader.GetInt64(3));
                    return true;
                }
                itemName = null;
                fileId = 0; offset = -1; length = 0;
                return false;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Creates a new ItemFile row with the given flags and returns its rowid as the new file
        /// id. The timestamp is not written to the row.
        /// </summary>
        internal uint GetFileId(DateTime timeStampUtc, FileFlags flags)
        {
            SqliteParameter param;
            if (getFileIdCmd == null)
            {
                getFileIdCmd = conn.CreateCommand();
                getFileIdCmd.CommandText =
                    $@"
            INSERT INTO ItemFile(flags) VALUES(@flags);
            SELECT last_insert_rowid();";
                param = getFileIdCmd.Parameters.Add("flags", SqliteType.Integer);
                getFileIdCmd.Prepare();
            }
            else
            {
                param = getFileIdCmd.Parameters["flags"];
            }
            param.Value = flags;
            SqliteDataReader reader = getFileIdCmd.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow);
            try
            {
                if (reader.Read())
                    return (uint)reader.GetInt64(0);
                throw new InvalidOperationException("Missing last rowid.");
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Resolves a key to its ItemName row, inserting a row if none matches. Keys without an
        /// encoded store key match on name among rows whose storeKey is NULL. Keys with a store key
        /// may match several rows and are narrowed with SameConcreteItem. Every lookup miss falls
        /// through to the insert at the end.
        /// </summary>
        internal void CreateItem(ItemKey.Token key, out uint rowid, out int versionCount)
        {
            string? storeKey = key.GetEncodedKey();
            if (storeKey == null)
            {
                SqliteParameter param;
                if (createItemCmd1 == null)
                {
                    createItemCmd1 = conn.CreateCommand();
                    createItemCmd1.CommandText = $"SELECT rowid, versionCount FROM ItemName WHERE storeKey IS NULL AND name = @itemName;";
                    param = createItemCmd1.Parameters.Add("itemName", SqliteType.Text);
                    createItemCmd1.Prepare();
                }
                else
                    param = createItemCmd1.Parameters["itemName"];
                param.Value = key.Name;
                SqliteDataReader reader = createItemCmd1.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow);
                try
                {
                    if (reader.Read())
                    {
                        rowid = (uint)reader.GetInt64(0);
                        versionCount = reader.GetInt32(1);
                        return;
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            else
            {
                SqliteParameter param;
                if (createItemCmd2 == null)
                {
                    createItemCmd2 = conn.CreateCommand();
                    createItemCmd2.CommandText = $"SELECT rowid, versionCount, name FROM itemName WHERE storeKey = @storeKey;";
                    param = createItemCmd2.Parameters.Add("storeKey", SqliteType.Text);
                    createItemCmd2.Prepare();
                }
                else
                    param = createItemCmd2.Parameters["storeKey"];
                param.Value = storeKey;
                // Several names can share one storeKey, so this reader is not limited to a single
                // row.
                SqliteDataReader reader = createItemCmd2.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SequentialAccess);
                try
                {
                    if (reader.Read())
                    {
                        rowid = (uint)reader.GetInt64(0);
                        versionCount = reader.GetInt32(1);
                        // A lone row is accepted even if its name is not the same concrete item.
                        // When there are several rows, the first one is accepted only if it
                        // matches; otherwise the remaining rows are searched, and if none of them
                        // matches, a new row is inserted.
                        if (key.SameConcreteItem(reader.GetString(2)) || !reader.Read()) // name column
                            return;
                        do
                            if (key.SameConcreteItem(reader.GetString(2))) // name column
                            {
                                rowid = (uint)reader.GetInt64(0);
                                versionCount = reader.GetInt32(1);
                                return;
                            }
                        while (reader.Read());
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            // Reached only when no existing row matched. The new row starts with versionCount 0,
            // and RETURNING supplies its rowid.
            SqliteParameter nameParam, keyParam;
            if (createItemCmd3 == null)
            {
                createItemCmd3 = conn.CreateCommand();
                createItemCmd3.CommandText =
                    $"INSERT INTO ItemName(name, versionCount, storeKey) VALUES(@itemName, 0, @storeKey) RETURNING rowid;";
                nameParam = createItemCmd3.Parameters.Add("itemName", SqliteType.Text);
                keyParam = createItemCmd3.Parameters.Add("storeKey", SqliteType.Text);
                createItemCmd3.Prepare();
            }
            else
            {
                nameParam = createItemCmd3.Parameters["itemName"];
                keyParam = createItemCmd3.Parameters["storeKey"];
            }
            nameParam.Value = key.Name;
            keyParam.Value = storeKey == null ? DBNull.Value : storeKey;
            SqliteDataReader rd = createItemCmd3.ExecuteReader(CommandBehavior.SingleRow);
            try
            {
                if (rd.Read())
                {
                    rowid = (uint)rd.GetInt64(0);
                    versionCount = 0;
                    return;
                }
                else
                    throw new InvalidOperationException("Missing last rowid.");
            }
            finally
            {
                rd.Close();
            }
        }

        /// <summary>
        /// Deletes the version with this unique id and reports which file it used. A miss returns
        /// false with fileId 0.
        /// </summary>
        internal bool DeleteVersion(UniqueId itemId, out uint fileId)
        {
            SqliteParameter param;
            if (deleteVersionCmd == null)
            {
                deleteVersionCmd = conn.CreateCommand();
                deleteVersionCmd.CommandText = $"DELETE FROM ItemVersion WHERE uniqueId = @itemId RETURNING fileid;";
                param = deleteVersionCmd.Parameters.Add("itemId", SqliteType.Integer);
                deleteVersionCmd.Prepare();
            }
            else
            {
                param = deleteVersionCmd.Parameters["itemId"];
            }
            itemId.SetParam(param);
            // ExecuteScalar returns the RETURNING fileid as a long when a row was deleted, and
            // null when none was, which fails the pattern match.
            if (deleteVersionCmd.ExecuteScalar() is long id)
            {
                fileId = checked((uint)id);
                return true;
            }
            fileId = 0;
            return false;
        }

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// Removes the file row only when no version refers to it any more.
        /// </summary>
        internal bool DeleteFileIfEmpty(uint fileId)
#pragma warning restore IDE1006 // Naming Styles
        {
            SqliteParameter param;
            if (deleteFileIfEmptyCmd == null)
            {
                deleteFileIfEmptyCmd = conn.CreateCommand();
                deleteFileIfEmptyCmd.CommandText =
                    $"DELETE FROM ItemFile WHERE rowid = @fileId AND NOT EXISTS (SELECT 1 FROM ItemVersion WHERE fileid = @fileId);";
                param = deleteFileIfEmptyCmd.Parameters.Add("fileId", SqliteType.Integer);
                deleteFileIfEmptyCmd.Prepare();
            }
            else
            {
                param = deleteFileIfEmptyCmd.Parameters["fileId"];
            }
            param.Value = fileId;
            // True only when exactly one ItemFile row was deleted, meaning the row existed and no
            // version still referenced it.
            return deleteFileIfEmptyCmd.ExecuteNonQuery() == 1;
        }

        /// <summary>
        /// Reports whether any version row has this unique id.
        /// </summary>
        internal bool Exists(UniqueId itemId)
        {
            SqliteParameter param;
            if (existsCmd == null)
            {
                existsCmd = conn.CreateCommand();
                existsCmd.CommandText =
                    @"SELECT null FROM ItemVersion WHERE uniqueId = @itemId;";
                param = existsCmd.Parameters.Add("itemId", SqliteType.Integer);
                existsCmd.Prepare();
            }
            else
                param = existsCmd.Parameters["itemId"];
            itemId.SetParam(param);
            // A matching row yields DBNull.Value from the selected null column, while no row
            // yields null, so any non-null result means the id exists.
            return existsCmd.ExecuteScalar() != null;
        }
    }
}
