using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// High-level Worker service management logic (status, logs, resume, stop, etc.)
/// for Worker services running on Snowflake compute pools.
/// Methods that operate on a specific service take <c>serviceName</c> explicitly
/// to support multiple Worker services under a single orchestrator
/// (see <c>worker-service-per-database</c> change). Methods that don't need to
/// distinguish between Workers (e.g. orchestrator liveness, compute-pool readiness)
/// do not accept a service name.
/// </summary>
public interface IWorkerSnowflakeService : IComputePoolService
{
    /// <summary>
    /// serviceName picks one Worker among several under the same orchestrator. Every per-service
    /// call must pass the same name.
    /// </summary>
    Task<SpcsServiceStatus> GetStatusAsync(BaseSnowflakeCredentials credentials, string serviceName, CancellationToken cancellationToken = default);

    /// <summary>
    /// lines bounds how many trailing log lines are returned for the named Worker.
    /// </summary>
    Task<SpcsOperationResult> GetLogsAsync(BaseSnowflakeCredentials credentials, string serviceName, int lines, CancellationToken cancellationToken = default);

    /// <summary>
    /// Resumes only the named Worker service, while other Workers keep their state.
    /// </summary>
    Task<MaybeError<string>> ResumeAsync(BaseSnowflakeCredentials credentials, string serviceName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns null when no pool can be resolved for the named service, for example when it is not
    /// deployed.
    /// </summary>
    Task<string?> GetDeployedComputePoolAsync(BaseSnowflakeCredentials credentials, string serviceName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns the spec currently deployed for the service, or null. Pool and warehouse live in
    /// this spec and cannot be patched in place.
    /// </summary>
    Task<string?> GetDeployedSpecAsync(BaseSnowflakeCredentials credentials, string serviceName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Compares the deployed Worker with the wanted image and upgrades only when needed. The result
    /// reports which case applied.
    /// </summary>
    Task<SpcsUpgradeResult> UpgradeIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        string? computePoolName = null,
        string? warehouseName = null,
        string? customImagePath = null,
        Action<string, string>? onUpgradeStarting = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Same polling contract as the orchestrator overload, scoped to one named Worker. The timeout
    /// bounds the total wait and pollInterval the spacing of checks.
    /// </summary>
    Task<SpcsServiceReadiness> WaitForServiceRunningAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        TimeSpan timeout,
        TimeSpan pollInterval,
        Action<SpcsServiceReadiness>? onProgress = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Suspends the specified Worker service.
    /// When <paramref name="drop"/> is false, the service is suspended but kept.
    /// When <paramref name="drop"/> is true, the service is dropped.
    /// </summary>
    Task<MaybeError<string>> StopAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        bool drop,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Resolves the named Worker service: if it does not exist → creates it; if it exists but is SUSPENDED → resumes it;
    /// otherwise no-op.
    /// <paramref name="computePoolName"/> and <paramref name="warehouseName"/> are required
    /// because they are baked into the service spec and cannot be patched in-place.
    /// <paramref name="customImagePath"/> may be supplied when the credentials carry only a local-SPCS
    /// <c>public_url</c> sentinel that does not match the deployed service image — the CLI command
    /// resolves the actual image path (via the BuildId-driven defaults, or an explicit flag) and
    /// passes it through. When omitted, falls back to the default image path in the Snowflake stage.
    /// </summary>
    Task<MaybeError<string>> StartServiceIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        string computePoolName,
        string warehouseName,
        string? customImagePath = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Resolves the named Worker service with SQL Server source params rendered directly
    /// into the service spec. <paramref name="sourceParams"/> may be null for non-SQL-Server
    /// Worker spec.
    /// </summary>
    /// <param name="externalAccessIntegrations">
    /// Pre-provisioned External Access Integrations to attach to the service spec,
    /// ensuring the source database is reachable from the SPCS container
    /// (e.g. VPN/Tailscale egress for PostgreSQL/Redshift; private-network egress
    /// for a private Azure SQL MI host). Built by
    /// <see cref="EnsureSourceAccessAsync"/>.
    /// </param>
    /// <param name="affinity">Resolved defaults affinity expression. Null preserves compute-pool placement.</param>
    Task<MaybeError<string>> StartServiceIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        string computePoolName,
        string warehouseName,
        SourceServiceParams? sourceParams,
        IReadOnlyList<string> externalAccessIntegrations,
        string? customImagePath = null,
        string? affinity = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Provisions (idempotently) the source-database access artifacts a Worker
    /// container needs to reach the configured source:
    /// <list type="bullet">
    /// <item>A Snowflake <c>CREATE NETWORK RULE</c> naming the source's
    /// <c>host:port</c> classified as a private endpoint.</item>
    /// <item>For Cortex Gateway sources, a <c>CREATE NETWORK RULE</c> + EAI
    /// pair for the Gateway host (<see cref="SourceAccessRequest.CortexGatewayHost"/>)
    /// — Gateway replay can run in the Snowflake Worker rather than the local client.</item>
    /// <item>A Snowflake <c>CREATE EXTERNAL ACCESS INTEGRATION</c> exposing the
    /// network rule. Auth-only Cortex keeps its own reserved
    /// <c>SPCS_CORTEX_GATEWAY_EAI</c>.</item>
    /// </list>
    /// For <c>EnableVpnNetworkPolicy = true</c> sources also ensures the shared
    /// permissive <c>SPCS_SPC_VPN_EGRESS_NETWORK_RULE</c> +
    /// <c>SPCS_VPN_EGRESS_EAI</c> pair exists, because PostgreSQL/Redshift
    /// private endpoints are only reachable via the on-prem L3-tunnel — the
    /// Worker container itself rides Snowflake SPCS egress.
    ///
    /// Idempotent: every create uses <c>CREATE … IF NOT EXISTS</c>. Caller is
    /// responsible for ensuring the active role has the needed privileges on
    /// the source database's schema.
    ///
    /// Returns a <see cref="SourceAccessResult"/> record naming the integrations
    /// the caller should pass to <see cref="StartServiceIfNeededAsync"/>.
    /// </summary>
    Task<SourceAccessResult> EnsureSourceAccessAsync(
        BaseSnowflakeCredentials credentials,
        SourceAccessRequest request,
        bool skipEgress,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes no service name, because it waits on readiness shared by all Workers rather than on
    /// one service.
    /// </summary>
    Task WaitForReadyAsync(BaseSnowflakeCredentials credentials, CancellationToken cancellationToken = default);

    /// <summary>
    /// Lists the Worker services currently deployed.
    /// </summary>
    Task<IReadOnlyList<DeployedSpcsService>> ListDeployedWorkersAsync(BaseSnowflakeCredentials credentials, CancellationToken cancellationToken = default);

    /// <summary>
    /// True when the orchestrator these Workers depend on has not been set up yet. Callers can
    /// check this before starting a Worker.
    /// </summary>
    Task<bool> IsOrchestratorNotSetUpAsync(BaseSnowflakeCredentials credentials, CancellationToken cancellationToken = default);
}
