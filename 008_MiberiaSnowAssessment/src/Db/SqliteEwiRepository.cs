/*
 * Stores assessment issue records in a sqlite table, buffering single inserts per thread and
 * writing bulk inserts straight through. Add appends to the calling thread's list and, once it
 * holds BatchSize rows, hands a copy to FlushBatch, which writes them in one transaction using the
 * shared prepared insert command. The read methods (Enumerate, CountByCategory, CountByCode) pass
 * FlushBuffers to FlushAndOpenRead so rows still buffered on any thread reach the table before the
 * query runs. BindParameters and ReadEwiInfo map between EwiInfo and the columns, and the category
 * column is derived from the issue kind on insert rather than supplied by callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using Microsoft.Data.Sqlite;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// <see cref="IEwiRepository"/> backed by the per-session sqlite assessment
/// database. Writes go to sqlite directly; reads go through
/// <see cref="IAssessmentDb.FlushAndOpenRead"/>, which drains every buffered
/// row before the returned connection is used.
/// </summary>
public sealed class SqliteEwiRepository : IEwiRepository, IDisposable
{
    /// <summary>
    /// Every text column is NOT NULL with an empty-string default, and BindParameters turns null
    /// properties into empty strings, so ReadEwiInfo can call GetString without null checks. The
    /// indexes support the code and category filters used by the count queries.
    /// </summary>
    private const string Ddl =
        @"CREATE TABLE IF NOT EXISTS ewi_issues (
  id INTEGER PRIMARY KEY,
  session_id TEXT NOT NULL DEFAULT '',
  migration_id TEXT NOT NULL DEFAULT '',
  code TEXT NOT NULL DEFAULT '',
  name TEXT NOT NULL DEFAULT '',
  description TEXT NOT NULL DEFAULT '',
  severity TEXT NOT NULL DEFAULT '',
  line TEXT NOT NULL DEFAULT '',
  col TEXT NOT NULL DEFAULT '',
  parent_file TEXT NOT NULL DEFAULT '',
  code_unit_db TEXT NOT NULL DEFAULT '',
  code_unit_sch TEXT NOT NULL DEFAULT '',
  code_unit_pkg TEXT NOT NULL DEFAULT '',
  code_unit_nm TEXT NOT NULL DEFAULT '',
  code_unit_type TEXT NOT NULL DEFAULT '',
  code_unit_id TEXT NOT NULL DEFAULT '',
  code_unit_sz TEXT NOT NULL DEFAULT '',
  source_lang TEXT NOT NULL DEFAULT '',
  manual_effort TEXT NOT NULL DEFAULT '',
  mass_manual_fix TEXT NOT NULL DEFAULT '',
  doc_url TEXT NOT NULL DEFAULT '',
  ephemeral INTEGER NOT NULL DEFAULT 0,
  kind INTEGER NOT NULL DEFAULT 0,
  category INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS idx_ewi_code ON ewi_issues(code);
CREATE INDEX IF NOT EXISTS idx_ewi_cu_sev ON ewi_issues(code_unit_type, severity);
CREATE INDEX IF NOT EXISTS idx_ewi_category ON ewi_issues(category);";

    /// <summary>
    /// The host owns this database, so Dispose leaves it open.
    /// </summary>
    private readonly IAssessmentDb db;
    private readonly IEwiInformationService ewiInformation;
    /// <summary>
    /// One prepared insert is built once and reused for every row; only its parameter values and
    /// transaction change between executions.
    /// </summary>
    private readonly SqliteCommand insertCmd;
    private bool disposed;

    // Per-thread write buffer. Each thread accumulates rows locally and flushes
    // them in one transaction every BatchSize rows, amortising the commit cost
    // that otherwise dominates bulk writes. Buffers are drained on every read via
    // AssessmentDb.FlushAndOpenRead.
    private readonly ThreadLocal<List<EwiInfo>?> buffer = new(trackAllValues: true);
    /// <summary>
    /// Guards the per-thread lists, because FlushBuffers and Clear read and empty lists that belong
    /// to other threads while those threads may still be adding to them.
    /// </summary>
    private readonly Lock bufferLock = new();

    /// <summary>
    /// With a value of 1000, the 1000th Add on a thread writes that thread's 1000 rows. Any smaller
    /// remainder stays buffered until a read or Clear.
    /// </summary>
    private const int BatchSize = 1000;

    /// <summary>
    /// MEF import constructor.
    /// </summary>
    /// <param name="db">Database.</param>
    /// <param name="ewiInformation">EWI information service (used to classify
    /// warnings/informations into the generic <see cref="EwiCategory.Warning"/>
    /// bucket; everything else is <see cref="EwiCategory.Error"/>).</param>
    [ImportingConstructor]
    public SqliteEwiRepository(IAssessmentDb db, IEwiInformationService ewiInformation)
    {
        this.db = db;
        this.ewiInformation = ewiInformation;
        // Creates the table and indexes if they are missing, before the insert command is built or
        // any write runs.
        this.db.EnsureSchema(Ddl);
        this.insertCmd = CreateInsertCommand();
    }

    /// <inheritdoc />
    public void Add(EwiInfo ewi)
    {
        List<EwiInfo>? snapshot = null;
        // Only buffer work happens under the lock. The sqlite write runs after the lock is
        // released, so other threads are not held up during I/O.
        using (bufferLock.EnterScope())
        {
            // Get-or-create the per-thread buffer.
            var buf = buffer.Value ?? (buffer.Value = new List<EwiInfo>());
            buf.Add(ewi);
            if (buf.Count >= BatchSize)
            {
                // Copy first, then clear, so the thread can go on buffering into the same list
                // while the copy is written outside the lock.
                snapshot = new List<EwiInfo>(buf);
                buf.Clear();
            }
        }

        if (snapshot != null)
            FlushBatch(snapshot);
    }

    /// <inheritdoc />
    public void AddRange(IEnumerable<EwiInfo> ewis)
    {
        // AddRange is a bulk-insert path. Bypass the per-thread buffer and
        // write directly in one transaction.
        db.ExecuteWrite(tx =>
        {
            // Rows go straight to the table and skip the buffer. Rows already buffered by Add are
            // written later, when a read or a full batch flushes them.
            insertCmd.Transaction = tx;
            foreach (var ewi in ewis)
            {
                BindParameters(insertCmd, ewi);
                insertCmd.ExecuteNonQuery();
            }
        });
    }

    /// <inheritdoc />
    public IEnumerable<EwiInfo> Enumerate()
    {
        // This is an iterator, so the flush and the connection only happen when enumeration
        // starts, not when Enumerate is called. The reader and connection stay open until
        // enumeration finishes or the enumerator is disposed.
        using var conn = db.FlushAndOpenRead(FlushBuffers);
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "SELECT * FROM ewi_issues";
        using var reader = cmd.ExecuteReader();
        while (reader.Read())
            yield return ReadEwiInfo(reader);
    }

    /// <inheritdoc />
    public int CountByCategory(EwiCategory category)
    {
        using var conn = db.FlushAndOpenRead(FlushBuffers);
        using var cmd = conn.CreateCommand();
        // The value is compared as the enum's integer, the same way BindParameters stores it.
        cmd.CommandText = "SELECT COUNT(*) FROM ewi_issues WHERE category = $category";
        cmd.Parameters.AddWithValue("$category", (int)category);
        // sqlite returns COUNT(*) as a 64-bit integer, so Convert.ToInt32 narrows it to the int
        // return type.
        return Convert.ToInt32(cmd.ExecuteScalar());
    }

    /// <inheritdoc />
    public int CountByCode(string code)
    {
        using var conn = db.FlushAndOpenRead(FlushBuffers);
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "SELECT COUNT(*) FROM ewi_issues WHERE code = $code";
        cmd.Parameters.AddWithValue("$code", code);
        return Convert.ToInt32(cmd.ExecuteScalar());
    }

    /// <inheritdoc />
    public void Clear()
    {
        // Drop any rows still sitting in per-thread buffers — Clear() must
        // leave the repository empty for the next assessment.
        using (bufferLock.EnterScope())
        {
            // Buffered rows are thrown away instead of flushed. Deleting the table alone would
            // leave them to reappear at the next read.
            foreach (var buf in buffer.Values)
                buf?.Clear();
        }

        db.ExecuteWrite(tx =>
        {
            // The command is bound to the transaction that ExecuteWrite supplies, so the delete
            // commits or rolls back with it.
            using var cmd = tx.Connection!.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = "DELETE FROM ewi_issues;";
            cmd.ExecuteNonQuery();
        });
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // The flag makes repeated Dispose calls do nothing after the first one.
        if (disposed) return;
        disposed = true;
        insertCmd.Dispose();
        // Any rows still buffered at this point are not written.
        buffer.Dispose();
        // The IAssessmentDb is owned by the host.
    }

    /// <summary>
    /// Drain every per-thread buffer and commit all rows in a single write
    /// transaction. Called by the read paths through
    /// <see cref="IAssessmentDb.FlushAndOpenRead"/>.
    /// </summary>
    private void FlushBuffers()
    {
        // Rows from all threads are gathered into one list so they are written in a single
        // transaction instead of one per thread.
        var all = new List<EwiInfo>();
        using (bufferLock.EnterScope())
        {
            foreach (var buf in buffer.Values)
            {
                if (buf == null || buf.Count == 0) continue;
                all.AddRange(buf);
                buf.Clear();
            }
        }

        // Skips opening a write transaction when no thread has anything buffered, which is the
        // usual case for reads after a plain AddRange.
        if (all.Count == 0) return;
        FlushBatch(all);
    }

    /// <summary>
    /// Inserts <paramref name="snapshot"/> in one transaction. Caller is
    /// responsible for snapshotting the source under the buffer lock.
    /// </summary>
    private void FlushBatch(List<EwiInfo> snapshot)
    {
        db.ExecuteWrite(tx =>
        {
            // The shared command is attached to this batch's transaction before each batch,
            // because a transaction from an earlier write no longer applies.
            insertCmd.Transaction = tx;
            foreach (var ewi in snapshot)
            {
                BindParameters(insertCmd, ewi);
                insertCmd.ExecuteNonQuery();
            }
        });
    }

    private SqliteCommand CreateInsertCommand()
    {
        // Parameters are declared once with their sqlite types. BindParameters then only sets
        // values, finding each parameter by the names given here.
        var cmd = db.CreateWriteCommand();
        cmd.CommandText =
            @"INSERT INTO ewi_issues (session_id, migration_id, code, name, description, severity, line, col,
  parent_file, code_unit_db, code_unit_sch, code_unit_pkg, code_unit_nm, code_unit_type,
  code_unit_id, code_unit_sz, source_lang, manual_effort, mass_manual_fix, doc_url, ephemeral, kind, category)
VALUES ($session_id, $migration_id, $code, $name, $description, $severity, $line, $col,
  $parent_file, $code_unit_db, $code_unit_sch, $code_unit_pkg, $code_unit_nm, $code_unit_type,
  $code_unit_id, $code_unit_sz, $source_lang, $manual_effort, $mass_manual_fix, $doc_url, $ephemeral, $kind, $category)";
        // Each parameter name here must match one in the INSERT text and in BindParameters, or the
        // lookup by name fails.
        cmd.Parameters.Add("$session_id", SqliteType.Text);
        cmd.Parameters.Add("$migration_id", SqliteType.Text);
        cmd.Parameters.Add("$code", SqliteType.Text);
        cmd.Parameters.Add("$name", SqliteType.Text);
        cmd.Parameters.Add("$description", SqliteType.Text);
        cmd.Parameters.Add("$severity", SqliteType.Text);
        cmd.Parameters.Add("$line", SqliteType.Text);
        cmd.Parameters.Add("$col", SqliteType.Text);
        cmd.Parameters.Add("$parent_file", SqliteType.Text);
        cmd.Parameters.Add("$code_unit_db", SqliteType.Text);
        cmd.Parameters.Add("$code_unit_sch", SqliteType.Text);
        cmd.Parameters.Add("$code_unit_pkg", SqliteType.Text);
        cmd.Parameters.Add("$code_unit_nm", SqliteType.Text);
        cmd.Parameters.Add("$code_unit_type", SqliteType.Text);
        cmd.Parameters.Add("$code_unit_id", SqliteType.Text);
        cmd.Parameters.Add("$code_unit_sz", SqliteType.Text);
        cmd.Parameters.Add("$source_lang", SqliteType.Text);
        cmd.Parameters.Add("$manual_effort", SqliteType.Text);
        cmd.Parameters.Add("$mass_manual_fix", SqliteType.Text);
        cmd.Parameters.Add("$doc_url", SqliteType.Text);
        cmd.Parameters.Add("$ephemeral", SqliteType.Integer);
        cmd.Parameters.Add("$kind", SqliteType.Integer);
        cmd.Parameters.Add("$category", SqliteType.Integer);

        return cmd;
    }

    private void BindParameters(SqliteCommand cmd, EwiInfo ewi)
    {
        // Each null string becomes an empty string so the NOT NULL columns accept the row.
        cmd.Parameters["$session_id"].Value = ewi.SessionId ?? string.Empty;
        cmd.Parameters["$migration_id"].Value = ewi.MigrationId ?? string.Empty;
        cmd.Parameters["$code"].Value = ewi.Code ?? string.Empty;
        cmd.Parameters["$name"].Value = ewi.Name ?? string.Empty;
        cmd.Parameters["$description"].Value = ewi.Description ?? string.Empty;
        cmd.Parameters["$severity"].Value = ewi.Severity ?? string.Empty;
        cmd.Parameters["$line"].Value = ewi.Line ?? string.Empty;
        cmd.Parameters["$col"].Value = ewi.Column ?? string.Empty;
        cmd.Parameters["$parent_file"].Value = ewi.ParentFile ?? string.Empty;
        cmd.Parameters["$code_unit_db"].Value = ewi.CodeUnitDatabase ?? string.Empty;
        cmd.Parameters["$code_unit_sch"].Value = ewi.CodeUnitSchema ?? string.Empty;
        cmd.Parameters["$code_unit_pkg"].Value = ewi.CodeUnitPackage ?? string.Empty;
        cmd.Parameters["$code_unit_nm"].Value = ewi.CodeUnitName ?? string.Empty;
        cmd.Parameters["$code_unit_type"].Value = ewi.CodeUnitType ?? string.Empty;
        cmd.Parameters["$code_unit_id"].Value = ewi.CodeUnitId ?? string.Empty;
        cmd.Parameters["$code_unit_sz"].Value = ewi.CodeUnitSize ?? string.Empty;
        cmd.Parameters["$source_lang"].Value = ewi.SourceLanguage ?? string.Empty;
        cmd.Parameters["$manual_effort"].Value = ewi.ManualEffort ?? string.Empty;
        cmd.Parameters["$mass_manual_fix"].Value = ewi.MassManualFix ?? string.Empty;
        cmd.Parameters["$doc_url"].Value = ewi.DocumentationUrl ?? string.Empty;
        // Stored as 1 or 0, and ReadEwiInfo turns it back into a bool by comparing with 1.
        cmd.Parameters["$ephemeral"].Value = ewi.SourceElementIsEphemeral ? 1 : 0;
        cmd.Parameters["$kind"].Value = (int)ewi.Kind;
        // The category is computed here from the kind and is not read back by ReadEwiInfo. It
        // exists for filtering in CountByCategory.
        cmd.Parameters["$category"].Value = (int)ClassifyCategory(ewi.Kind);
    }

    /// <summary>
    /// Map an <see cref="IssueName"/> to a generic <see cref="EwiCategory"/>:
    /// warnings and informations go to <see cref="EwiCategory.Warning"/>,
    /// everything else to <see cref="EwiCategory.Error"/>.
    /// </summary>
    private EwiCategory ClassifyCategory(IssueName kind)
    {
        // A kind for which either check returns true is stored as Warning, whichever of the two
        // matched. Any kind for which both checks return false is stored as Error.
        if (ewiInformation.IsWarning(kind) || ewiInformation.IsInformation(kind))
            return EwiCategory.Warning;
        return EwiCategory.Error;
    }

    private static EwiInfo ReadEwiInfo(SqliteDataReader reader)
    {
        // Columns are found by name through GetOrdinal, so column order in the table does not
        // matter. The id and category columns are not mapped back onto EwiInfo.
        return new EwiInfo
        {
            SessionId = reader.GetString(reader.GetOrdinal("session_id")),
            MigrationId = reader.GetString(reader.GetOrdinal("migration_id")),
            Code = reader.GetString(reader.GetOrdinal("code")),
            Name = reader.GetString(reader.GetOrdinal("name")),
            Description = reader.GetString(reader.GetOrdinal("description")),
            Severity = reader.GetString(reader.GetOrdinal("severity")),
            Line = reader.GetString(reader.GetOrdinal("line")),
            Column = reader.GetString(reader.GetOrdinal("col")),
            ParentFile = reader.GetString(reader.GetOrdinal("parent_file")),
            CodeUnitDatabase = reader.GetString(reader.GetOrdinal("code_unit_db")),
            CodeUnitSchema = reader.GetString(reader.GetOrdinal("code_unit_sch")),
            CodeUnitPackage = reader.GetString(reader.GetOrdinal("code_unit_pkg")),
            CodeUnitName = reader.GetString(reader.GetOrdinal("code_unit_nm")),
            CodeUnitType = reader.GetString(reader.GetOrdinal("code_unit_type")),
            CodeUnitId = reader.GetString(reader.GetOrdinal("code_unit_id")),
            CodeUnitSize = reader.GetString(reader.GetOrdinal("code_unit_sz")),
            SourceLanguage = reader.GetString(reader.GetOrdinal("source_lang")),
            ManualEffort = reader.GetString(reader.GetOrdinal("manual_effort")),
            MassManualFix = reader.GetString(reader.GetOrdinal("mass_manual_fix")),
            DocumentationUrl = reader.GetString(reader.GetOrdinal("doc_url")),
            SourceElementIsEphemeral = reader.GetInt32(reader.GetOrdinal("ephemeral")) == 1,
            Kind = (IssueName)reader.GetInt32(reader.GetOrdinal("kind")),
        };
    }
}
