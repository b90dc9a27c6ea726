#nullable enable

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// Operator's shape for a Linux-container sandbox instance, which is opaque at this level: the
/// service can be anything — a client UI, a replay server, a tool — that answers HTTP on
/// <see cref="Port"/> and that the proxy reaches as <c>HOST:PORT</c>. Nothing here renames the
/// engine; the image is the operator's.
/// </summary>
/// <param name="Port">Guest port the service listens on; joins the catch-all ingress alongside 5053.</param>
/// <param name="VolumePath">Guest path mounted from the ephemeral volume, or null when the service needs none.</param>
/// <param name="Environment">Operator's environment entries carried verbatim into the service.</param>
/// <param name="PasswordVariables">Names of secret variables the service takes from NAME_SQL; subset of the service's own entries.</param>
public sealed record SandboxLinuxShape(
    int Port,
    string? VolumePath,
    IReadOnlyList<KeyValuePair<string, string>> Environment,
    IReadOnlyList<string> PasswordVariables);
