/*
 * Records package member items in a PostgreSQL table and returns one representative row per SQL
 * object id. The constructor runs EnsureSchema, which creates the table and an index on
 * sql_object_id, so inserts and reads work from the first call. Add binds every field with an
 * explicit database type, writing missing text as empty strings and a missing file extension or
 * target format as SQL NULL. EnumerateDistinct keeps, for each object id, the row that sorts first
 * by file, then line, then insertion order, and ReadItem maps its columns back by position.
 */
using Npgsql;
using NpgsqlTypes;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment.Db;

public sealed class PostgresPackageMemberRepository : IPackageMemberRepository
{
	/// <summary>
	/// file_extension and target_format are the only nullable columns, which lets an absent enum
	/// value round-trip as null instead of 0.
	/// </summary>
	const string Ddl =
@"CREATE TABLE IF NOT EXISTS package_members (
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
  target_format integer,
  package_name text NOT NULL DEFAULT ''
)";

	readonly string connectionString;

	public PostgresPackageMemberRepository(string connectionString)
	{
		this.connectionString = connectionString;
		EnsureSchema();
	}

	public void Add(PackageMemberItem item)
	{
		using var connection = Open();
		using var command = connection.CreateCommand();
		command.CommandText =
@"INSERT INTO package_members (sql_object_id, sql_object_type, file_path, full_path, presence,
  line_number, lines_of_code, deployment_order, source_database, source_schema, source_name,
  contains_commit, kind, file_extension, target_format, package_name)
VALUES (@sql_object_id, @sql_object_type, @file_path, @full_path, @presence,
  @line_number, @lines_of_code, @deployment_order, @source_database, @source_schema, @source_name,
  @contains_commit, @kind, @file_extension, @target_format, @package_name)";
		BindParameters(command, item);
		command.ExecuteNonQuery();
	}

	public IEnumerable<PackageMemberItem> EnumerateDistinct()
	{
		using var connection = Open();
		using var command = connection.CreateCommand();
		// For each sql_object_id, ROW_NUMBER ranks rows by file_path in byte order (COLLATE "C",
		// not the database locale), then by the length of line_number before its text so that
		// numeric strings sort by value, then by id so the earliest insert breaks ties. For
		// example, rows at line "10" and line "9" in the same file rank "9" first because its
		// length is 1. The outer query has no ORDER BY, so the order of the returned objects is
		// not fixed.
		command.CommandText =
@"SELECT sql_object_id, sql_object_type, file_path, full_path, presence,
       line_number, lines_of_code, deployment_order,
       source_database, source_schema, source_name,
       contains_commit, kind, file_extension, target_format, package_name
FROM package_members
WHERE id IN (
  SELECT id FROM (
    SELECT id, ROW_NUMBER() OVER (
      PARTITION BY sql_object_id ORDER BY file_path COLLATE ""C"", length(line_number), line_number, id) AS position
    FROM package_members) AS ranked
  WHERE position = 1)";
		using var reader = command.ExecuteReader();
		while (reader.Read())
		{
			yield return ReadItem(reader);
		}
	}

	public void Clear()
	{
		using var connection = Open();
		using var command = connection.CreateCommand();
		command.CommandText = "DELETE FROM package_members";
		command.ExecuteNonQuery();
	}

	void EnsureSchema()
	{
		using var connection = Open();
		using (var command = connection.CreateCommand())
		{
			command.CommandText = Ddl;
			command.ExecuteNonQuery();
		}
		using (var command = connection.CreateCommand())
		{
			// Indexes the column that EnumerateDistinct partitions by.
			command.CommandText = "CREATE INDEX IF NOT EXISTS idx_package_members_object_id ON package_members (sql_object_id)";
			command.ExecuteNonQuery();
		}
	}

	NpgsqlConnection Open()
	{
		return PostgresRunDatabase.Open(connectionString);
	}

	static void BindParameters(NpgsqlCommand cmd, PackageMemberItem item)
	{
		cmd.Parameters.Add(Text("@sql_object_id", item.SQLObjectId));
		cmd.Parameters.Add(Text("@sql_object_type", item.SQLObjectType));
		cmd.Parameters.Add(Text("@file_path", item.FilePath));
		cmd.Parameters.Add(Text("@full_path", item.FullPath));
		cmd.Parameters.Add(Text("@presence", item.Presence));
		cmd.Parameters.Add(Text("@line_number", item.LineNumber));
		cmd.Parameters.Add(Text("@lines_of_code", item.LinesOfCode));
		cmd.Parameters.Add(Text("@deployment_order", item.DeploymentOrder));
		cmd.Parameters.Add(Text("@source_database", item.SourceDatabase));
		cmd.Parameters.Add(Text("@source_schema", item.SourceSchema));
		cmd.Parameters.Add(Text("@source_name", item.SourceName));
		var containsCommit = 0;
		if (item.ContainsCommit)
		{
			containsCommit = 1;
		}
		// Explicit Integer types match the integer columns. ContainsCommit is stored as 0 or 1,
		// and ReadItem reads it back as true only for 1.
		cmd.Parameters.Add(new NpgsqlParameter("@contains_commit", NpgsqlDbType.Integer) { Value = containsCommit });
		cmd.Parameters.Add(new NpgsqlParameter("@kind", NpgsqlDbType.Integer) { Value = (int)item.Kind });
		// Enum values are cast to int only when present; absent ones reach the database as NULL
		// through IntOrNull.
		int? fileExtension = null;
		if (item.FileExtension != null)
		{
			fileExtension = (int)item.FileExtension.Value;
		}
		cmd.Parameters.Add(IntOrNull("@file_extension", fileExtension));
		int? targetFormat = null;
		if (item.TargetFormat != null)
		{
			targetFormat = (int)item.TargetFormat.Value;
		}
		cmd.Parameters.Add(IntOrNull("@target_format", targetFormat));
		cmd.Parameters.Add(Text("@package_name", item.PackageName));
	}

	static NpgsqlParameter Text(string name, string? value)
	{
		return new NpgsqlParameter(name, NpgsqlDbType.Text) { Value = value ?? string.Empty };
	}

	static NpgsqlParameter IntOrNull(string name, int? value)
	{
		// The cast to object? lets ?? fall back to DBNull.Value, so a null int is sent as a
		// database NULL.
		return new NpgsqlParameter(name, NpgsqlDbType.Integer) { Value = (object?)value ?? DBNull.Value };
	}

	/// <summary>
	/// Ordinals 0 to 15 follow the column list in EnumerateDistinct's SELECT, so reordering or
	/// inserting columns there shifts every field read here. Integers are cast straight back to the
	/// enums, so a stored value with no matching member still yields an enum value instead of an
	/// error.
	/// </summary>
	static PackageMemberItem ReadItem(NpgsqlDataReader reader)
	{
		FileExtensions? fileExtension = null;
		if (!reader.IsDBNull(13))
		{
			fileExtension = (FileExtensions)reader.GetInt32(13);
		}
		TargetFormat? targetFormat = null;
		if (!reader.IsDBNull(14))
		{
			targetFormat = (TargetFormat)reader.GetInt32(14);
		}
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
			SourceSchema = reader.GetString(9),
			SourceName = reader.GetString(10),
			ContainsCommit = reader.GetInt32(11) == 1,
			Kind = (CodeUnitKind)reader.GetInt32(12),
			FileExtension = fileExtension,
			TargetFormat = targetFormat,
			PackageName = reader.GetString(15),
		};
	}
}
