using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.Common.Hash;
using Npgsql;
using NpgsqlTypes;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Security.Cryptography;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System;
using static Zenletia.Common.Store.Storage;

namespace Miberia.Common.Store
{

    /// <summary>
    /// <see cref="Storage"/> backed by a Postgres database. The versions of all items
    /// live in a single table:
    /// 
    /// <code>
    /// CREATE TABLE ef_storage_stamp (
    ///   id integer PRIMARY KEY,
    ///   stamp text NOT NULL
    /// );
    /// CREATE TABLE ef_item_name (
    ///   id bigint GENERATED ALWAYS AS IDENTITY PRIMARY KEY,
    ///   name text,
    ///   store_key text,
    ///   version_count integer NOT NULL
    /// );
    /// CREATE TABLE ef_item_version (
    ///   unique_id bigint PRIMARY KEY,
    ///   version integer NOT NULL,
    ///   last_write_time bigint NOT NULL,
    ///   flags integer NOT NULL,
    ///   item_name_id bigint,
    ///   payload bytea NOT NULL
    /// );
    /// </code>
    /// 
    /// The items are serialized with the storage's serializer: a <c>bytea</c> column holds
    /// the payload and the rest are the information under each item's
    /// <see cref="UniqueId"/>. When an item is stored with its parts all of them are
    /// serialized in one go and saved in a single Postgres transaction.
    /// </summary>
    public sealed class PostgresStorage : Storage
    {
        /// <summary>
        /// The environment variable with the Postgres connection string.
        /// </summary>
        public const string ConnectionVariable = "SNOWCONVERT_EF_POSTGRES";

        /// <summary>The name of the assembly that holds this backend.</summary>
        public const string AssemblyName = "Miberia.Common.Store.PostgresStorage";

        /// <summary>
        /// Seed mixed into the serializer stamp first, so a stamp only matches one produced with
        /// this same seed and the same serializer.
        /// </summary>
        const ulong HashSeed = 637366503120537568UL;

        /// <summary>The table the restore marker rides in, when a folder resumes a
        /// checkpoint. It lives in the schema, so it goes away with it.</summary>
        const string RestoreRunTable = "ef_restore_run";

        readonly object gate = new();
        readonly string connectionString;
        readonly string folder;
        readonly string restoreFrom;
        readonly string restoreRun;
        readonly TimeProvider clock;
        NpgsqlConnection? connection;
        PostgresItemEntry? unnamedEntry;

        /// <summary>The schema the opened connection uses, when a folder is in use.</summary>
        string? schema;

        /// <summary>The opening date the schema is named after; kept so the checkpoint
        /// taken at the end of the writing paths it back to the opening one.</summary>
        DateTime schemaOpened;

        /// <inheritdoc cref="PostgresStorage(CompositionContainer, Dictionary{string, string}, TimeProvider)"/>
        public PostgresStorage(CompositionContainer container, Dictionary<string, string?>? args)
            : this(container, args, TimeProvider.System) { }

        /// <param name="clock">
        /// The clock the folder's schema opening date is taken from, <see cref="TimeProvider.System"/>
        /// unless a test replaces it.
        /// </param>
        public PostgresStorage(CompositionContainer container, Dictionary<string, string?>? args, TimeProvider clock) : base(container, args)
        {
            ArgumentNullException.ThrowIfNull(clock);
            string? connectionString = string.Empty;
            if (args != null && args.TryGetValue("Connection", out var value))
            {
                connectionString = value;
            }
            if (string.IsNullOrWhiteSpace(connectionString))
            {
                connectionString = ResolveConnectionString(container);
            }
            if (string.IsNullOrWhiteSpace(connectionString))
            {
                throw new InvalidOperationException($"Set {ConnectionVariable} to a Postgres connection string.");
            }
            this.connectionString = connectionString!;
            this.clock = clock;
            string? folder = string.Empty;
            if (args != null && args.TryGetValue("Folder", out var folderValue))
            {
                folder = folderValue;
            }
            this.folder = folder!;
            this.restoreFrom = args?.GetValueOrDefault("RestoreFrom") ?? string.Empty;
            this.restoreRun = args?.GetValueOrDefault("RestoreRun") ?? string.Empty;
        }

        /// <summary>
        /// Resolves the Postgres connection string for a container: the MEF export
        /// <see cref="ConnectionVariable"/> when the graph declared one, otherwise
        /// the same-named environment variable, otherwise
        /// <see cref="string.Empty"/>.
        /// </summary>
        public static string ResolveConnectionString(CompositionContainer container)
        {
            string? connectionString = string.Empty;
            if (container != null)
            {
                connectionString = container.GetExportedValueOrDefault<string>(ConnectionVariable);
            }
            if (string.IsNullOrWhiteSpace(connectionString))
            {
                connectionString = Environment.GetEnvironmentVariable(ConnectionVariable);
            }
            if (string.IsNullOrWhiteSpace(connectionString))
            {
                return string.Empty;
            }
            return connectionString!;
        }

        /// <param name="container">Same as <see cref="Storage"/>.</param>
        /// <param name="connectionString">
        /// The Postgres connection string, a
        /// <see href="https://www.npgsql.org/doc/connection-string-parameters.html">connection
        /// string</see>. When it is empty it is resolved like
        /// <see cref="ResolveConnectionString"/> does.
        /// </param>
        public PostgresStorage(CompositionContainer container, string connectionString)
            : this(container, new Dictionary<string, string?>() { { "Connection", connectionString } })
        { }

        internal bool GetVersionInfo(
            long itemNameId,
            int version,
            out VersionInfo versionInfo)
        {
            bool r;
            lock (gate)
            {
                using NpgsqlCommand command = connection!.CreateCommand();
                command.CommandText = "SELECT unique_id, version, last_write_time, flags\n" +
                    "FROM ef_item_version\n" +
                    "WHERE item_name_id IS NOT DISTINCT FROM @itemNameId AND version = @version";
                command.Parameters.AddWithValue("itemNameId", DbLong(itemNameId));
                command.Parameters.AddWithValue("version", version);
                using NpgsqlDataReader reader = command.ExecuteReader(CommandBehavior.Default);
                if (!reader.Read())
                {
                    versionInfo = default;
                    r = false;
                }
                else
                {
                    versionInfo = new VersionInfo(UniqueId.Read(reader, 0),
                        reader.GetInt32(1), new DateTime(reader.GetInt64(2)), (ItemFlags)(byte)reader.GetInt32(3));
                    r = true;
                }
            }
            return r;
        }

        protected override void Init()
        {
            connection = new NpgsqlConnection(connectionString);
            connection.Open();
            try
            {
                UseFolderSchema();
                // Order matters here. The schema and search path must be set before the restore
                // can replace that schema, and tables are created only afterwards, so a restored
                // copy is not overwritten by empty ones.
                RestoreCheckpoint();
                EnsureSchema();
            }
            catch
            {
                connection.Dispose();
                connection = null;
                throw;
            }
        }

        protected override void DisposeImpl()
        {
            connection?.Dispose();
            connection = null;
        }

        protected override bool Exists(UniqueId itemId)
        {
            bool result;
            lock (gate)
            {
                using NpgsqlCommand command = connection!.CreateCommand();
                command.CommandText = "SELECT 1 FROM ef_item_version WHERE unique_id = @id";
                BindId(command, itemId);
                object? value = command.ExecuteScalar();
                result = value != null && value is not DBNull;
            }
            return result;
        }

        protected override bool GetItemInfo(UniqueId itemId, out ItemInfo itemInfo)
        {
            bool r;
            lock (gate)
            {
                using NpgsqlCommand command = connection!.CreateCommand();
                command.CommandText = "SELECT n.name, n.store_key, v.version, v.last_write_time, v.flags\n" +
                    "FROM ef_item_version v\n" +
                    "LEFT JOIN ef_item_name n ON n.id = v.item_name_id\n" +
                    "WHERE v.unique_id = @id";
                BindId(command, itemId);
                using NpgsqlDataReader reader = command.ExecuteReader(CommandBehavior.Default);
                if (!reader.Read())
                {
                    itemInfo = default;
                    r = false;
                }
                else
                {
                    string name = ReadString(reader, 0);
                    string key = ReadString(reader, 1);
                    var vi = new VersionInfo(itemId, reader.GetInt32(2),
                        new DateTime(reader.GetInt64(3)), (ItemFlags)(byte)reader.GetInt32(4));
                    itemInfo = new ItemInfo(name, key, ref vi);
                    r = true;
                }
            }
            return r;
        }

        protected override bool GetItemInfo(string name, bool loaded, out ItemInfo itemInfo)
        {
            bool r;
            lock (gate)
            {
                using NpgsqlCommand command = connection!.CreateCommand();
                if (loaded)
                {
                    // With loaded set, only keyed rows are considered, and the most recent write
                    // is returned. Without it, only rows with no key are considered.
                    command.CommandText = "SELECT n.name, n.store_key, v.unique_id, v.version, v.last_write_time, v.flags\n" +
                        "FROM ef_item_name n\n" +
                        "JOIN ef_item_version v ON v.item_name_id = n.id\n" +
                        "WHERE n.store_key IS NOT NULL AND n.name = @name\n" +
                        "ORDER BY v.last_write_time DESC\n" +
                        "LIMIT 1";
                }
                else
                {
                    command.CommandText = "SELECT n.name, v.unique_id, v.version, v.last_write_time, v.flags\n" +
                        "FROM ef_item_name n\n" +
                        "JOIN ef_item_version v ON v.item_name_id = n.id\n" +
                        "WHERE n.store_key IS NULL AND n.name = @name\n" +
                        "ORDER BY v.last_write_time DESC\n" +
                        "LIMIT 1";
                }
                command.Parameters.AddWithValue("name", name);
                using NpgsqlDataReader reader = command.ExecuteReader(CommandBehavior.Default);
                if (!reader.Read())
                {
                    itemInfo = default;
                    r = false;
                }
                else if (loaded)
                {
                    string storeName = reader.GetString(0);
                    string key = reader.GetString(1);
                    var vi = new VersionInfo(UniqueId.Read(reader, 2), reader.GetInt32(3),
                        new DateTime(reader.GetInt64(4)), (ItemFlags)(byte)reader.GetInt32(5));
                    itemInfo = new ItemInfo(storeName, key, ref vi);
                    r = true;
                }
                else
                {
                    string storeName = reader.GetString(0);
                    var vi = new VersionInfo(UniqueId.Read(reader, 1), reader.GetInt32(2),
                        new DateTime(reader.GetInt64(3)), (ItemFlags)(byte)reader.GetInt32(4));
                    itemInfo = new ItemInfo(storeName, null, ref vi);
                    r = true;
                }
            }
            return r;
        }

        protected override ItemEntry GetUnnamedEntry()
        {
            if (unnamedEntry == null)
            {
                // Two threads may both build an entry here; CompareExchange keeps only the first
                // one stored, so every caller gets back the same instance.
                Interlocked.CompareExchange(ref unnamedEntry, new PostgresItemEntry(repo), null);
            }
            return unnamedEntry;
        }

        protected override ItemEntry CreateItemEntry() => new PostgresItemEntry(repo);

        protected override void InitNamedEntry(ItemKey.Token key, ItemEntry entry)
        {
            lock (gate)
            {
                var (rowId, versionCount) = CreateItem(key);
                ((PostgresItemEntry)entry).Init(key, versionCount, rowId);
            }
        }

        protected override void StoreItem(ItemVersion itemVersion, IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            byte[]? payload = SerializePayload(item, cancellationToken);
            if (payload == null)
            {
                return;
            }
            lock (gate)
            {
                using NpgsqlTransaction transaction = connection!.BeginTransaction();
                InsertVersion(itemVersion, ((PostgresItemEntry)itemVersion.ItemEntry).RowId, payload, transaction);
                transaction.Commit();
            }
        }

        protected override Task StoreItemAsync(ItemVersion version, IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            StoreItem(version, item, exceptionHandler, cancellationToken);
            return Task.CompletedTask;
        }

        protected override void StoreItems(ItemVersion container, IEnumerable<ItemVersion> parts, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            var versions = new List<(ItemVersion Version, byte[] Payload)>();
            // If the container does not serialize, nothing is stored. Parts that fail to serialize
            // are skipped. Everything is serialized outside the lock, and all the rows go into a
            // single transaction.
            byte[]? payload = SerializePayload(container.GetCachedItemOrThrow<IRepositoryItem>(), cancellationToken);
            if (payload == null)
            {
                return;
            }
            versions.Add((container, payload));
            foreach (ItemVersion part in parts)
            {
                // Cancellation is checked only before each part; once writing begins, the
                // transaction runs to its end.
                cancellationToken.ThrowIfCancellationRequested();
                byte[]? partPayload = SerializePayload(part.GetCachedItemOrThrow<IRepositoryItem>(), cancellationToken);
                if (partPayload != null)
                {
                    versions.Add((part, partPayload));
                }
            }
            lock (gate)
            {
                using NpgsqlTransaction transaction = connection!.BeginTransaction();
                foreach ((ItemVersion version, byte[] bytes) in versions)
                {
                    InsertVersion(version, ((PostgresItemEntry)version.ItemEntry).RowId, bytes, transaction);
                }
                transaction.Commit();
            }
        }

        protected override Task StoreItemsAsync(ItemVersion container, IEnumerable<ItemVersion> parts, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            StoreItems(container, parts, exceptionHandler, cancellationToken);
            return Task.CompletedTask;
        }

        protected override object? Retrieve(ItemVersion itemVersion, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            byte[]? payload;
            lock (gate)
            {
                using NpgsqlCommand command = connection!.CreateCommand();
                command.CommandText = "SELECT payload FROM ef_item_version WHERE unique_id = @id";
                BindId(command, itemVersion.Id);
                payload = command.ExecuteScalar() as byte[];
            }
            // An id with no row returns null rather than throwing.
            if (payload == null)
            {
                return null;
            }
            using var stream = new MemoryStream(payload);
            return serializer.Deserialize(stream, cancellationToken, raiseInitContext, raiseDoneContext);
        }

        protected override Task<object> RetrieveAsync(ItemVersion itemVersion, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
            => Task.FromResult(Retrieve(itemVersion, exceptionHandler, cancellationToken));

        public override void Discard(UniqueId id)
        {
            lock (gate)
            {
                using NpgsqlCommand command = connection!.CreateCommand();
                command.CommandText = "DELETE FROM ef_item_version WHERE unique_id = @id";
                BindId(command, id);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// With the Folder arg set, the tables go to the
        /// schema <see cref="SchemaName"/> names; the search path is set once for the
        /// connection so everything else runs unchanged.
        /// </summary>
        void UseFolderSchema()
        {
            if (string.IsNullOrWhiteSpace(folder))
            { return; }
            // The opening date is taken once, at open, and kept. Restore and Checkpoint both
            // rebuild schema names from this date, so they pair with the schema this run opened
            // even if the run crosses midnight.
            schemaOpened = clock.GetUtcNow().UtcDateTime;
            schema = SchemaName(folder, schemaOpened);
            using NpgsqlCommand command = connection!.CreateCommand();
            // The schema name comes from SchemaName, so it holds only "ef_", lowercase hex, digits
            // and underscores. That keeps it a plain identifier when it is spliced into the
            // command text. The search path then sends every unqualified table name to it.
            command.CommandText = "CREATE SCHEMA IF NOT EXISTS " + schema + "; SET search_path TO " + schema;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// The schema a folder is opened in, derived from the folder's own path and the
        /// opening date: <c>ef_</c> and a short hash of the folder path (its parent when
        /// the folder is a CommonEF one), then the opening date, so the same folder opened
        /// again in the same day is the same schema. The symbols and lineage folders take
        /// fixed snapshot names instead of the date.
        /// </summary>
        public static string SchemaName(string folder, DateTime utcDate)
        {
            string path = Path.GetFullPath(folder);
            // Trailing separators are trimmed first; otherwise GetFileName of "a/CommonEF/" would
            // return an empty string.
            string leaf = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            bool symbols = string.Equals(leaf, "CommonEF-symbols", StringComparison.OrdinalIgnoreCase);
            bool lineage = string.Equals(leaf, "CommonEF-lineage", StringComparison.OrdinalIgnoreCase);
            // The CommonEF, -symbols and -lineage folders all hash their parent path, so they
            // share a hash prefix with the folder they belong to and differ only in the suffix.
            if (string.Equals(leaf, "CommonEF", StringComparison.OrdinalIgnoreCase) || symbols || lineage)
            {
                string? parent = Path.GetDirectoryName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                if (!string.IsNullOrEmpty(parent))
                {
                    path = parent!;
                }
            }
            byte[] hash = SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(path));
            // Only the first 8 bytes of the SHA-256 are used, giving 16 hex characters: "ef_" plus
            // 16 characters, then the suffix.
            string schemaName = "ef_" + Convert.ToHexString(hash.AsSpan(0, 8)).ToLowerInvariant();
            if (lineage)
            {
                return schemaName + "_lineage_snap";
            }
            return symbols ? schemaName + "_snap"
                : schemaName + "_" + utcDate.ToUniversalTime().ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Copies the folder's schema to the schema of the given snapshot folder, named
        /// with the same opening date; anything already under that name is replaced, so a
        /// folder holds a single snapshot.
        /// </summary>
        public override void Checkpoint(string snapshotFolder)
        {
            if (string.IsNullOrWhiteSpace(snapshotFolder)
                || string.IsNullOrWhiteSpace(folder)
                || string.IsNullOrWhiteSpace(schema) || connection == null)
            { return; }
            CopySchema(schema!, SchemaName(snapshotFolder, schemaOpened));
        }

        /// <summary>
        /// With the RestoreFrom arg set, the folder's schema is replaced by a copy
        /// of the checkpoint there, taken with the same opening date. With the RestoreRun
        /// arg set as well, the copy is marked with that run, so the same run does not
        /// restore it twice.
        /// </summary>
        void RestoreCheckpoint()
        {
            if (string.IsNullOrWhiteSpace(restoreFrom) || string.IsNullOrWhiteSpace(schema))
            { return; }
            string source = SchemaName(restoreFrom, schemaOpened);
            RequireIdentifier(source);
            RequireIdentifier(schema!);
            bool runAware = !string.IsNullOrWhiteSpace(restoreRun);
            // Openers of the same folder race: one seeds the schema, the rest see
            // its versions. An advisory lock on the schema makes the check and
            // the copy one atomic step per folder.
            using (NpgsqlCommand duty = connection!.CreateCommand())
            {
                duty.CommandText = "SELECT pg_advisory_lock(hashtext(@schema))";
                duty.Parameters.AddWithValue("schema", schema!);
                duty.ExecuteScalar();
            }
            try
            {
                // A run that already restored this folder finds its own marker and
                // keeps what it has.
                if (runAware && RestoredRunIs(restoreRun))
                {
                    return;
                }
                using (NpgsqlCommand exists = connection!.CreateCommand())
                {
                    exists.CommandText = "SELECT EXISTS (SELECT 1 FROM information_schema.schemata WHERE schema_name = @schema)";
                    exists.Parameters.AddWithValue("schema", source);
                    object? found = exists.ExecuteScalar();
                    // A missing checkpoint is not an error. The run goes on with the schema it
                    // already has.
                    if (found is not bool yes || !yes)
                    {
                        GetLogger()?.LogWarning("No checkpoint schema {Source} to resume from {Folder}; the run continues on schema {Schema} without the checkpoint.",
                            source,
                            restoreFrom,
                            schema);
                        return;
                    }
                }
                CopySchema(source, schema!);
                if (runAware)
                {
                    using NpgsqlCommand mark = connection!.CreateCommand();
                    // The marker table is created inside the schema that was just copied, so it
                    // disappears the next time that schema is dropped or replaced.
                    mark.CommandText = $"CREATE TABLE {schema}.{RestoreRunTable} (run text NOT NULL);\nINSERT INTO {schema}.{RestoreRunTable} (run) VALUES (@run);";
                    mark.Parameters.AddWithValue("run", restoreRun);
                    mark.ExecuteNonQuery();
                }
            }
            finally
            {
                using NpgsqlCommand unlock = connection!.CreateCommand();
                unlock.CommandText = "SELECT pg_advisory_unlock(hashtext(@schema))";
                unlock.Parameters.AddWithValue("schema", schema!);
                unlock.ExecuteScalar();
            }
        }

        /// <summary>
        /// Whether the folder's restored schema carries the marker of <paramref name="run"/>,
        /// which brands a checkpoint restored by that run.
        /// </summary>
        bool RestoredRunIs(string run)
        {
            // The table's existence is checked first, because querying a missing table would raise
            // an error rather than return false.
            using (NpgsqlCommand exists = connection!.CreateCommand())
            {
                exists.CommandText = "SELECT EXISTS (SELECT 1 FROM information_schema.tables WHERE table_schema = @schema AND table_name = @table)";
                exists.Parameters.AddWithValue("schema", schema!);
                exists.Parameters.AddWithValue("table", RestoreRunTable);
                object? found = exists.ExecuteScalar();
                if (found is not bool yes || !yes)
                {
                    return false;
                }
            }
            using NpgsqlCommand command = connection.CreateCommand();
            command.CommandText = $"SELECT EXISTS (SELECT 1 FROM {schema}.{RestoreRunTable} WHERE run = @run)";
            command.Parameters.AddWithValue("run", run);
            object? value = command.ExecuteScalar();
            return value is bool same && same;
        }

        /// <summary>Drops the <paramref name="target"/> schema and copies every table of
        /// <paramref name="source"/> into it, moving the item name identity past the
        /// copied ids.</summary>
        void CopySchema(string source, string target)
        {
            // A schema copied onto itself would be dropped before it is read, so this case does
            // nothing.
            if (string.Equals(source, target, StringComparison.Ordinal))
            { return; }
            RequireIdentifier(source);
            RequireIdentifier(target);
            lock (gate)
            {
                using NpgsqlCommand command = connection!.CreateCommand();
                // Drop and recreate in one batch, so the target holds only what the source has.
                // LIKE ... INCLUDING ALL copies defaults, constraints and the identity, and
                // OVERRIDING SYSTEM VALUE keeps the copied ids, which the rows of ef_item_version
                // point at.
                command.CommandText = $$"""
                    DROP SCHEMA IF EXISTS {{target}} CASCADE;
                    CREATE SCHEMA {{target}};
                    CREATE TABLE {{target}}.ef_storage_stamp (LIKE {{source}}.ef_storage_stamp INCLUDING ALL);
                    INSERT INTO {{target}}.ef_storage_stamp SELECT * FROM {{source}}.ef_storage_stamp;
                    CREATE TABLE {{target}}.ef_item_name (LIKE {{source}}.ef_item_name INCLUDING ALL);
                    INSERT INTO {{target}}.ef_item_name OVERRIDING SYSTEM VALUE SELECT * FROM {{source}}.ef_item_name;
                    CREATE TABLE {{target}}.ef_item_version (LIKE {{source}}.ef_item_version INCLUDING ALL);
                    INSERT INTO {{target}}.ef_item_version SELECT * FROM {{source}}.ef_item_version;
                    """;
                command.ExecuteNonQuery();
                using NpgsqlCommand sequence = connection.CreateCommand();
                // Copied rows do not advance the identity sequence, so it is set here. With rows
                // present it becomes MAX(id) with is_called true, so the next id is MAX+1: MAX 41
                // gives 42. With no rows it becomes 1 with is_called false, so the next id is 1.
                sequence.CommandText = $$"""
                    SELECT setval(
                      pg_get_serial_sequence('{{target}}.ef_item_name', 'id'),
                      GREATEST(COALESCE((SELECT MAX(id) FROM {{target}}.ef_item_name), 1), 1),
                      (SELECT EXISTS (SELECT 1 FROM {{target}}.ef_item_name)))
                    """;
                sequence.ExecuteScalar();
            }
        }

        /// <summary>
        /// The schema name a folder takes is spliced into the command text, so
        /// it is held to the identifier alphabet (letters, digits, underscore).
        /// </summary>
        public static void RequireIdentifier(string schema)
        {
            foreach (char c in schema)
            {
                // Only ASCII letters, digits and underscore are allowed. An empty name passes this
                // check.
                if (!char.IsAsciiLetterOrDigit(c) && c != '_')
                {
                    throw new InvalidOperationException("Schema name is not an identifier.");
                }
            }
        }

        void EnsureSchema()
        {
            using (NpgsqlCommand ddl = connection!.CreateCommand())
            {
                ddl.CommandText = "CREATE TABLE IF NOT EXISTS ef_storage_stamp (\n" +
                    "  id integer PRIMARY KEY,\n" +
                    "  stamp text NOT NULL\n" +
                    ");\n" +
                    "CREATE TABLE IF NOT EXISTS ef_item_name (\n" +
                    "  id bigint GENERATED ALWAYS AS IDENTITY PRIMARY KEY,\n" +
                    "  name text,\n" +
                    "  store_key text,\n" +
                    "  version_count integer NOT NULL\n" +
                    ");\n" +
                    "CREATE TABLE IF NOT EXISTS ef_item_version (\n" +
                    "  unique_id bigint PRIMARY KEY,\n" +
                    "  version integer NOT NULL,\n" +
                    "  last_write_time bigint NOT NULL,\n" +
                    "  flags integer NOT NULL,\n" +
                    "  item_name_id bigint,\n" +
                    "  payload bytea NOT NULL\n" +
                    ");";
                ddl.ExecuteNonQuery();
            }
            string stamp = ComputeStamp();
            using NpgsqlCommand select = connection.CreateCommand();
            select.CommandText = "SELECT stamp FROM ef_storage_stamp WHERE id = 1";
            // The first open of an empty schema records the stamp. Every later open must match it
            // exactly, or an exception is thrown, so payloads are never read with a different
            // serializer.
            if (select.ExecuteScalar() is not string stored)
            {
                using NpgsqlCommand insert = connection.CreateCommand();
                insert.CommandText = "INSERT INTO ef_storage_stamp (id, stamp) VALUES (1, @stamp)";
                insert.Parameters.AddWithValue("stamp", stamp);
                insert.ExecuteNonQuery();
            }
            else if (!string.Equals(stored, stamp, StringComparison.Ordinal))
            {
                throw new InvalidOperationException("Postgres repository serializer stamp does not match this host.");
            }
        }

        string ComputeStamp()
        {
            var hasher = new Hasher(SHA1.Create());
            try
            {
                hasher.Write(HashSeed);
                serializer.GetStamp(ref hasher, false);
                var value = new SHA1Value(hasher.GetHash());
                return value.ToString();
            }
            finally
            {
                hasher.Dispose();
            }
        }

        (long RowId, int VersionCount) CreateItem(ItemKey.Token key)
        {
            string? encodedKey = key.GetEncodedKey();
            using (NpgsqlCommand lookup = connection!.CreateCommand())
            {
                if (encodedKey == null)
                {
                    lookup.CommandText = "SELECT id, version_count FROM ef_item_name WHERE store_key IS NULL AND name = @name";
                    lookup.Parameters.AddWithValue("name", DbText(key.Name));
                }
                else
                {
                    lookup.CommandText = "SELECT id, version_count, name FROM ef_item_name WHERE store_key = @storeKey";
                    lookup.Parameters.AddWithValue("storeKey", encodedKey);
                }
                using NpgsqlDataReader reader = lookup.ExecuteReader(CommandBehavior.Default);
                long? id = null;
                int versionCount = 0;
                // With an encoded key, several rows can share the store key. The first row whose
                // name is the same concrete item wins. With no key, the first row returned is
                // taken.
                while (reader.Read())
                {
                    if (encodedKey == null || key.SameConcreteItem(reader.GetString(2)))
                    {
                        id = reader.GetInt64(0);
                        versionCount = reader.GetInt32(1);
                        break;
                    }
                }
                if (id.HasValue)
                {
                    return (id.Value, versionCount);
                }
            }
            using NpgsqlCommand insert = connection.CreateCommand();
            // A new name starts with a version_count of 0. InsertVersion raises it as versions are
            // written.
            insert.CommandText = "INSERT INTO ef_item_name (name, version_count, store_key)\n" +
                "VALUES (@name, 0, @storeKey)\nRETURNING id";
            insert.Parameters.AddWithValue("name", DbText(key.Name));
            insert.Parameters.AddWithValue("storeKey", DbText(encodedKey));
            object? value = insert.ExecuteScalar();
            return ((long)value!, 0);
        }

        void InsertVersion(ItemVersion itemVersion, long itemNameId, byte[] payload, NpgsqlTransaction transaction)
        {
            using (NpgsqlCommand insert = new NpgsqlCommand("INSERT INTO ef_item_version (unique_id, version, last_write_time, flags, item_name_id, payload)\n" +
                "VALUES (@id, @version, @lastWriteTime, @flags, @itemNameId, @payload)", connection, transaction))
            {
                BindId(insert, itemVersion.Id);
                insert.Parameters.AddWithValue("version", itemVersion.Version);
                insert.Parameters.AddWithValue("lastWriteTime", itemVersion.versionLastWriteTimeUtc.Ticks);
                insert.Parameters.AddWithValue("flags", (int)itemVersion.Flags);
                insert.Parameters.AddWithValue("itemNameId", DbLong(itemNameId));
                var payloadParam = new NpgsqlParameter("payload", NpgsqlDbType.Bytea) { Value = payload };
                insert.Parameters.Add(payloadParam);
                insert.ExecuteNonQuery();
            }
            using NpgsqlCommand update = new NpgsqlCommand("UPDATE ef_item_name\n" +
                "SET version_count = @version + 1\n" +
                "WHERE id = @itemNameId AND version_count <= @version", connection, transaction);
            update.Parameters.AddWithValue("version", itemVersion.Version);
            update.Parameters.AddWithValue("itemNameId", DbLong(itemNameId));
            update.ExecuteNonQuery();
        }

        byte[]? SerializePayload(IRepositoryItem item, CancellationToken cancellationToken)
        {
            using var stream = new MemoryStream();
            if (!serializer.Serialize(item, stream, cancellationToken, raiseInitContext, raiseDoneContext))
            {
                return null;
            }
            return stream.ToArray();
        }

        /// <summary>Binds an item id as a signed <c>bigint</c> (the UniqueId bits).</summary>
        public static void BindId(NpgsqlCommand command, UniqueId itemId)
        {
            var param = command.Parameters.Add("id", NpgsqlDbType.Bigint);
            itemId.SetParam(param);
            // A uint id is widened to long so that it fits the bigint parameter type.
            if (param.Value is uint u)
            {
                param.Value = (long)u;
            }
        }

        /// <summary>
        /// An item name id of 0 is bound as SQL NULL, which is why the version lookups compare
        /// item_name_id with IS NOT DISTINCT FROM rather than with =.
        /// </summary>
        static object DbLong(long value) => value == 0 ? DBNull.Value : value;
        /// <summary>An absent text is stored as SQL <c>NULL</c>, not as an empty string.
        /// </summary>
        static object DbText(string? value) => value == null ? DBNull.Value : value;
        static string? ReadString(NpgsqlDataReader reader, int ordinal) => reader.IsDBNull(ordinal) ? null : reader.GetString(ordinal);
    }
}
