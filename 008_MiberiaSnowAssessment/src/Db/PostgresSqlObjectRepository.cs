/*
 * Stores SqlObjectItem rows in a PostgreSQL sql_objects table and reads them back in a few fixed
 * shapes. Every call opens and disposes its own connection through PostgresRunDatabase.Open, which
 * may create the run database first. The constructor creates the table and index, so no other
 * method works until it has run. Add writes one row per item. EnumerateDistinct and
 * QuerySharedFilePaths both pick one representative row per sql_object_id through the shared
 * FirstRowIds subquery, while QueryDuplicateSubmissions returns every row of a repeated
 * type-and-id pair.
 */
using System.Collections.Generic;
using Npgsql;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Miberia.Snow.Assessment.Store;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// PostgreSQL implementation of <see cref="ISqlObjectRepository"/>. Verbatim
/// text, order and grouping match the SQLite repository; only the connection
/// and the keyword spelling differ.
/// </summary>
public sealed class PostgresSqlObjectRepository : ISqlObjectRepository
{
    /// <summary>
    /// Every text column is NOT NULL with an empty default, and Add turns nulls into empty strings,
    /// so a null string comes back as ''. Only file_extension and target_format can hold NULL. The
    /// identity id records insertion order and is the last tie-break in every ordering below.
    /// </summary>
    const string Ddl = """
        CREATE TABLE IF NOT EXISTS sql_objects (
          id bigint GENERATED ALWAYS AS IDENTITY PRIMARY KEY,
          sql_object_id text NOT NULL DEFAULT '',
          sql_object_type text NOT NULL DEFAULT '',
          file_path text NOT NULL DEFAULT '',
          full_path text NOT NULL DEFAULT '',
          presence text NOT NULL DEFAULT '',
          line_number text NOT NULL DEFAULT '',
          lines_of_code text NOT NULL DEFAULT '',
          deployment_order text NOT NULL DEFAULT '',
          source_database text NOT NULL DEFAULT '',
          source_schema text NOT NULL DEFAULT '',
          source_name text NOT NULL DEFAULT '',
          contains_commit integer NOT NULL DEFAULT 0,
          kind integer NOT NULL DEFAULT 0,
          file_extension integer,
          target_format integer
        )
        """;

    /// <summary>
    /// These queries pin the byte-wise collation explicitly rather than
    /// trusting the default.
    /// </summary>
    const string FirstRowIds = """
        SELECT id FROM (
          SELECT id, ROW_NUMBER() OVER (
            PARTITION BY sql_object_id ORDER BY file_path COLLATE "C", length(line_number), line_number, id) AS position
          FROM sql_objects) AS ranked
        WHERE position = 1
        """;

    /// <summary>
    /// Only the string is kept, never an open connection, so each method pays for its own open and
    /// close.
    /// </summary>
    readonly string connectionString;

    public PostgresSqlObjectRepository(string connectionString)
    {
        this.connectionString = connectionString;
        // IF NOT EXISTS lets the repository be constructed again over an existing table without
        // losing its rows.
        using var connection = Open();
        using var command = connection.CreateCommand();
        command.CommandText = Ddl;
        command.ExecuteNonQuery();
        Execute("CREATE INDEX IF NOT EXISTS idx_sql_objects_object_id ON sql_objects(sql_object_id)");
    }

    public void Add(SqlObjectItem item)
    {
        using var connection = Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
            INSERT INTO sql_objects (sql_object_id, sql_object_type, file_path, full_path, presence,
              line_number, lines_of_code, deployment_order, source_database, source_schema, source_name,
              contains_commit, kind, file_extension, target_format)
            VALUES (@sql_object_id, @sql_object_type, @file_path, @full_path, @presence,
              @line_number, @lines_of_code, @deployment_order, @source_database, @source_schema, @source_name,
              @contains_commit, @kind, @file_extension, @target_format)
            """;
        // contains_commit is an integer column, and reading treats only the value 1 as true.
        int containsCommit = item.ContainsCommit ? 1 : 0;
        // The enums are stored as their integer values. A missing value becomes DBNull so the
        // column stays NULL and reads back as null rather than zero.
        object fileExtension = item.FileExtension.HasValue ? (int)item.FileExtension.Value : System.DBNull.Value;
        object targetFormat = item.TargetFormat.HasValue ? (int)item.TargetFormat.Value : System.DBNull.Value;
        // The @-prefixed names match the placeholders in the INSERT text above.
        command.Parameters.AddWithValue("@sql_object_id", item.SQLObjectId ?? string.Empty);
        command.Parameters.AddWithValue("@sql_object_type", item.SQLObjectType ?? string.Empty);
        command.Parameters.AddWithValue("@file_path", item.FilePath ?? string.Empty);
        command.Parameters.AddWithValue("@full_path", item.FullPath ?? string.Empty);
        command.Parameters.AddWithValue("@presence", item.Presence ?? string.Empty);
        command.Parameters.AddWithValue("@line_number", item.LineNumber ?? string.Empty);
        command.Parameters.AddWithValue("@lines_of_code", item.LinesOfCode ?? string.Empty);
        command.Parameters.AddWithValue("@deployment_order", item.DeploymentOrder ?? string.Empty);
        command.Parameters.AddWithValue("@source_database", item.SourceDatabase ?? string.Empty);
        command.Parameters.AddWithValue("@source_schema", item.SourceSchema ?? string.Empty);
        command.Parameters.AddWithValue("@source_name", item.SourceName ?? string.Empty);
        command.Parameters.AddWithValue("@contains_commit", containsCommit);
        command.Parameters.AddWithValue("@kind", (int)item.Kind);
        command.Parameters.AddWithValue("@file_extension", fileExtension);
        command.Parameters.AddWithValue("@target_format", targetFormat);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Returns one row per sql_object_id, chosen by FirstRowIds: the lowest file_path by byte
    /// order, then the lowest line_number, then the earliest id. Because line_number is text, it is
    /// compared by length first. For example, "9" (length 1) ranks before "10" (length 2), where a
    /// plain text comparison would put "10" first.
    /// </summary>
    public IEnumerable<SqlObjectItem> EnumerateDistinct()
    {
        using var connection = Open();
        using var command = connection.CreateCommand();
        command.CommandText = $"""
            SELECT sql_object_id, sql_object_type, file_path, full_path, presence,
                   line_number, lines_of_code, deployment_order,
                   source_database, source_schema, source_name,
                   contains_commit, kind, file_extension, target_format
            FROM sql_objects
            WHERE id IN ({FirstRowIds})
            """;
        // The method is an iterator, so the query runs only when enumeration starts. The
        // connection and reader stay open until the caller finishes or disposes the enumerator.
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            FileExtensions? fileExtension = default;
            // Reader ordinals follow the SELECT list: 11 is contains_commit, 12 is kind, 13 is
            // file_extension and 14 is target_format.
            if (!reader.IsDBNull(13)) fileExtension = (FileExtensions)reader.GetInt32(13);
            TargetFormat? targetFormat = default;
            if (!reader.IsDBNull(14)) targetFormat = (TargetFormat)reader.GetInt32(14);
            bool containsCommit = false;
            if (reader.GetInt32(11) == 1) containsCommit = true;
            yield return new SqlObjectItem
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
                SourceSchema = reader.GetString(9),
                SourceName = reader.GetString(10),
                ContainsCommit = containsCommit,
                Kind = (CodeUnitKind)reader.GetInt32(12),
                FileExtension = fileExtension,
                TargetFormat = targetFormat,
            };
        }
    }

    /// <summary>
    /// Groups by type and id together, so two rows of type TABLE with id a.b are both returned. One
    /// TABLE a.b row and one VIEW a.b row return nothing. Rows come out grouped by type and id, in
    /// insertion order within each group.
    /// </summary>
    public IEnumerable<DuplicateObjectRow> QueryDuplicateSubmissions()
    {
        using var connection = Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT s.sql_object_type, s.sql_object_id, s.file_path, s.source_database
            FROM sql_objects AS s
            INNER JOIN (
              SELECT sql_object_type, sql_object_id
              FROM sql_objects
              GROUP BY sql_object_type, sql_object_id
              HAVING COUNT(*) > 1
            ) AS g
              ON s.sql_object_type = g.sql_object_type
              AND s.sql_object_id = g.sql_object_id
            ORDER BY s.sql_object_type, s.sql_object_id, s.id
            """;
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            yield return new DuplicateObjectRow
            {
                SqlObjectType = reader.GetString(0),
                SqlObjectId = reader.GetString(1),
                FilePath = reader.GetString(2),
                SourceDatabase = reader.GetString(3),
            };
        }
    }

    /// <summary>
    /// Looks only at representative rows, so each id appears once in first_rows and a count above
    /// one means at least two different ids share the path. Empty paths are excluded from the
    /// grouping. This ORDER BY uses the database's default collation, not the explicit "C" used in
    /// FirstRowIds.
    /// </summary>
    public IEnumerable<SharedFilePathRow> QuerySharedFilePaths()
    {
        using var connection = Open();
        using var command = connection.CreateCommand();
        command.CommandText = $"""
            WITH first_rows AS (
              SELECT sql_object_id, file_path
              FROM sql_objects
              WHERE id IN ({FirstRowIds})
            )
            SELECT file_path, sql_object_id
            FROM first_rows
            WHERE file_path IN (
              SELECT file_path
              FROM first_rows
              WHERE file_path != ''
              GROUP BY file_path
              HAVING COUNT(*) > 1
            )
            ORDER BY file_path, sql_object_id
            """;
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            yield return new SharedFilePathRow
            {
                FilePath = reader.GetString(0),
                SqlObjectId = reader.GetString(1),
            };
        }
    }

    /// <summary>
    /// Removes the rows but keeps the table and index, and the identity sequence keeps counting
    /// from where it was.
    /// </summary>
    public void Clear() => Execute("DELETE FROM sql_objects");

    void Execute(string sql)
    {
        using var connection = Open();
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Returns a newly opened connection; the caller disposes it.
    /// </summary>
    NpgsqlConnection Open() => PostgresRunDatabase.Open(connectionString);
}
