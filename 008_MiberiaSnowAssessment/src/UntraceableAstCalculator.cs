/*
 * Records files that could not be traced into an AST in three ways: running totals of lines,
 * characters and count held in memory, one row per file in the SQLite table untraceable_files, and
 * per-extension summaries held in a concurrent dictionary. Add updates the totals and the table
 * under a static lock, then updates the per-extension summary outside that lock. UntraceableAsts
 * streams the stored rows back in insertion order. Get removes an extension's summary as it
 * returns it, so later calls to Get or Summarize no longer see it, while the totals are never
 * reduced.
 */
using System.Collections.Concurrent;
using Microsoft.Data.Sqlite;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Untraceable Ast Calculator.
/// </summary>
[Export(typeof(IAssessmentCalculator))]
[Export(typeof(IUntraceableAstCalculator))]
public class UntraceableAstCalculator : AssessmentCalculator, IUntraceableAstCalculator
{
    /// <summary>
    /// Created only if absent, so rows already in an existing table are still returned by
    /// UntraceableAsts.
    /// </summary>
    private const string Ddl = """
    CREATE TABLE IF NOT EXISTS untraceable_files (
      id INTEGER PRIMARY KEY,
      lines INTEGER NOT NULL,
      characters INTEGER NOT NULL,
      file_name TEXT NOT NULL,
      relative_path TEXT NOT NULL,
      file_size INTEGER NOT NULL,
      reason TEXT NOT NULL
    );
    """;

    /// <summary>
    /// Filled by Add, drained one extension at a time by Get, and read by Summarize.
    /// </summary>
    private readonly ConcurrentDictionary<FileExtensions, SummarizedUntraceableAst> categorizedAstInformation = new();
    /// <summary>
    /// Static, so calls to Add on different instances also run one at a time.
    /// </summary>
    private static readonly object Locker = new();
    private readonly IAssessmentConfigurationProvider configurationProvider;
    private readonly IAssessmentDb db;
    /// <summary>
    /// One prepared command is reused for every insert; Add sets its parameters while holding
    /// Locker, so concurrent calls cannot mix their values.
    /// </summary>
    private readonly SqliteCommand insertCmd;

    /// <summary>
    /// Written only under Locker; the public getters read them without taking it.
    /// </summary>
    private ulong characters;
    private ulong linesOfCode;
    private int totalElements;

    /// <summary>
    /// Initializes a new instance of the <see cref="UntraceableAstCalculator"/> class.
    /// </summary>
    [ImportingConstructor]
    public UntraceableAstCalculator(IAssessmentConfigurationProvider configurationProvider, IAssessmentDb db)
    {
        // Rejects a null provider or a null Configuration up front, because FileDefinition
        // dereferences both on every Add.
        ArgumentNullException.ThrowIfNull(configurationProvider?.Configuration);
        this.configurationProvider = configurationProvider;
        this.db = db;
        // The table must exist before the insert command below is prepared and used.
        db.EnsureSchema(Ddl);
        insertCmd = db.CreateWriteCommand();
        insertCmd.CommandText = """
            INSERT INTO untraceable_files (lines, characters, file_name, relative_path, file_size, reason)
            VALUES ($lines, $characters, $file_name, $relative_path, $file_size, $reason)
            """;
        insertCmd.Parameters.Add("$lines", SqliteType.Integer);
        insertCmd.Parameters.Add("$characters", SqliteType.Integer);
        insertCmd.Parameters.Add("$file_name", SqliteType.Text);
        insertCmd.Parameters.Add("$relative_path", SqliteType.Text);
        insertCmd.Parameters.Add("$file_size", SqliteType.Integer);
        insertCmd.Parameters.Add("$reason", SqliteType.Text);
    }

    /// <inheritdoc />
    public ulong TotalLinesOfCode => linesOfCode;

    /// <inheritdoc />
    public ulong TotalCharacters => characters;

    /// <inheritdoc />
    [AssessmentField("FilesWithUnexpectedEncoding", "")]
    public int TotalElements => totalElements;

    /// <inheritdoc />
    public IEnumerable<IUntraceableAst> UntraceableAsts
    {
        get
        {
            // Opens its own read connection, which stays open while the caller enumerates; lines
            // and characters are read as 32-bit values, and file_size as 64-bit.
            using var conn = db.OpenRead();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = """
                SELECT lines, characters, file_name, relative_path, file_size, reason
                FROM untraceable_files
                ORDER BY id
                """;
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                yield return new StoredUntraceableFile
                {
                    Lines = reader.GetInt32(0),
                    Characters = reader.GetInt32(1),
                    FileName = reader.GetString(2),
                    RelativePath = reader.GetString(3),
                    FileSize = reader.GetInt64(4),
                    Reason = reader.GetString(5),
                };
            }
        }
    }

    private IFileDefinition FileDefinition => configurationProvider.Configuration.FileDefinition;

    /// <inheritdoc/>
    public void Add(IUntraceableAst untraceableAst)
    {
        lock (Locker)
        {
            characters += (ulong) untraceableAst.Characters;
            linesOfCode += (ulong) untraceableAst.Lines;
            totalElements++;
            // ExecuteWrite supplies the transaction, so the command is rebound to it on each call;
            // a null name, path or reason is stored as an empty string to satisfy the NOT NULL
            // columns.
            db.ExecuteWrite(tx =>
            {
                insertCmd.Transaction = tx;
                insertCmd.Parameters["$lines"].Value = untraceableAst.Lines;
                insertCmd.Parameters["$characters"].Value = untraceableAst.Characters;
                insertCmd.Parameters["$file_name"].Value = untraceableAst.FileName ?? string.Empty;
                insertCmd.Parameters["$relative_path"].Value = untraceableAst.RelativePath ?? string.Empty;
                insertCmd.Parameters["$file_size"].Value = untraceableAst.FileSize;
                insertCmd.Parameters["$reason"].Value = untraceableAst.Reason ?? string.Empty;
                insertCmd.ExecuteNonQuery();
            });
        }
        // The summary is keyed by the definition's extension for the file name: a first .sql file
        // with 10 lines and 300 characters stores (1, 10, 300), and a second with 5 and 100 makes
        // it (2, 15, 400).
        var sourceExtension = FileDefinition.GetFileExtension(untraceableAst.FileName);

        // The update delegate builds a new summary and leaves the existing one untouched, so
        // AddOrUpdate may safely run it more than once under contention.
        categorizedAstInformation.AddOrUpdate(sourceExtension, new SummarizedUntraceableAst(1, (ulong) untraceableAst.Lines, (ulong) untraceableAst.Characters), (_, summarized) =>
            new SummarizedUntraceableAst(summarized.Count + 1, summarized.Lines + (ulong) untraceableAst.Lines, summarized.Characters + (ulong) untraceableAst.Characters));

    }

    /// <inheritdoc />
    public SummarizedUntraceableAst Get(FileExtensions extension)
    {
        // Reading consumes the summary: an absent extension, or a second Get with no Add in
        // between, returns (0, 0, 0).
        if (!categorizedAstInformation.TryRemove(extension, out var summarizedUntraceableAst))
            return new SummarizedUntraceableAst(0, 0, 0);
        return summarizedUntraceableAst;
    }

    /// <inheritdoc />
    public void Summarize(Action<FileExtensions, SummarizedUntraceableAst> predicate)
    {
        // Enumerating a ConcurrentDictionary takes no lock, so summaries changed by concurrent Add
        // or Get calls may or may not be seen, and extensions already taken by Get are absent.
        foreach (var summarized in categorizedAstInformation)
        {
            predicate(summarized.Key, summarized.Value);
        }
    }

    /// <summary>
    /// Untraceable file persisted to disk; behaves like IUntraceableAst so the
    /// existing report writer can iterate without being aware of the storage.
    /// </summary>
    private sealed class StoredUntraceableFile : IUntraceableAst
    {
        public int Lines { get; set; }

        public int Characters { get; set; }

        public long FileSize { get; set; }

        /// <summary>
        /// TextContent and AssociatedIssues are not stored in the table, so rows read back always
        /// have empty text and no issues.
        /// </summary>
        public string TextContent { get; set; } = string.Empty;

        public string FileName { get; set; } = string.Empty;

        public string Reason { get; set; } = string.Empty;

        public string RelativePath { get; set; } = string.Empty;

        public List<IssueName> AssociatedIssues { get; set; } = new();
    }
}
