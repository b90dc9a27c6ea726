using System.Collections.Generic;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Extracts the SQL embedded in SSIS package XML (DtsxExecuteSql columns, Execute SQL
/// Tasks, Script-task script bodies — incl. SSIS expression placeholders), enriches
/// the bundled per-element SSC-EWI rows with code_extract / complexity /
/// line_count_extract / missing_snippets, and emits a SnowConvert snow-submit bundle
/// under _etl/source/_snow_convert/ (SQL package + rewritten .dtsx_raw_source).
/// CLI `ssis enrich-sql` is a thin wrapper over this.
/// </summary>
public interface IDtsxSqlEnricher
{
    /// <summary>
    /// Extract, enrich, emit-SQL-package and rewrite-raw-source for every SSIS
    /// package in one pipeline, keyed by package path. Emits the SQL package +
    /// raw_source once (deterministic across packages — shared components),
    /// enriches each package's csv with its own statement→span map.
    /// </summary>
    Result<DtsxEnrichmentResult> Enrich(
        string ssisSourceDirectory,
        IReadOnlyDictionary<string, OrganizedSsisPackage> organized);
}
