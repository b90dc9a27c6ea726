using Snowflake.SnowConvert.Testing.Seed.Abstractions;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Configuration options for the test seed process.
/// </summary>
public class SeedOptions
{
    /// <summary>
    /// The source language (Teradata, Transact, Oracle).
    /// </summary>
    public required string Language { get; set; } = string.Empty;

    /// <summary>
    /// Path to the SQL Server Conversion Execution Log CSV file.
    /// </summary>
    public string? ExecutionLogFilePath { get; set; }

    /// <summary>
    /// The project root (the directory holding the source's <c>.scai</c>). Required: it
    /// is the single settings anchor (ADR-0008). The test root (<c>{lang}-testing</c>)
    /// and the defaults path are derived from it; the CUR stays a Preflight input.
    /// </summary>
    public required string ProjectRoot { get; set; } = string.Empty;

    /// <summary>
    /// Source-project settings directory the CUR's relative paths resolve against:
    /// <c>.scai/settings</c> under <see cref="ProjectRoot"/> (ADR-0008).
    /// </summary>
    public string? SettingsDirectory => System.IO.Path.Combine(ProjectRoot, ".scai", "settings");

    /// <summary>
    /// Name of the CSV column containing SQL queries.
    /// </summary>
    public string? CsvQueryColumnName { get; set; }

    /// <summary>
    /// Alternative: Zero-based index of the column containing SQL queries.
    /// </summary>
    public int? CsvQueryColumnIndex { get; set; }

    /// <summary>
    /// Whether to append results to existing test files.
    /// </summary>
    public bool Append { get; set; } = false;

    /// <summary>
    /// Format string for log names. Use <c>{scriptName}</c> to substitute the script name.
    /// </summary>
    public string? LogFormat { get; set; }

    /// <summary>
    /// Optional SQL WHERE clause to filter execution log rows.
    /// </summary>
    public string? Where { get; set; }

    /// <summary>
    /// Maximum number of synthetic cases to place per code unit
    /// (<c>--max cases</c>, ADR-0007). <see cref="SeedEngineBase"/> fills a
    /// budget short of the gate floor using the exemplar's own category mix
    /// and never trims above the floor, so distinct per-family newtests
    /// survive regeneration (UPS-8111008).
    /// </summary>
    public int MaxCases { get; set; } = 10;

    /// <summary>
    /// Optional defaults database name. Overridden by scai.settings.json value.
    /// </summary>
    public string? TargetDatabase { get; set; }

    /// <summary>
    /// Paths to bindings JSON files or directories to include alongside auto-discovered bindings.
    /// Multiple entries supported; directories are scanned for .json files.
    /// Bindings matching paths in the source exclude patterns are filtered out.
    /// </summary>
    public IReadOnlyList<string> BindingsSources { get; set; } = [];

    /// <summary>
    /// Paths to binding args JSON files or directories.
    /// </summary>
    public IReadOnlyList<string> BindingsArgs { get; set; } = [];

    /// <summary>
    /// Names of custom wrapper functions in the source language that execute SQL
    /// (e.g., "scai_execute", "ExecuteOracleSqlNonQuery"). Used by BindingDetector
    /// and BindingArgMatcher for execution detection and binding/arg matching.
    /// Populated by the CLI from scai.settings.json's
    /// <c>snowconvert.sqlExecutors.objects</c>.
    /// </summary>
    public IReadOnlyList<string> SourceBindingWrappers { get; set; } = [];

    /// <summary>
    /// Source query runner for resolving -1 execution counts during merge.
    /// When provided, consolidated CSV entries with -1 counts are resolved by
    /// executing the query against the actual source database.
    /// </summary>
    public ISourceQueryRunner? SourceQueryRunner { get; set; }

    /// <summary>
    /// ETL target platform for generating ETL testing projects after conversion.
    /// Defaults to <c>dbt_cloud</c>.
    /// </summary>
    public string EtlTarget { get; set; } = "dbt_cloud";
}
