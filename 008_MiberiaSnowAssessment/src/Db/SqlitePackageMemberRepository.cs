using Microsoft.Data.Sqlite;
using Miberia.Assessment.AssessmentMode.Storage;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Writes the reference-node inventory to the package_members table of assessment.db.
/// Add buffers items per thread and inserts them in batches inside a transaction;
/// EnumerateDistinct flushes and then collapses occurrences to the one with the lowest
/// (file path, line number) per sql_object_id via a window function.
/// </summary>
public sealed class SqlitePackageMemberRepository : IPackageMemberRepository, IDisposable
{
    /// <summary>Flush threshold per thread: a thread flushes once it has buffered this many items.</summary>
    private const int BatchSize = 1000;

    /// <summary>
    /// One DDL script creating the package_members table and its sql_object_id index.
    /// Executed during construction.
    /// </summary>
    private const string Ddl = """
        CREATE TABLE IF NOT EXISTS package_members (
          id INTEGER PRIMARY KEY,
          sql_object_id TEXT NOT NULL DEFAULT '',
          sql_object_type TEXT NOT NULL DEFAULT '',
          file_path TEXT NOT NULL DEFAULT '',
          full_path TEXT NOT NULL DEFAULT '',
          presence TEXT NOT NULL DEFAULT '',
          -- line_number / lines_of_code arrive from SqlObjectItem as strings (the DTO
          -- contract), so they are stored as TEXT to match, exactly like sql_objects.
          line_number TEXT NOT NULL DEFAULT '',
          lines_of_code TEXT NOT NULL DEFAULT '',
          deployment_order TEXT NOT NULL DEFAULT '',
          source_database TEXT NOT NULL DEFAULT '',
          source_schema TEXT NOT NULL DEFAULT '',
          source_name TEXT NOT NULL DEFAULT '',
          contains_commit INTEGER NOT NULL DEFAULT 0,
          kind INTEGER NOT NULL DEFAULT 0,
          file_extension INTEGER,
          target_format INTEGER,
          package_name TEXT NOT NULL DEFAULT ''
        );
        CREATE INDEX IF NOT EXISTS idx_package_members_object_id ON package_members(sql_object_id);
        """;

    private readonly IAssessmentDb db;
    private readonly SqliteCommand insertCmd;
    private bool disposed;

    /// <summary>
    /// Per-thread item buffers: one list per Add caller thread, flushed in batches,
    /// drained by FlushBuffers. The .Values snapshot is only touched under bufferLock.
    /// </summary>
    private readonly ThreadLocal<List<PackageMemberItem>> buffer = new(trackAllValues: true);
    private readonly Lock bufferLock = new();

    [ImportingConstructor]
    public SqlitePackageMemberRepository(IAssessmentDb db)
    {
        this.db = db;
        // The schema must exist before the insert command is created against the table.
        this.db.EnsureSchema(Ddl);
        this.insertCmd = CreateInsertCommand();
    }

    public void Add(PackageMemberItem item)
    {
        List<PackageMemberItem>? snapshot = null;
        using (bufferLock.EnterScope())
        {
            // The list is created lazily on the first Add from each thread.
            var list = buffer.Value ??= [];
            list.Add(item);
            if (list.Count >= BatchSize)
            {
                // The list is copied and cleared under the lock, and the database write happens
                // outside it, so other threads keep buffering while a batch is written. The
                // per-thread list is reused rather than replaced.
                snapshot = new List<PackageMemberItem>(list);
                list.Clear();
            }
        }
        if (snapshot != null) FlushBatch(snapshot);
    }

    /// <summary>Drains every thread's buffer and writes the collected items as one batch.</summary>
    private void FlushBuffers()
    {
        var all = new List<PackageMemberItem>();
        using (bufferLock.EnterScope())
        {
            // This sees every thread's list only because the ThreadLocal was created with
            // trackAllValues: true. Threads that never called Add have no list here.
            foreach (var list in buffer.Values)
            {
                if (list is { Count: > 0 })
                {
                    all.AddRange(list);
                    list.Clear();
                }
            }
        }
        // An empty drain skips the write transaction entirely.
        if (all.Count == 0) return;
        FlushBatch(all);
    }

    /// <summary>Writes one batch inside a single write transaction on the shared insert command.</summary>
    private void FlushBatch(List<PackageMemberItem> snapshot)
    {
        db.ExecuteWrite(tx =>
        {
            // The insert command is reused across batches, so it must be attached to each new
            // transaction before executing.
            insertCmd.Transaction = tx;
            foreach (var item in snapshot)
            {
                BindParameters(insertCmd, item);
                insertCmd.ExecuteNonQuery();
            }
        });
    }

    /// <summary>
    /// Streams the deduplicated inventory: for each sql_object_id, the single occurrence
    /// with the lowest (file path, line number, id). ROW_NUMBER() OVER (PARTITION BY ...)
    /// picks that row; line_number is a string column, so it is sorted by length first
    /// so 10 never precedes 9.
    /// </summary>
    public IEnumerable<PackageMemberItem> EnumerateDistinct()
    {
        // FlushBuffers runs before the read connection opens, so items still sitting in per-thread
        // buffers below BatchSize are written first and show up in the result.
        using var conn = db.FlushAndOpenRead(FlushBuffers);
        using var cmd = conn.CreateCommand();
        cmd.CommandText = """
            SELECT sql_object_id, sql_object_type, file_path, full_path, presence,
                   line_number, lines_of_code, deployment_order,
                   source_database, source_schema, source_name,
                   contains_commit, kind, file_extension, target_format, package_name
            FROM package_members
            WHERE id IN (
              SELECT id FROM (
                SELECT id, ROW_NUMBER() OVER (
                  PARTITION BY sql_object_id ORDER BY file_path, length(line_number), line_number, id) AS position
                FROM package_members) AS ranked
              WHERE position = 1)
            """;
        using var reader = cmd.ExecuteReader();
        // Rows are streamed lazily, so the connection, command and reader stay open until the
        // caller finishes or disposes the enumeration.
        while (reader.Read())
        {
            yield return ReadItem(reader);
        }
    }

    /// <summary>Discards buffered items and deletes every persisted member in one write transaction.</summary>
    public void Clear()
    {
        // Buffered items are discarded, not flushed, so nothing added before Clear reaches the
        // table through a later flush.
        lock (bufferLock)
        {
            foreach (var list in buffer.Values) list?.Clear();
        }
        // Dedicated statement, not insertCmd.
        db.ExecuteWrite(tx =>
        {
            // A separate command is used so the shared insert command's text and transaction stay
            // untouched.
            using var cmd = tx.Connection.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = "DELETE FROM package_members;";
            cmd.ExecuteNonQuery();
        });
    }

    public void Dispose()
    {
        // The flag makes a repeated Dispose a no-op.
        if (disposed) return;
        disposed = true;
        // Disposing the ThreadLocal drops every thread's buffer. Items not yet flushed are not
        // written.
        insertCmd.Dispose();
        buffer.Dispose();
    }

    // Internal helpers

    private SqliteCommand CreateInsertCommand()
    {
        var cmd = db.CreateWriteCommand();
        cmd.CommandText = """
            INSERT INTO package_members (sql_object_id, sql_object_type, file_path, full_path, presence,
              line_number, lines_of_code, deployment_order, source_database, source_schema, source_name,
              contains_commit, kind, file_extension, target_format, package_name)
            VALUES ($sql_object_id, $sql_object_type, $file_path, $full_path, $presence,
              $line_number, $lines_of_code, $deployment_order, $source_database, $source_schema, $source_name,
              $contains_commit, $kind, $file_extension, $target_format, $package_name)
            """;
        // The parameters are declared once with fixed types, and BindParameters only overwrites
        // their values for each row.
        cmd.Parameters.Add("$sql_object_id", SqliteType.Text);
        cmd.Parameters.Add("$sql_object_type", SqliteType.Text);
        cmd.Parameters.Add("$file_path", SqliteType.Text);
        cmd.Parameters.Add("$full_path", SqliteType.Text);
        cmd.Parameters.Add("$presence", SqliteType.Text);
        cmd.Parameters.Add("$line_number", SqliteType.Text);
        cmd.Parameters.Add("$lines_of_code", SqliteType.Text);
        cmd.Parameters.Add("$deployment_order", SqliteType.Text);
        cmd.Parameters.Add("$source_database", SqliteType.Text);
        cmd.Parameters.Add("$source_schema", SqliteType.Text);
        cmd.Parameters.Add("$source_name", SqliteType.Text);
        cmd.Parameters.Add("$contains_commit", SqliteType.Integer);
        cmd.Parameters.Add("$kind", SqliteType.Integer);
        cmd.Parameters.Add("$file_extension", SqliteType.Integer);
        cmd.Parameters.Add("$target_format", SqliteType.Integer);
        cmd.Parameters.Add("$package_name", SqliteType.Text);
        return cmd;
    }

    private static void BindParameters(SqliteCommand cmd, PackageMemberItem item)
    {
        // Null strings are stored as empty strings to satisfy the NOT NULL columns, so they come
        // back from EnumerateDistinct as empty strings, not null.
        cmd.Parameters["$sql_object_id"].Value = item.SQLObjectId ?? string.Empty;
        cmd.Parameters["$sql_object_type"].Value = item.SQLObjectType ?? string.Empty;
        cmd.Parameters["$file_path"].Value = item.FilePath ?? string.Empty;
        cmd.Parameters["$full_path"].Value = item.FullPath ?? string.Empty;
        cmd.Parameters["$presence"].Value = item.Presence ?? string.Empty;
        // The line number stays a string. The reader's ordering sorts it by length first, so "9"
        // (length 1) ranks before "10" (length 2).
        cmd.Parameters["$line_number"].Value = item.LineNumber ?? string.Empty;
        cmd.Parameters["$lines_of_code"].Value = item.LinesOfCode ?? string.Empty;
        cmd.Parameters["$deployment_order"].Value = item.DeploymentOrder ?? string.Empty;
        cmd.Parameters["$source_database"].Value = item.SourceDatabase ?? string.Empty;
        cmd.Parameters["$source_schema"].Value = item.SourceSchema ?? string.Empty;
        cmd.Parameters["$source_name"].Value = item.SourceName ?? string.Empty;
        // Stored as 1 or 0. ReadItem treats only 1 as true.
        cmd.Parameters["$contains_commit"].Value = item.ContainsCommit ? 1 : 0;
        cmd.Parameters["$kind"].Value = (int)item.Kind;
        // A missing enum is stored as SQL NULL, and ReadItem maps NULL back to a null value. Zero
        // would not round-trip as "absent".
        cmd.Parameters["$file_extension"].Value = item.FileExtension.HasValue ? (int)item.FileExtension.Value : System.DBNull.Value;
        cmd.Parameters["$target_format"].Value = item.TargetFormat.HasValue ? (int)item.TargetFormat.Value : System.DBNull.Value;
        cmd.Parameters["$package_name"].Value = item.PackageName ?? string.Empty;
    }

    /// <summary>Projects a reader row to the member DTO.</summary>
    private static PackageMemberItem ReadItem(SqliteDataReader reader)
    {
        // The ordinals follow the column order of the SELECT in EnumerateDistinct. Indices 13 and
        // 14 are file_extension and target_format, the only nullable columns.
        FileExtensions? ext = reader.IsDBNull(13) ? null : (FileExtensions)reader.GetInt32(13);
        TargetFormat? fmt = reader.IsDBNull(14) ? null : (TargetFormat)reader.GetInt32(14);
        var sourceSchema = reader.GetString(9);
        return new PackageMemberItem
        {
            SQLObjectId = reader.GetString(0),
            SQLObjectType = reader.GetString(1),
            FilePath = reader.GetString(2),
            FullPath = reader.GetString(3),
            Presence = reader.GetString(4),
            LineNumber = reader.GetString(5),
            LinesOfCode = reader.GetString(6),
            DeploymentOrder = reader.GetString(7),
            SourceDatabase = reader.GetString(8),
            SourceSchema = sourceSchema,
            SourceName = reader.GetString(10),
            ContainsCommit = reader.GetInt32(11) == 1,
            Kind = (CodeUnitKind)reader.GetInt32(12),
            FileExtension = ext,
            TargetFormat = fmt,
            PackageName = reader.GetString(15),
        };
    }
}
