using System;
using System.Collections.Frozen;

namespace Snowflake.SnowConvert.Databases.Abstractions;

/// <summary>
/// Provides extension methods for <see cref="SourceDialect"/> to check supported features.
/// </summary>
public static class SourceDialectExtensions
{
    /// <summary>
    /// Lazy so the enum reflection runs once, on first access. The list is shared and mutable, so
    /// every caller sees the same instance and any change one caller makes is visible to all
    /// others.
    /// </summary>
    private static readonly Lazy<System.Collections.Generic.List<string>> _allDialects =
        new(() => System.Enum.GetValues<SourceDialect>().Select(d => d.ToString()).ToList());

    /// <summary>
    /// Normalizes a raw dialect token and parses it into a <see cref="SourceDialect"/>.
    /// Handles aliases and enum member names case-insensitively, ignoring whitespace.
    /// Returns <c>null</c> when the token does not match any known dialect.
    /// </summary>
    public static SourceDialect? ParseDialect(this string input)
    {
        // Lower-casing and stripping spaces turns input like "Google BigQuery" into
        // "googlebigquery" so it matches an alias below. Only spaces are removed, not tabs or
        // other whitespace, and a null input throws here instead of returning null.
        var normalized = input.ToLower().Replace(" ", "");
        // Enum.TryParse also accepts numeric strings, so the result is kept only when the token is
        // an actual member name; numeric input like "3" falls through to null.
        if (System.Enum.TryParse<SourceDialect>(normalized, ignoreCase: true, out var parsed)
            && System.Enum.GetNames<SourceDialect>().Contains(normalized.Trim(), StringComparer.OrdinalIgnoreCase))
            return parsed;
        // Aliases are checked only after the enum names fail, so an alias can never shadow a real
        // member name.
        return normalized switch
        {
            "synapse" => SourceDialect.AzureSynapse,
            // Aliases for dialects whose enum member name does not match the product name.
            // Operators may use the product name in their input file or on the command line;
            // normalize here so the downstream pipeline sees a canonical dialect.
            "googlebigquery" => SourceDialect.BigQuery,
            "amazonredshift" => SourceDialect.Redshift,
            "databrickssql" => SourceDialect.Databricks,
            "sparksql" => SourceDialect.Spark,
            _ => null
        };
    }

    /// <summary>
    /// Gets a list of all dialect names as strings.
    /// </summary>
    public static System.Collections.Generic.List<string> AllDialects => _allDialects.Value;

    /// <summary>
    /// Determines whether the specified source dialect supports the new project structure (ProjectType=Full).
    /// </summary>
    /// <param name="dialect">The source dialect to check.</param>
    /// <returns>True if the dialect supports the new project structure; otherwise, false.</returns>
    public static bool SupportsNewProjectStructure(this SourceDialect dialect)
        => DatabaseCapabilities.CodeConversionDialects.Contains(dialect) && dialect != SourceDialect.Vertica && dialect != SourceDialect.Sybase;

    /// <summary>
    /// Determines whether the specified source dialect uses the shared arrange path
    /// (SqlBaseArrangeObject) and therefore relies on !!!RESOLVE EWI!!! SC-tag comments
    /// for dead-output cleanup.
    /// </summary>
    /// <param name="dialect">The source dialect to check.</param>
    /// <returns>True if the dialect requires SC-tag validation during Full project migration.</returns>
    public static bool RequiresScTagsForArrange(this SourceDialect dialect)
        => dialect.SupportsNewProjectStructure()
           && dialect != SourceDialect.SqlServer
           && dialect != SourceDialect.AzureSynapse;

    /// <summary>
    /// Whether SC-tag validation applies for this dialect in the context of an arrange run.
    /// Combines dialect support with the needsArrange run-level fact (project type and not
    /// already split). Single source of truth for the ValidateScTags gate.
    /// </summary>
    /// <param name="dialect">The source dialect to check.</param>
    /// <param name="isFullProjectType">Whether the run targets the new project structure (ProjectType=Full).</param>
    /// <param name="codeAlreadySplit">Whether the input code is already split by SnowConvert.</param>
    /// <returns>True if SC-tag validation should run.</returns>
    public static bool RequiresScTagValidation(this SourceDialect dialect, bool isFullProjectType, bool codeAlreadySplit)
        => dialect.RequiresScTagsForArrange()
           && dialect.SupportsNewProjectStructure()
           && isFullProjectType
           && !codeAlreadySplit;

    /// <summary>
    /// Teradata utility script extensions, compared case-insensitively, so ".BTEQ" and ".bteq" are
    /// both exempt. Callers must pass the extension with its leading dot.
    /// </summary>
    private static readonly FrozenSet<string> TeradataScTagExemptExtensions =
        new[] { ".bteq", ".btq", ".fl", ".fload", ".ml", ".mld", ".mload", ".tp", ".tpump", ".tpt" }
            .ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Returns the set of file extensions that are exempt from SC-tag validation for this dialect,
    /// or <c>null</c> if no exemption applies.
    /// </summary>
    public static FrozenSet<string>? GetScTagExemptExtensions(this SourceDialect dialect)
        => dialect switch
        {
            SourceDialect.Teradata => TeradataScTagExemptExtensions,
            _ => null
        };

    /// <summary>
    /// Converts a SourceDialect to the corresponding DbType for data migration.
    /// </summary>
    /// <param name="dialect">The source dialect to convert.</param>
    /// <returns>The corresponding DbType, or null if no mapping exists.</returns>
    public static DbType? ToDbType(this SourceDialect dialect)
        => dialect switch
        {
            SourceDialect.SqlServer => DbType.SqlServer,
            SourceDialect.Redshift => DbType.Redshift,
            SourceDialect.Teradata => DbType.Teradata,
            SourceDialect.Oracle => DbType.Oracle,
            SourceDialect.Postgresql => DbType.Postgresql,
            SourceDialect.BigQuery => DbType.BigQuery,
            SourceDialect.AzureSynapse => DbType.AzureSynapse,
            SourceDialect.Db2 => DbType.Db2,
            SourceDialect.Snowflake => DbType.Snowflake,
            _ => null
        };

    /// <summary>
    /// Returns whether the dialect has a registered DataExchange worker in the CLI.
    /// Single source of truth for all callers of the start worker.
    /// </summary>
    public static bool SupportsDataExchangeWorker(this SourceDialect dialect)
        => dialect.ToDbType() is not null and not DbType.Snowflake;

    /// <summary>
    /// Gets a comma-separated list of source dialects that support the start worker.
    /// </summary>
    public static string GetStartWorkerSupportedDialects()
        => string.Join(", ", Enum.GetValues<SourceDialect>().Where(d => d.SupportsDataExchangeWorker()).Select(d => d.ToString()));

    /// <summary>
    /// Converts a SourceDialect to the corresponding orchestrator source_type string.
    /// Used by the orchestrator API to identify the source database type.
    /// </summary>
    /// <param name="dialect">The source dialect to convert.</param>
    /// <returns>The orchestrator source_type string.</returns>
    /// <exception cref="NotSupportedException">Thrown when the dialect is not supported by the orchestrator.</exception>
    public static string ToOrchestratorSourceType(this SourceDialect dialect)
        => dialect switch
        {
            SourceDialect.SqlServer => "sqlserver",
            SourceDialect.Redshift => "redshift",
            SourceDialect.Teradata => "teradata",
            SourceDialect.Oracle => "oracle",
            SourceDialect.Postgresql => "postgresql",
            SourceDialect.BigQuery => "bigquery",
            SourceDialect.AzureSynapse => "azure_synapse",
            SourceDialect.Db2 => "db2",
            SourceDialect.Snowflake => "snowflake",
            _ => throw new NotSupportedException($"The orchestrator does not support source dialect '{dialect}'.")
        };
}
