using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

/// <summary>
/// The outcome of probing a platform connection — Connect / Configuration / Preview.
///
/// One JSON line on stdout. Every result carries the same <see cref="Steps" /> shape, so EDH
/// Studio shows the same checklist however deep the probe goes — a preview-capable connector
/// simply returns more steps. A connection that probes as ready has been inventoried, which is
/// also the first half of a run.
/// </summary>
/// <param name="Connection">
/// The connection as it will be passed to the runner — <c>connection</c> in
/// <c>edh --discover --connection &lt;connection&gt;</c>. Returned by <c>validate-settings</c> so
/// EDH Studio's per-environment <c>.env.local</c> can be written without re-deriving the
/// platform's config-key convention itself.
/// </param>
/// <param name="Fields">
/// The connection's own config fields, after env resolution, for <c>validate-settings</c> — EDH
/// Studio overlays them onto <c>EDH_RUNNER_CONFIG_&lt;key&gt;</c>. Returned instead of the whole
/// environment dict so the credentials the runner shell inherits never travel back through the
/// UI. Only config fields are resolved: the platforms reference secrets solely from the
/// <c>EDH_RUNNER_CONFIG_&lt;key&gt;</c> vars this overlays.
/// </param>
public sealed record EtlConnectionProbeResult(
    bool Ok,
    string Message,
    IReadOnlyList<EtlConnectionProbeStep> Steps,
    string Connection = null,
    IReadOnlyDictionary<string, string> Fields = null);

/// <param name="Name">What was checked — "Credentials", "Cluster", "Catalog", "Preview", …</param>
/// <param name="Ok">Whether it passed.</param>
/// <param name="Detail">The underlying error when it did not — a remediation, not a stack trace.</param>
public sealed record EtlConnectionProbeStep(string Name, bool Ok, string Detail);
