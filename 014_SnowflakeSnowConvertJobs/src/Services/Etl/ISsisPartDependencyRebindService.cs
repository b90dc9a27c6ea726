using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Updates staged SSIS artifacts so their dependencies point at the Worker's Snowflake connection.
/// </summary>
public interface ISsisPartDependencyRebindService
{
    /// <summary>
    /// Rebind each uploaded SSIS part's replay-prerequisite OLE DB DSN dependencies
    /// to the Worker-owned Snowflake staging connection, then rewrite every
    /// managed SSIS conversion artifact whose names cannot be preserved on the
    /// Snowflake side (<c>snowflake_sql/TABLES/main.sql</c> emitted by the
    /// converter's payload branch, the backslash-slugged compile-search
    /// fact-part siblings, the package logic compile SQL, SSIS Agent schedule
    /// metadata, and every <c>.dtproj</c> part manifest) so the same
    /// ETL_ENABLE_* toggles apply on Snowflake unchanged. No-op when no
    /// packages are registered.
    /// </summary>
    /// <param name="projectRoot">Project root (owns <c>.sc/managed-source-tree/</c>).</param>
    /// <param name="units">Registry code units; only <c>ArtifactKind.EtlPackage</c> are acted on.</param>
    Result Apply(string projectRoot, IReadOnlyList<Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit> units);
}
