/*
 * Keeps type-mapping report rows in a Postgres table and opens a short-lived connection for each
 * operation, obtained through PostgresRunDatabase.Open with the stored connection string. The
 * constructor creates the table if it is absent, so an instance can be used as soon as it is
 * built. Add inserts one row, Enumerate streams the rows back lazily, and Clear removes them all.
 */
using Npgsql;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Postgres-backed <see cref="TypeMappingReportItem"/> store for the type
/// mappings analyzer output (the reference report's Type Mapping inventory).
/// </summary>
public sealed class PostgresTypeMappingRepository : ITypeMappingRepository
{
    /// <summary>
    /// Every data column is NOT NULL with a default, and id is an identity column, so inserts leave
    /// it out. IF NOT EXISTS lets repeated construction succeed, but it leaves an existing table's
    /// columns unchanged.
    /// </summary>
    private const string Ddl = "CREATE TABLE IF NOT EXISTS type_mappings (\n  id bigint GENERATED ALWAYS AS IDENTITY PRIMARY KEY,\n  object_type text NOT NULL DEFAULT '',\n  object_id text NOT NULL DEFAULT '',\n  file_name text NOT NULL DEFAULT '',\n  line_number integer NOT NULL DEFAULT 0,\n  original_type text NOT NULL DEFAULT '',\n  target_type text NOT NULL DEFAULT ''\n)";

    private readonly string connectionString;

#pragma warning disable CA2000
    public PostgresTypeMappingRepository(string connectionString)
    {
        this.connectionString = connectionString;
        // The table is created eagerly, so a bad connection string or DDL failure surfaces as an
        // exception from the constructor.
        using (NpgsqlConnection connection = this.Open())
        using (NpgsqlCommand command = connection.CreateCommand())
        {
            command.CommandText = Ddl;
            command.ExecuteNonQuery();
        }
    }
#pragma warning restore CA2000

    /// <inheritdoc/>
#pragma warning disable CA2000
    public void Add(TypeMappingReportItem item)
    {
        using NpgsqlConnection connection = this.Open();
        using NpgsqlCommand command = connection.CreateCommand();
        command.CommandText = "INSERT INTO type_mappings (object_type, object_id, file_name, line_number, original_type, target_type)\nVALUES (@object_type, @object_id, @file_name, @line_number, @original_type, @target_type)";
        // The columns reject NULL, so null strings are stored as empty strings and come back from
        // Enumerate as "", not null.
        command.Parameters.AddWithValue("@object_type", item.ObjectType ?? string.Empty);
        command.Parameters.AddWithValue("@object_id", item.ObjectId ?? string.Empty);
        command.Parameters.AddWithValue("@file_name", item.FileName ?? string.Empty);
        command.Parameters.AddWithValue("@line_number", item.LineNumber);
        command.Parameters.AddWithValue("@original_type", item.OriginalType ?? string.Empty);
        command.Parameters.AddWithValue("@target_type", item.TargetType ?? string.Empty);
        command.ExecuteNonQuery();
    }
#pragma warning restore CA2000

    /// <inheritdoc/>
#pragma warning disable CA2000
    public IEnumerable<TypeMappingReportItem> Enumerate()
    {
        using NpgsqlConnection connection = this.Open();
        using NpgsqlCommand command = connection.CreateCommand();
        // There is no ORDER BY, so callers get rows in no guaranteed order.
        command.CommandText = "SELECT object_type, object_id, file_name, line_number, original_type, target_type FROM type_mappings";
        using NpgsqlDataReader reader = command.ExecuteReader();
        // Because Enumerate is an iterator, the connection opens only when enumeration starts and
        // closes when it finishes or the enumerator is disposed.
        while (reader.Read())
        {
            yield return new TypeMappingReportItem
            {
                ObjectType = reader.GetString(0),
                ObjectId = reader.GetString(1),
                FileName = reader.GetString(2),
                LineNumber = reader.GetInt32(3),
                OriginalType = reader.GetString(4),
                TargetType = reader.GetString(5)
            };
        }
    }
#pragma warning restore CA2000

    /// <inheritdoc/>
#pragma warning disable CA2000
    public void Clear()
    {
        using NpgsqlConnection connection = this.Open();
        using NpgsqlCommand command = connection.CreateCommand();
        // Removes every row but does not reset the identity sequence for id.
        command.CommandText = "DELETE FROM type_mappings";
        command.ExecuteNonQuery();
    }
#pragma warning restore CA2000

    private NpgsqlConnection Open() => PostgresRunDatabase.Open(this.connectionString);
}
