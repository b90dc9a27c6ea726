using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Resolved DEW config context — the effective config that will execute.
/// Content is the already-merged project config; downstream consumers
/// should not need to re-merge or re-resolve.
/// </summary>
public record DewConfigContext(
    /// <summary>Absolute path to the config file (default, generated, or explicit).</summary>
    string Path,
    /// <summary>The effective config YAML content (already merged project config).</summary>
    string Content,
    /// <summary>Discovered DEW source descriptor.</summary>
    DewSourceRef? Source,
    /// <summary>Source affinity that was resolved for this config.</summary>
    string? Affinity);
