using System.Diagnostics;
using System.Globalization;
using System.ComponentModel.Composition;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Storage;
using SqliteConnection = Microsoft.Data.Sqlite.SqliteConnection;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// The Assessment SQLite database: a single write connection the scanner and analyzers share
/// (serialized under a write lock), plus independent read connections opened on demand for the
/// reporter and CSV exporter. The backing store is chosen per run — a shared-cache
/// <c>Mode=Memory</c> database for a small input, or an auto-deleting WAL database on disk for a
/// large one.
/// </summary>
/// <remarks>
/// <para>
/// The decision compares the input-file count against <see cref="DiskThresholdFileCount"/>, which
/// can be overridden through the <see cref="DiskThresholdEnvironmentVariable"/> environment
/// variable. It is made once, before the first row is written, and never switches mid-run.
/// </para>
/// <para>
/// Every reader opens its own connection through <see cref="OpenRead"/>; no reader shares the
/// write connection.
/// </para>
/// <para>
/// A disk run removes its database and the WAL/SHM files when the database is disposed.
/// Files left behind by an unclean exit are swept by file age (older than 24 hours) when a
/// later database is constructed. Cleanup is best-effort and never fails the run.
/// </para>
/// </remarks>
[Export(typeof(IAssessmentDb))]
public sealed class SqliteAssessmentDb : IAssessmentDb, IDisposable
{
    /// <summary>
    /// Default input-file count at which the backing store switches from the in-memory shared-cache
    /// database to an auto-deleting WAL database on disk. Assessments with an input-file count
    /// &lt; this value use the memory backend; values &gt;= this use disk.
    /// </summary>
    public const int DefaultDiskThresholdFileCount = 2000;

    /// <summary>
    /// Optional environment-variable override for the disk-backing threshold. An unset, empty or
    /// non-integer value falls back to <see cref="DefaultDiskThresholdFileCount"/>. 0 forces disk
    /// for any non-negative count; a very large value forces memory.
    /// </summary>
    public const string DiskThresholdEnvironmentVariable = "MIBERIA_ASSESSMENT_DB_DISK_THRESHOLD";

    // 30s busy timeout on every connection, as a safety net against lock contention.
    private const int BusyTimeoutMs = 30000;


    private readonly ILogger<SqliteAssessmentDb>? logger;
    private readonly string connectionString;
    /// <summary>
    /// One lock serializes ExecuteWrite, FlushAndOpenRead's flush, EnsureSchema and Dispose on the
    /// shared write connection.
    /// </summary>
    private readonly Lock WriteLock = new();
    private readonly Stopwatch stopwatch = Stopwatch.StartNew();
    /// <summary>
    /// This is volatile so the disposed checks done outside the lock see a Dispose made on another
    /// thread.
    /// </summary>
    private volatile bool disposed;

    /// <summary>
    /// Effective disk-backing threshold — the configured value of
    /// <see cref="DiskThresholdEnvironmentVariable"/>, falling back to
    /// <see cref="DefaultDiskThresholdFileCount"/> when unset/empty/invalid. The environment
    /// variable is read on each access.
    /// </summary>
    public static int DiskThresholdFileCount
    {
        // The variable is read on every access. The internal two-argument constructor fixes the
        // value once, when the instance is built.
        get => ParseDiskThreshold(Environment.GetEnvironmentVariable(DiskThresholdEnvironmentVariable));
    }

    /// <summary>
    /// The single write connection shared by the scanner and analyzers.
    /// </summary>
    private Microsoft.Data.Sqlite.SqliteConnection WriteConnection { get; }

    /// <summary>
    /// Whether this run uses the auto-deleting on-disk WAL database rather than the in-memory
    /// shared store.
    /// </summary>
    public bool IsDiskBacked => DatabaseFilePath != null;

    /// <summary>
    /// The path of the on-disk database, or <c>null</c> when the memory backend was chosen.
    /// </summary>
    public string? DatabaseFilePath { get; }

    /// <summary>
    /// Creates the database, deciding the memory-vs-disk backend from the input-file count. The
    /// disk path is rooted in the platform temp directory (<see cref="Path.GetTempPath"/>).
    /// </summary>
    [ImportingConstructor]
    public SqliteAssessmentDb(
        [Import("InputFileCount", AllowDefault = true)] int inputFileCount = 0,
        [Import(AllowDefault = true)] ILogger<SqliteAssessmentDb>? logger = null)
        : this(inputFileCount, tempDirOverride: null, logger)
    {
    }

    // The optional tempDirOverride roots the on-disk file (and the orphan sweep) in a
    // caller-chosen directory; null means Path.GetTempPath().
    internal SqliteAssessmentDb(
        int inputFileCount,
        string? tempDirOverride,
        ILogger<SqliteAssessmentDb>? logger = null)
        : this(inputFileCount, DiskThresholdFileCount, tempDirOverride, logger)
    {
    }


    /// <summary>
    /// Constructor with every parameter explicit, so the threshold decision can be exercised
    /// without touching environment variables or the real temp path.
    /// </summary>
    /// <param name="inputFileCount">Input-file count of the run.</param>
    /// <param name="diskThresholdFileCount">The threshold to compare against.</param>
    /// <param name="tempDirOverride">Directory under which the on-disk store (and the orphan sweep) live; null uses the platform temp directory.</param>
    /// <param name="logger">Injected logger; null disables decision/teardown logging.</param>
    internal SqliteAssessmentDb(
        int inputFileCount,
        int diskThresholdFileCount,
        string? tempDirOverride,
        ILogger<SqliteAssessmentDb>? logger = null)
    {
        this.logger = logger;
        var tempDir = tempDirOverride ?? Path.GetTempPath();

        // Orphan clean-up: remove database files a crashed run left behind, before this run
        // creates its own file.
        SweepOrphans(tempDir);

        // Resolve the store once, before any write.
        (connectionString, DatabaseFilePath) = Resolve(inputFileCount, diskThresholdFileCount, tempDir);

        // The single write connection the scanner and analyzers share (their writes are serialized).
        WriteConnection = new Microsoft.Data.Sqlite.SqliteConnection(connectionString);
        // For the memory backend, this open connection keeps the shared-cache database alive. Once
        // it closes, the data is gone.
        WriteConnection.Open();
        ApplyWritePragmas(WriteConnection, diskMode: DatabaseFilePath != null);

        if (this.logger is { } log)
        {
            log.LogInformation(
                "[Db] mode={Mode} path={Path} inputFiles={Count} diskThreshold={Threshold}",
                DatabaseFilePath != null ? "disk(WAL)" : "memory(shared)",
                DatabaseFilePath ?? "<memory>",
                inputFileCount,
                diskThresholdFileCount);
        }
    }

    /// <summary>
    /// Opens a fresh read connection for a reporter or exporter thread. Each calling thread owns
    /// its connection; the scanner and analyzers keep using the shared write connection.
    /// </summary>
    public SqliteConnection OpenRead()
    {
        // The check runs outside the lock, so an OpenRead racing Dispose can still open a
        // connection. For a disk run, that connection may then recreate or hold the file.
        ObjectDisposedException.ThrowIf(this.disposed, this);
        var connection = new SqliteConnection(this.connectionString);
        connection.Open();
        ApplyReadPragmas(connection, diskMode: this.DatabaseFilePath != null);
        return connection;
    }

    /// <summary>
    /// Runs the given flush under the same <see cref="WriteLock"/> as <see cref="ExecuteWrite"/>,
    /// so it can never interleave with a concurrent analyzer write, then returns a fresh read
    /// connection.
    /// </summary>
    public SqliteConnection FlushAndOpenRead(Action flush)
    {
        ObjectDisposedException.ThrowIf(this.disposed, this);

        // Holding the write lock means the flush cannot interleave with an ExecuteWrite
        // transaction. The read connection is opened after the lock is released.
        lock (this.WriteLock)
        {
            flush();
        }

        return this.OpenRead();
    }

    /// <summary>
    /// Creates a command bound to the shared write connection. Callers that issue more than one
    /// statement must use <see cref="ExecuteWrite"/> so the work is wrapped in a transaction.
    /// </summary>
    public SqliteCommand CreateWriteCommand() => this.WriteConnection.CreateCommand();

    /// <summary>
    /// Runs a write unit of work inside a single transaction on the shared write connection,
    /// serialized against every other writer. The transaction is rolled back and the exception
    /// rethrown when the work fails.
    /// </summary>
    public void ExecuteWrite(Action<SqliteTransaction> work)
    {
        ObjectDisposedException.ThrowIf(this.disposed, this);

        lock (this.WriteLock)
        {
            using var transaction = this.WriteConnection.BeginTransaction();
            try
            {
                // Commit is inside the try, so a failing commit is rolled back and rethrown the
                // same way as a failing unit of work.
                work(transaction);
                transaction.Commit();
            }
            catch
            {
                try
                {
                    // The rollback can itself throw, for example after SQLite has already aborted
                    // the transaction. That error is only logged so the original exception stays
                    // the one rethrown.
                    transaction.Rollback();
                }
                catch (Exception rollbackException)
                {
                    this.logger?.LogDebug(rollbackException, "[Db] rollback after a failed write threw");
                }

                throw;
            }
        }
    }

    /// <summary>
    /// Runs the given DDL (CREATE TABLE statements) on the write connection under the write lock.
    /// Empty or whitespace DDL is ignored.
    /// </summary>
    public void EnsureSchema(string ddl)
    {
        // Empty or whitespace DDL returns before taking the lock or touching the connection.
        if (string.IsNullOrWhiteSpace(ddl))
        {
            return;
        }

        lock (this.WriteLock)
        {
            using var command = this.WriteConnection.CreateCommand();
            command.CommandText = ddl;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Tears the database down: records the database size, checkpoints the WAL of a disk run,
    /// disposes the write connection, and for a disk run clears its connection pool and deletes
    /// the database, WAL and SHM files. Memory runs have nothing to delete.
    /// </summary>
    public void Dispose()
    {
        // Taking the lock first makes Dispose wait for an in-flight write, and it makes a second
        // Dispose see disposed == true and return.
        using var _ = this.WriteLock.EnterScope();
        if (this.disposed)
        {
            return;
        }

        this.disposed = true;

        long peakBytes = 0;
        try
        {
            // Database size as page_count * page_size.
            using (var pageCount = this.WriteConnection.CreateCommand())
            {
                pageCount.CommandText = "PRAGMA page_count";
                // Example: 1,500 pages × 8,192 bytes gives peakBytes = 12,288,000. The size is
                // measured at teardown, so it reflects the final size, not a running maximum.
                var pageCountValue = Convert.ToInt64(pageCount.ExecuteScalar());
                using (var pageSize = this.WriteConnection.CreateCommand())
                {
                    pageSize.CommandText = "PRAGMA page_size";
                    var pageSizeValue = Convert.ToInt64(pageSize.ExecuteScalar());
                    peakBytes = pageCountValue * pageSizeValue;
                }
            }

            // Flush the WAL back into the main database and truncate it on disk-mode teardown.
            if (this.DatabaseFilePath != null)
            {
                using var checkpoint = this.WriteConnection.CreateCommand();
                // TRUNCATE folds the WAL into the main file and empties it before the file is
                // deleted.
                checkpoint.CommandText = "PRAGMA wal_checkpoint(TRUNCATE)";
                checkpoint.ExecuteNonQuery();
            }
        }
        catch (Exception telemetryException)
        {
            // A failure here only loses telemetry; deletion of the files still follows.
            this.logger?.LogDebug(telemetryException, "[Db] best-effort dispose telemetry/checkpoint failed");
        }

        this.WriteConnection.Dispose();
        if (this.DatabaseFilePath != null)
        {
            // Release pooled handles so the files can be deleted.
            Microsoft.Data.Sqlite.SqliteConnection.ClearPool(this.WriteConnection);

            // The database file and its -wal/-shm companions share the stem chosen in Resolve.
            TryDelete(DatabaseFilePath);
            TryDelete(DatabaseFilePath + "-wal");
            TryDelete(DatabaseFilePath + "-shm");
        }

        if (this.logger is { } log)
        {
            log.LogInformation(
                "[Db] dispose mode={Mode} peakBytes={Peak} duration={Duration}ms",
                this.DatabaseFilePath != null ? "disk(WAL)" : "memory(shared)",
                peakBytes,
                this.stopwatch.ElapsedMilliseconds);
        }
    }

    /// <summary>
    /// Parses a configured threshold (leading/trailing whitespace allowed, invariant culture);
    /// falls back to <see cref="DefaultDiskThresholdFileCount"/> when the value is missing or not
    /// an integer.
    /// </summary>
    public static int ParseDiskThreshold(string? configured) =>
        int.TryParse(configured, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out int threshold)
            ? threshold
            : DefaultDiskThresholdFileCount;

    // Below the threshold: in-memory shared-cache database; otherwise: a database file on disk.
    private static (string ConnectionString, string? DatabaseFilePath) Resolve(int inputFileCount, int diskThresholdFileCount, string tempDir)
    {
        // The comparison is strict. With the default threshold, 1,999 input files gives memory and
        // 2,000 gives disk. A threshold of 0 sends any non-negative count to disk.
        if (inputFileCount < diskThresholdFileCount)
        {
            // Memory path: a unique shared-cache memory database. The GUID keeps two instances in
            // the same process from aliasing one another; no files at all.
            string memoryDatabaseName = $"SnowctAssessment-{Guid.NewGuid():N}";
            // Mode=Memory with Cache=Shared lets every connection opened with this same name see
            // one database, which is why OpenRead reuses connectionString.
            return ("Data Source=" + memoryDatabaseName + ";Mode=Memory;Cache=Shared", DatabaseFilePath: null);
        }
        else
        {
            // Disk path: a uniquely named database in the given temp directory; the -wal/-shm
            // files share its stem.
            var database_path = Path.Combine(tempDir, $"snowct-assessment-{Guid.NewGuid():N}.db");
            // The file name must keep the snowct-assessment- prefix and the .db suffix so that
            // SweepOrphans' pattern matches it.
            return ("Data Source=" + database_path, database_path);
        }
    }

    /// <summary>Write-connection PRAGMAs for the memory and the disk backend; both use a
    /// busy timeout of <see cref="BusyTimeoutMs"/>.</summary>
    private static void ApplyWritePragmas(SqliteConnection connection, bool diskMode)
    {
        using var command = connection.CreateCommand();
        if (!diskMode)
        {
            // journal_mode MEMORY and synchronous OFF are acceptable here because the database
            // never outlives the process. A negative cache_size is in KiB, so -65536 is 64 MiB.
            command.CommandText =
                "PRAGMA journal_mode = MEMORY;\n" +
                "PRAGMA synchronous = OFF;\n" +
                "PRAGMA temp_store = MEMORY;\n" +
                "PRAGMA cache_size = -65536;\n" +
                $"PRAGMA busy_timeout = {BusyTimeoutMs};";
        }
        else
        {
            // Disk backend: 8KB pages, WAL journal without fsync, larger page cache and
            // memory-mapped I/O.
            command.CommandText =
                "PRAGMA page_size = 8192;\n" +
                "PRAGMA journal_mode = WAL;\n" +
                "PRAGMA synchronous = OFF;\n" +
                "PRAGMA temp_store = MEMORY;\n" +
                "PRAGMA cache_size = -262144;\n" +
                "PRAGMA mmap_size = 1073741824;\n" +
                $"PRAGMA busy_timeout = {BusyTimeoutMs};";
        }

        command.ExecuteNonQuery();
    }

    private static void ApplyReadPragmas(SqliteConnection connection, bool diskMode)
    {
        using var command = connection.CreateCommand();
        if (!diskMode)
        {
            // Shared-cache memory reads use read_uncommitted to avoid table-lock conflicts with
            // the write connection.
            command.CommandText =
                "PRAGMA read_uncommitted = TRUE;\n" +
                "PRAGMA temp_store = MEMORY;\n" +
                "PRAGMA cache_size = -65536;\n" +
                $"PRAGMA busy_timeout = {BusyTimeoutMs};";
        }
        else
        {
            // WAL readers need no read_uncommitted.
            command.CommandText =
                "PRAGMA temp_store = MEMORY;\n" +
                "PRAGMA cache_size = -65536;\n" +
                $"PRAGMA busy_timeout = {BusyTimeoutMs};";
        }

        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Crash/abort orphan recovery: deletes any leftover file-backed assessment database
    /// (and its -wal/-shm files) last written more than 24 hours ago. Best-effort, never throws.
    /// </summary>
    private static void SweepOrphans(string tempDir)
    {
        try
        {
            var cutoff = DateTime.UtcNow.AddHours(-24);
            foreach (var file in Directory.EnumerateFiles(
                tempDir, "snowct-assessment-*.db*"))
            {
                try
                {
                    // Only the age test guards a live run of another process, so a run that has
                    // not written for over 24 hours would have its files deleted.
                    if (File.GetLastWriteTimeUtc(file) < cutoff)
                    {
                        File.Delete(file);
                    }
                }
                catch
                {
                    // One bad file must not abort the rest of the sweep.
                }
            }
        }
        catch
        {
            // Missing dir / ACL refusal / IO error is non-fatal — next run will retry.
        }
    }

    private static void TryDelete(string path)
    {
        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        catch
        {
            // Best-effort: a leftover orphan is swept at a later start; never abort disposal.
        }
    }
}
