using System.Text.Json.Nodes;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.PowerBIRepointing
{

	/// <summary>
	/// Shared mutable state for one repointing run across all pbit files. Properties prefixed with
	/// Current hold the state of the item being converted and are overwritten per step.
	/// </summary>
	public class PbiRepointingContext
	{
		public SourceLanguage SourceLanguage { get; set; }

		public string[]? ProjectPbitFiles { get; set; }

		internal ILogger logger;

		public PbiReportPathConf PbiReportPathConf { get; set; } = new PbiReportPathConf();

		internal string? PowerBiRepointingOutputPath;

		// Snapshot of all pbit DataModelSchema files parsed during ConnectToSnowConsole.
		// DataModelSchema file contents are minified and include all M-Query and DAX Information
		// Used by the hybrid repointing flow to do cross-pbit data source resolution.
		internal List<PbitElementInfo> ParsedDataModelSchemas { get; } = new();

		// Keyed by "{pbitFileName}_{queryName}" — holds dynamic SQL variable bindings so cross-pbit SqlHoister
		// can apply the same N1QL block replacement without re-parsing the pbit file.
		public Dictionary<string, Dictionary<string, string>> DynamicSqlBindings { get; set; } = new();

		// Keyed by "{pbitFileName}_{queryName}" — maps variable name to RHS for string concatenation bindings
		// e.g. { "otherTable": "\".grade\" & char(10) & \"info\"" }
		public Dictionary<string, Dictionary<string, string>> ConcatenationBindings { get; set; } = new();

		/// <summary>Current migrated SQL query string for include/exclude detection.</summary>
		public string CurrentMigratedSqlQuery { get; set; } = string.Empty;

		/// <summary>
		/// The Current* members are rewritten as each table or query is processed, so they should
		/// not be read after moving to another item.
		/// </summary>
		public JsonArray? CurrentTables { get; set; }

		public JsonArray? CurrentTablesInExpressions { get; set; }

		public ISqlSymbolTable? CurrentSymbolTable { get; set; }

		public ILogger? ConversionLogger { get; set; }

		public List<(string, string)>? CurrentColumnRenamingMappingList { get; set; }

		/// <summary>
		/// When true, the current DAX table contains wildcard column references (e.g., SUM('Table'[*]))
		/// and column renaming must be case-insensitive to match the all-uppercase Snowflake column names.
		/// The <see cref="CurrentColumnRenamingMappingList"/> is populated with uppercase-keyed entries
		/// by <c>DaxIdentifierUpdater.FindClosestMatch</c>, but the DAX hoister's main rename pass
		/// (<c>ReplaceColumnNames</c>) must use <see cref="StringComparer.OrdinalIgnoreCase"/> so the
		/// mixed-case renamed fragments (produced by rename phase 1) are matched case-insensitively.
		/// </summary>
		public bool RequiresCaseInsensitiveRenameForWildcard { get; set; }

		public RenamingDataObject? CurrentRenamingData { get; set; }

		public bool IsCurrentEntityAView { get; set; }

		public IAnsiSymbolResolver? CurrentSymbolTableResolver { get; set; }

		public JsonNode? CurrentTableJsonNode { get; set; }

		public ISqlQueryParser? SqlQueryParser { get; set; }

		public PbiDatabaseParameterResolver? DatabaseParameterResolver { get; set; }

		public bool PbiMultiDbEnabled { get; set; }

		// Per-file runtime state populated by DetectForeignDatabaseReferences and consumed by
		// GenerateBaseConnectionJsons / migration-context construction. Outer key is PBIT file name.
		public Dictionary<string, IReadOnlyList<ForeignDatabaseReference>> ForeignDatabaseReferencesByFile { get; } =
			new(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Lookups are case-insensitive, so expression names that differ only in case share one
		/// entry and the last one written wins.
		/// </summary>
		public Dictionary<string, PbiBaseConnectionRepointingModel> BaseConnectionsByExpressionName { get; } =
			new(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Keys are pbit file names, matched case-insensitively like the foreign-reference map
		/// above.
		/// </summary>
		public Dictionary<string, string> PrimaryDatabaseOverrideByFile { get; } =
			new(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Current primary database override for the PBIT file being migrated.
		/// Propagated to CodeConverterOptions.PrimaryDatabaseOverride per step.
		/// Resets to null when switching to a different pbit file.
		/// </summary>
		public string? CurrentPrimaryDatabaseOverride { get; set; }

		/// <summary>
		/// Both key maps above use this key. Because the joining underscore can also occur inside
		/// either name, different name pairs can produce the same key. Example: ("a_b","c") and
		/// ("a","b_c") both give "a_b_c".
		/// </summary>
		public static string BuildBindingsKey(string pbitFileName, string queryName) =>
			$"{pbitFileName}_{queryName}";
	}
}
