/*
 * Stores object references in a PostgreSQL table, object_references, and reads them back. The
 * constructor creates the table and three indexes when they are absent, so a new instance is ready
 * for Add, TryAddIfAbsent, Query and Clear. Each public call opens its own connection through Open
 * and disposes of it. For Query, that happens only when enumeration ends or the enumerator is
 * disposed. Both insert paths share the SQL text from InsertCommand and the parameter binding from
 * BindParameters, which stores null strings as empty text and the missing flag as 0 or 1.
 */
using System;
using System.Collections.Generic;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Db;
using Npgsql;

namespace Miberia.Snow.Common
{
    public sealed class PostgresObjectReferenceRepository
        : IObjectReferenceRepository
    {
        /// <summary>
        /// Every text column except cell_id is NOT NULL with an empty default, which lets Query
        /// read columns 0 to 13 with GetString. The identity id grows with each insert and is the
        /// tiebreak for both Query orderings.
        /// </summary>
        private const string Ddl = @"CREATE TABLE IF NOT EXISTS object_references (
  id bigint GENERATED ALWAYS AS IDENTITY PRIMARY KEY,
  is_missing integer NOT NULL DEFAULT 0,
  partition_key text NOT NULL DEFAULT '',
  file_name text NOT NULL DEFAULT '',
  caller_code_unit text NOT NULL DEFAULT '',
  caller_code_unit_db text NOT NULL DEFAULT '',
  caller_code_unit_sch text NOT NULL DEFAULT '',
  caller_code_unit_nm text NOT NULL DEFAULT '',
  caller_code_unit_full_name text NOT NULL DEFAULT '',
  referenced_element_type text NOT NULL DEFAULT '',
  referenced_element_db text NOT NULL DEFAULT '',
  referenced_element_sch text NOT NULL DEFAULT '',
  referenced_element_nm text NOT NULL DEFAULT '',
  referenced_element_full_name text NOT NULL DEFAULT '',
  line text NOT NULL DEFAULT '',
  relation_type text NOT NULL DEFAULT '',
  cell_id text
)";

        private readonly string connectionString;

        public PostgresObjectReferenceRepository(string connectionString)
        {
            this.connectionString = connectionString;
            // The table must exist before the CREATE INDEX statements run, or they would fail. IF
            // NOT EXISTS lets several instances be built against the same database without error.
            using var conn = Open();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = Ddl;
            _ = cmd.ExecuteNonQuery();
            Execute("CREATE INDEX IF NOT EXISTS idx_ref_missing ON object_references(is_missing)");
            Execute("CREATE INDEX IF NOT EXISTS idx_ref_caller ON object_references(caller_code_unit_full_name)");
            Execute("CREATE INDEX IF NOT EXISTS idx_ref_referenced ON object_references(referenced_element_full_name)");
        }

        /// <summary>
        /// Inserts unconditionally, so the same reference can be stored any number of times; use
        /// TryAddIfAbsent to skip a duplicate of a non-missing row.
        /// </summary>
        public void Add(Reference reference, bool isMissing)
        {
            using var conn = Open();
            using var cmd = InsertCommand(conn);
            BindParameters(cmd, reference, isMissing);
            _ = cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns false and writes nothing when a non-missing row already has the same caller full
        /// name, referenced full name and relation type. Otherwise it inserts the reference with
        /// is_missing 0 and returns true. The check and the insert run in one transaction on one
        /// connection.
        /// </summary>
        public bool TryAddIfAbsent(Reference reference)
        {
            using var conn = Open();
            using var transaction = conn.BeginTransaction();
            using (var check = conn.CreateCommand())
            {
                check.Transaction = transaction;
                check.CommandText = @"SELECT 1 FROM object_references
WHERE caller_code_unit_full_name = @c
  AND referenced_element_full_name = @r
  AND relation_type = @t
  AND is_missing = 0
LIMIT 1";
                // Null fields are compared as empty strings, the same way BindParameters stores
                // them. A reference with a null caller therefore matches a row stored with an
                // empty caller.
                _ = check.Parameters.AddWithValue("@c", reference.CallerCodeUnitFullName ?? string.Empty);
                _ = check.Parameters.AddWithValue("@r", reference.ReferencedElementFullName ?? string.Empty);
                _ = check.Parameters.AddWithValue("@t", reference.RelationType ?? string.Empty);
                if (check.ExecuteScalar() != null)
                {
                    // The transaction holds only the read, so committing here writes nothing.
                    transaction.Commit();
                    return false;
                }
            }

            using (var cmd = InsertCommand(conn))
            {
                cmd.Transaction = transaction;
                BindParameters(cmd, reference, isMissing: false);
                _ = cmd.ExecuteNonQuery();
            }

            transaction.Commit();
            return true;
        }

        /// <summary>
        /// A null isMissing returns every row, true returns only rows flagged 1 and false only rows
        /// flagged 0. This is an iterator, so the SQL runs on the first MoveNext and not when Query
        /// is called.
        /// </summary>
        public IEnumerable<Reference> Query(bool? isMissing, bool sortedByLine)
        {
            using var conn = Open();
            using var cmd = conn.CreateCommand();
            var where = string.Empty;
            if (isMissing is { } missing)
            {
                // Only 0 or 1 can reach the interpolated WHERE clause, because the value comes
                // from a bool.
                var value = missing ? 1 : 0;
                where = $"WHERE is_missing = {value}";
            }

            var order = "ORDER BY id DESC";
            if (sortedByLine)
            {
                // Casting line to integer orders '9' before '10', where text ordering would put
                // '10' first. Ties within a file and line are broken newest id first.
                order = "ORDER BY file_name, CAST(line AS INTEGER), id DESC";
            }

            // The column order here must match the ordinals read below and the argument order of
            // the Reference constructor.
            cmd.CommandText = $"SELECT partition_key, file_name, caller_code_unit, caller_code_unit_db, caller_code_unit_sch, caller_code_unit_nm, caller_code_unit_full_name, referenced_element_type, referenced_element_db, referenced_element_sch, referenced_element_nm, referenced_element_full_name, line, relation_type, cell_id FROM object_references {where} {order}";
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                // cell_id is the only nullable column, so it is tested with IsDBNull before
                // GetString and comes back as null rather than an empty string.
                string? cellId = null;
                if (!reader.IsDBNull(14))
                {
                    cellId = reader.GetString(14);
                }

                yield return new Reference(
                    reader.GetString(0),
                    reader.GetString(1),
                    reader.GetString(2),
                    reader.GetString(3),
                    reader.GetString(4),
                    reader.GetString(5),
                    reader.GetString(6),
                    reader.GetString(7),
                    reader.GetString(8),
                    reader.GetString(9),
                    reader.GetString(10),
                    reader.GetString(11),
                    reader.GetString(12),
                    reader.GetString(13))
                {
                    CellId = cellId
                };
            }
        }

        /// <summary>
        /// Removes every row but keeps the table and its indexes. The identity counter is not
        /// reset.
        /// </summary>
        public void Clear()
        {
            Execute("DELETE FROM object_references");
        }

        private void Execute(string sql)
        {
            using var conn = Open();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            _ = cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Every connection comes from PostgresRunDatabase.Open with the stored connection string.
        /// </summary>
        private NpgsqlConnection Open()
        {
            return PostgresRunDatabase.Open(connectionString);
        }

        /// <summary>
        /// The returned command has no parameters yet, and BindParameters must run before it
        /// executes. The caller owns the command and disposes of it.
        /// </summary>
        private static NpgsqlCommand InsertCommand(NpgsqlConnection conn)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = @"INSERT INTO object_references (is_missing, partition_key, file_name, caller_code_unit,
  caller_code_unit_db, caller_code_unit_sch, caller_code_unit_nm, caller_code_unit_full_name,
  referenced_element_type, referenced_element_db, referenced_element_sch, referenced_element_nm,
  referenced_element_full_name, line, relation_type, cell_id)
VALUES (@is_missing, @partition_key, @file_name, @caller_code_unit,
  @caller_code_unit_db, @caller_code_unit_sch, @caller_code_unit_nm, @caller_code_unit_full_name,
  @referenced_element_type, @referenced_element_db, @referenced_element_sch, @referenced_element_nm,
  @referenced_element_full_name, @line, @relation_type, @cell_id)";
            return cmd;
        }

        private static void BindParameters(NpgsqlCommand cmd, Reference reference, bool isMissing)
        {
            // The flag is stored as integer 0 or 1, the same encoding the is_missing column and
            // the filters in Query and TryAddIfAbsent use.
            var isMissingValue = 0;
            if (isMissing)
            {
                isMissingValue = 1;
            }

            _ = cmd.Parameters.AddWithValue("@is_missing", isMissingValue);
            _ = cmd.Parameters.AddWithValue("@partition_key", reference.PartitionKey ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@file_name", reference.FileName ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@caller_code_unit", reference.CallerCodeUnit ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@caller_code_unit_db", reference.CallerCodeUnitDatabase ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@caller_code_unit_sch", reference.CallerCodeUnitSchema ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@caller_code_unit_nm", reference.CallerCodeUnitName ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@caller_code_unit_full_name", reference.CallerCodeUnitFullName ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@referenced_element_type", reference.ReferencedElementType ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@referenced_element_db", reference.ReferencedElementDatabase ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@referenced_element_sch", reference.ReferencedElementSchema ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@referenced_element_nm", reference.ReferencedElementName ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@referenced_element_full_name", reference.ReferencedElementFullName ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@line", reference.Line ?? string.Empty);
            _ = cmd.Parameters.AddWithValue("@relation_type", reference.RelationType ?? string.Empty);
            // A null CellId is written as DBNull rather than an empty string, so Query returns
            // null for it.
            _ = cmd.Parameters.AddWithValue(
                "@cell_id",
                (object?)reference.CellId ?? DBNull.Value);
        }
    }
}
