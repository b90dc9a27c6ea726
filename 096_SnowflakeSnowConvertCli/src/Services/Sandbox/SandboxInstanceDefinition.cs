#nullable enable

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// Identity of a sandbox instance: the `database.schema.name` SQL object under which its
/// compute pool, services, stages, and secrets are grouped.
/// </summary>
/// <param name="Database">Target database (the `-d` flag).</param>
/// <param name="Schema">Target schema (the `-s` flag).</param>
/// <param name="Name">The per-developer instance infix.</param>
/// <param name="ComputePool">The compute pool's own name, distinct from <see cref="Name"/>.</param>
public sealed record SandboxInstanceDefinition(
    string Database,
    string Schema,
    string Name,
    string ComputePool)
{
    /// <summary>Fully qualified `database.schema.name` identifier of the instance.</summary>
    public string Fqn => $"{Database}.{Schema}.{Name}";

    /// <summary>The bridge service: the instance name with `_BRIDGE` appended.</summary>
    public string BridgeService => $"{Name}_BRIDGE";

    /// <summary>Fully qualified identifier of the bridge service.</summary>
    public string BridgeFqn => $"{Database}.{Schema}.{BridgeService}";

    /// <summary>Fully qualified identifier of the package stage holding the migration supplements.</summary>
    public string BridgeStageFqn => $"{Database}.{Schema}.{Name}_BRIDGE_STAGE";

    /// <summary>Fully qualified identifier of the stage holding job-execution messages.</summary>
    public string BridgeJobsFqn => $"{Database}.{Schema}.{Name}_BRIDGE_JOBS";

    /// <summary>Fully qualified identifier of the secret holding the SQL password (<c>NAME_SQL</c>).</summary>
    public string SqlSecretFqn => $"{Database}.{Schema}.{Name}_SQL";

    /// <summary>Name of the secret holding the proxy access token (<c>NAME_PROXY_TOKEN</c>).</summary>
    public string ProxySecretName => $"{Name}_PROXY_TOKEN";

    /// <summary>Fully qualified identifier of the secret holding the proxy access token.</summary>
    public string ProxySecretFqn => $"{Database}.{Schema}.{ProxySecretName}";
}
