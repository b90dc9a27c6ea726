/*
 * Stores migration issue records in a PostgreSQL table and reads them back. The constructor
 * creates the ewi_issues table and its indexes if they are absent, so an instance is ready for use
 * as soon as it exists. Writes turn each EwiInfo into one row, replacing null strings with empty
 * text and storing the ephemeral flag, kind and a derived category as integers. The category comes
 * from the injected information service at insert time, and CountByCategory filters on it. Each
 * public operation gets its own connection from PostgresRunDatabase and disposes it when done.
 */
using Miberia.Snow.Issues;
using Npgsql;
using System.Data;

namespace Miberia.Snow.Assessment.Db;

public sealed class PostgresEwiRepository : IEwiRepository
{
	/// <summary>
	/// Every text column is NOT NULL with an empty default and the flags are integers, so
	/// BindParameters must never send a null. The category column is filled only on insert and is
	/// never read back by Enumerate.
	/// </summary>
	const string Ddl =
@"CREATE TABLE IF NOT EXISTS ewi_issues (
  id bigint GENERATED ALWAYS AS IDENTITY PRIMARY KEY,
  session_id text NOT NULL DEFAULT '',
  migration_id text NOT NULL DEFAULT '',
  code text NOT NULL DEFAULT '',
  name text NOT NULL DEFAULT '',
  description text NOT NULL DEFAULT '',
  severity text NOT NULL DEFAULT '',
  line text NOT NULL DEFAULT '',
  col text NOT NULL DEFAULT '',
  parent_file text NOT NULL DEFAULT '',
  code_unit_db text NOT NULL DEFAULT '',
  code_unit_sch text NOT NULL DEFAULT '',
  code_unit_pkg text NOT NULL DEFAULT '',
  code_unit_nm text NOT NULL DEFAULT '',
  code_unit_type text NOT NULL DEFAULT '',
  code_unit_id text NOT NULL DEFAULT '',
  code_unit_sz text NOT NULL DEFAULT '',
  source_lang text NOT NULL DEFAULT '',
  manual_effort text NOT NULL DEFAULT '',
  mass_manual_fix text NOT NULL DEFAULT '',
  doc_url text NOT NULL DEFAULT '',
  ephemeral integer NOT NULL DEFAULT 0,
  kind integer NOT NULL DEFAULT 0,
  category integer NOT NULL DEFAULT 0
)";

	readonly string connectionString;
	/// <summary>
	/// Used only by ClassifyCategory, so it matters only when rows are written.
	/// </summary>
	readonly IEwiInformationService ewiInformation;

	public PostgresEwiRepository(string connectionString, IEwiInformationService ewiInformation)
	{
		this.connectionString = connectionString;
		this.ewiInformation = ewiInformation;
		// Every statement uses IF NOT EXISTS, so building the repository again against an existing
		// database keeps its table and rows. The table has to exist before the index statements
		// run, and each index statement opens a separate connection through Execute.
		using var connection = Open();
		using var command = connection.CreateCommand();
		command.CommandText = Ddl;
		command.ExecuteNonQuery();
		// This index serves CountByCode, and idx_ewi_category below serves CountByCategory.
		Execute("CREATE INDEX IF NOT EXISTS idx_ewi_code ON ewi_issues(code)");
		Execute("CREATE INDEX IF NOT EXISTS idx_ewi_cu_sev ON ewi_issues(code_unit_type, severity)");
		Execute("CREATE INDEX IF NOT EXISTS idx_ewi_category ON ewi_issues(category)");
	}

	public void Add(EwiInfo ewi)
	{
		AddRange(new[] { ewi });
	}

	public void AddRange(IEnumerable<EwiInfo> ewis)
	{
		using var connection = Open();
		using var command = connection.CreateCommand();
		// The command text is set once and the parameters are re-bound for each issue. Rows are
		// inserted one at a time with no transaction, so if an insert throws, the issues already
		// written stay in the table.
		command.CommandText =
@"INSERT INTO ewi_issues (session_id, migration_id, code, name, description, severity, line, col,
  parent_file, code_unit_db, code_unit_sch, code_unit_pkg, code_unit_nm, code_unit_type,
  code_unit_id, code_unit_sz, source_lang, manual_effort, mass_manual_fix, doc_url, ephemeral, kind, category)
VALUES (@session_id, @migration_id, @code, @name, @description, @severity, @line, @col,
  @parent_file, @code_unit_db, @code_unit_sch, @code_unit_pkg, @code_unit_nm, @code_unit_type,
  @code_unit_id, @code_unit_sz, @source_lang, @manual_effort, @mass_manual_fix, @doc_url, @ephemeral, @kind, @category)";
		foreach (var ewi in ewis)
		{
			// BindParameters adds a fresh set of parameters each time, so without this clear the
			// second issue would add duplicate parameter names.
			command.Parameters.Clear();
			BindParameters(command, ewi);
			command.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// As an iterator, this runs no query until enumeration starts, and the connection and reader
	/// stay open until the caller finishes or disposes the enumerator.
	/// </summary>
	public IEnumerable<EwiInfo> Enumerate()
	{
		using var connection = Open();
		using var command = connection.CreateCommand();
		command.CommandText = "SELECT * FROM ewi_issues";
		using var reader = command.ExecuteReader();
		while (reader.Read())
		{
			var isEphemeral = false;
			// Only a stored 1 reads as ephemeral, which mirrors the 0 or 1 written by
			// BindParameters; any other integer gives false.
			var ephemeralOrdinal = reader.GetOrdinal("ephemeral");
			if (reader.GetInt32(ephemeralOrdinal) == 1)
			{
				isEphemeral = true;
			}
			yield return new EwiInfo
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
				SourceElementIsEphemeral = isEphemeral,
				Kind = (IssueName)reader.GetInt32(reader.GetOrdinal("kind")),
			};
		}
	}

	public int CountByCategory(EwiCategory category)
	{
		// Compares the integer stored at insert time, so changing ClassifyCategory does not
		// reclassify rows that are already written.
		return Count("SELECT COUNT(*) FROM ewi_issues WHERE category = @category", "@category", (int)category);
	}

	public int CountByCode(string code)
	{
		return Count("SELECT COUNT(*) FROM ewi_issues WHERE code = @code", "@code", code);
	}

	public void Clear()
	{
		Execute("DELETE FROM ewi_issues");
	}

	/// <summary>
	/// PostgreSQL returns COUNT(*) as bigint, and Convert.ToInt32 narrows it, throwing
	/// OverflowException above int.MaxValue.
	/// </summary>
	private int Count(string sql, string name, object value)
	{
		using var connection = Open();
		using var command = connection.CreateCommand();
		command.CommandText = sql;
		command.Parameters.AddWithValue(name, value);
		return Convert.ToInt32(command.ExecuteScalar());
	}

	private void Execute(string sql)
	{
		using var connection = Open();
		using var command = connection.CreateCommand();
		command.CommandText = sql;
		command.ExecuteNonQuery();
	}

	private NpgsqlConnection Open()
	{
		return PostgresRunDatabase.Open(connectionString);
	}

	/// <summary>
	/// Null strings become empty text to satisfy the NOT NULL columns, so a null property and an
	/// empty one look the same after a round trip through Enumerate. AddWithValue infers each
	/// parameter type from the .NET value.
	/// </summary>
	private void BindParameters(NpgsqlCommand cmd, EwiInfo ewi)
	{
		cmd.Parameters.AddWithValue("@session_id", ewi.SessionId ?? string.Empty);
		cmd.Parameters.AddWithValue("@migration_id", ewi.MigrationId ?? string.Empty);
		cmd.Parameters.AddWithValue("@code", ewi.Code ?? string.Empty);
		cmd.Parameters.AddWithValue("@name", ewi.Name ?? string.Empty);
		cmd.Parameters.AddWithValue("@description", ewi.Description ?? string.Empty);
		cmd.Parameters.AddWithValue("@severity", ewi.Severity ?? string.Empty);
		cmd.Parameters.AddWithValue("@line", ewi.Line ?? string.Empty);
		cmd.Parameters.AddWithValue("@col", ewi.Column ?? string.Empty);
		cmd.Parameters.AddWithValue("@parent_file", ewi.ParentFile ?? string.Empty);
		cmd.Parameters.AddWithValue("@code_unit_db", ewi.CodeUnitDatabase ?? string.Empty);
		cmd.Parameters.AddWithValue("@code_unit_sch", ewi.CodeUnitSchema ?? string.Empty);
		cmd.Parameters.AddWithValue("@code_unit_pkg", ewi.CodeUnitPackage ?? string.Empty);
		cmd.Parameters.AddWithValue("@code_unit_nm", ewi.CodeUnitName ?? string.Empty);
		cmd.Parameters.AddWithValue("@code_unit_type", ewi.CodeUnitType ?? string.Empty);
		cmd.Parameters.AddWithValue("@code_unit_id", ewi.CodeUnitId ?? string.Empty);
		cmd.Parameters.AddWithValue("@code_unit_sz", ewi.CodeUnitSize ?? string.Empty);
		cmd.Parameters.AddWithValue("@source_lang", ewi.SourceLanguage ?? string.Empty);
		cmd.Parameters.AddWithValue("@manual_effort", ewi.ManualEffort ?? string.Empty);
		cmd.Parameters.AddWithValue("@mass_manual_fix", ewi.MassManualFix ?? string.Empty);
		cmd.Parameters.AddWithValue("@doc_url", ewi.DocumentationUrl ?? string.Empty);
		var eph = 0;
		if (ewi.SourceElementIsEphemeral)
		{
			eph = 1;
		}
		cmd.Parameters.AddWithValue("@ephemeral", eph);
		cmd.Parameters.AddWithValue("@kind", (int)ewi.Kind);
		// The category is derived from Kind, not taken from the issue, so it follows whatever
		// ClassifyCategory answers at the moment of insert.
		cmd.Parameters.AddWithValue("@category", (int)ClassifyCategory(ewi.Kind));
	}

	private EwiCategory ClassifyCategory(IssueName kind)
	{
		// Warnings and information both map to the same category, so only kinds that are neither
		// count as EwiCategory.Error in CountByCategory.
		if (ewiInformation.IsWarning(kind))
		{
			return EwiCategory.Warning;
		}
		if (ewiInformation.IsInformation(kind))
		{
			return EwiCategory.Warning;
		}
		return EwiCategory.Error;
	}
}
