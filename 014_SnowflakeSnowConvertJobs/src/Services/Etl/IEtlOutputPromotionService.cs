using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Promotes the latest ETL code-conversion outputs into the project's
/// <c>code-conversion-outputs/&lt;package&gt;/code/&lt;source-kind&gt;/&lt;input-relative-path&gt;</c>
/// store, keeping a short bounded history per architectural package
/// (<c>ETL</c>, <c>PRODUCTION</c>).
/// <para>
/// Every successful ETL conversion runs here regardless of destination — the
/// historical location is unconditional and destination-independent.
/// Non-ETL conversion is a no-op. The destination only adds a reporting side
/// effect: the reporting snapshot (<c>snowflake/manifest.reports.json</c>) is
/// produced only when <c>etl_target</c> is <c>dbt</c> (SSIS target is
/// structural, no snapshot).
/// </para>
/// <para>
/// Three-step redesign (preserving the latest-first history contract callers
/// observed before the redesign):
/// <list type="number">
///   <item>Step 1 — the freshly converted <c>snowflake_dbt</c> project is
///         promoted (dbt target, where the manifest exists).</item>
///   <item>Step 2 — the per-part converted SSIS projects
///         (<c>&lt;input&gt;/&lt;partName&gt;.dtproj</c>) are promoted (SSIS
///         target; discovered structurally, never read from
///         <c>etl_run_input_path</c>).</item>
///   <item>Step 3 — the platform-agnostic reporting snapshot
///         (<c>snowflake/manifest.reports.json</c>) is produced (dbt target).</item>
/// </list>
/// </para>
/// </summary>
public interface IEtlOutputPromotionService
{
    /// <summary>
    /// The paths decide where history lives. Non-ETL conversion returns without promoting anything.
    /// </summary>
    Result<EtlOutputPromotion> PromoteLatestEtlOutput(CurrentProjectPaths projectPaths);
}
