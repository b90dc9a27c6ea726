using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Diagnostics;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Diagnostic operations for target databases.
/// </summary>
public interface IDiagnosticsOperations : IOperationsContext
{
    /// <summary>
    /// Runs end-to-end diagnostics for a cloud-orchestrated conversion connection
    /// configured via IOperationsContext.InitializeContext().
    /// 
    /// Checks (in order):
    /// 1. Credential Loading - Verify AWS or Azure credentials can be loaded
    /// 2. Stage Permissions - Test CREATE/DROP on the operational stage
    /// 3. Orchestrator - Poll for schema migrations completion
    /// 4. Worker Service - Poll for service running state
    /// 5. Service Endpoints - Poll for service endpoint URL
    /// </summary>
    /// <returns>Diagnostic result containing all check results</returns>
    Task<DiagnosticResult> RunCloudDiagnosticsAsync();

    /// <summary>
    /// Runs read-side diagnostics against the stages a real extraction run will
    /// touch, from the customer's own connection identity — the closest client-side
    /// approximation of the orchestrator's extraction-stage preflight (plus an S3
    /// object-level preflight when <paramref name="expectedUnloadS3Url"/> is given).
    /// Reads are probed against an empty stage path, so nothing is written, consumed,
    /// or cleaned up.
    /// </summary>
    /// <param name="stageFqns">Fully-qualified stage names, one per source table's stage.</param>
    /// <param name="expectedUnloadS3Url">S3 URL the extraction job will be given — enables
    /// the object-level read (<c>s3:GetObject</c>) check, which metadata-based listing misses
    /// under a prefix-scoped role. Optional.</param>
    Task<DiagnosticResult> RunExtractionStageReadDiagnosticsAsync(
        IEnumerable<string> stageFqns,
        string? expectedUnloadS3Url = null);

    /// <summary>
    /// Probes whether the calling Snowflake principal holds every privilege
    /// <c>snowflake_spcs_setup.sql</c> actually grants — i.e. the CREATE privileges
    /// in both the target database and the configured schema. The core privilege
    /// check runs before any deploy work, so it names exactly what the setup
    /// grants to a fresh user. When <paramref name="mode"/> is <see cref="SpcsDeploymentMode.Internal"/>,
    /// the US-Gov-only helper CREATE privileges (<c>app_public_storage_lib</c>,
    /// <c>snowflake_docker_bootstrap_py_udtf</c>) are checked too — under government
    /// deploy the SQL-side materialization path (<c>ensure_*_artifacts</c>) needs
    /// both to create the helpers on the user's behalf, and the flat setup only
    /// grants those schemas in commercial. Under External those schemas don't exist
    /// at all, so the @Gov block is skipped — no false Fail on a clean commercial
    /// install.
    /// </summary>
    /// <param name="mode">Which SPCS internal-vs-external-deploy mode the customer
    /// configured. Drives which privileges (and therefore which schemas) get probed,
    /// mirroring the branching logic in <c>snowflake_spcs_setup.sql</c>.</param>
    Task<DiagnosticResult> RunSpcsPrivilegeCheckAsync(SpcsDeploymentMode mode);
}
