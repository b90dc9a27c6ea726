#nullable enable

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// Values for <c>sc sandbox create</c>. The selected profile supplies the operational defaults
/// (compute pool shape, shared owner) and the bridge image; the images' own defaults supply every
/// runtime parameter. Only infix, database, schema, and image are required, and only when a
/// caller did not already pass them.
/// </summary>
/// <param name="Instance">Parsed identity components.</param>
/// <param name="Image">Target-runtime container image reference.</param>
/// <param name="BridgeImage">Bridge container image reference.</param>
/// <param name="InstanceFamily">Owner graph shared by the compute pool and service; switching owners recreates both.</param>
/// <param name="MaxNodes">Compute pool's maximum node count.</param>
/// <param name="Kvm">Whether the compute pool hosts KVM dispatch nodes.</param>
/// <param name="ExternalAccessIntegration">Snowflake integration allowing egress to connector sources on PrivateLink.</param>
/// <param name="BridgeWarehouse">Warehouse the bridge executes validation SQL on.</param>
/// <param name="SqlPassword">SQL password the instance received once at creation.</param>
/// <param name="ProxyToken">Proxy access token the instance received once at creation.</param>
/// <param name="Type">Which sandbox type to create; defaults to windows-ssis so a plain <c>sc sandbox create <em>infix</em></c> keeps its today behavior.</param>
/// <param name="FromSnapshot">OCI snapshot reference the instance is hydrated from at boot, for oracle and linux types (both boot the same SSRS-less instance image).</param>
/// <param name="Linux">Resolved Linux-container shape; required, and only then, when <see cref="Type"/> is linux.</param>
/// <param name="KeepPoolResumed">True when the pool is already resumed and must stay that way after bootstrap.</param>
/// <param name="ProxyTokenFrom">Pool whose <c>NAME_PROXY_TOKEN</c> this instance's service references, when its command line carried <c>--proxy-token-from</c>.</param>
public sealed record SandboxInstanceCreateRequest(
    SandboxInstanceDefinition Instance,
    string Image,
    string BridgeImage,
    string InstanceFamily,
    int MaxNodes,
    bool Kvm,
    string ExternalAccessIntegration,
    string BridgeWarehouse,
    string SqlPassword,
    string ProxyToken,
    string Type = SandboxInstanceType.WindowsSsis,
    string? FromSnapshot = null,
    SandboxLinuxShape? Linux = null,
    bool KeepPoolResumed = false,
    string? ProxyTokenFrom = null)
{
    /// <summary>True when this request creates the oracle sandbox type.</summary>
    public bool IsOracle => Type == SandboxInstanceType.Oracle;

    /// <summary>True when this request creates a Linux sandbox type (any engine).</summary>
    public bool IsLinux => Type == SandboxInstanceType.Linux;

    /// <summary>True when this request creates a container-guest sandbox type (oracle or linux).</summary>
    public bool IsContainer => IsOracle || IsLinux;

    /// <summary>True when this service borrows another pool's proxy token instead of minting its own secret.</summary>
    public bool InheritsProxyToken => !string.IsNullOrWhiteSpace(ProxyTokenFrom);

    /// <summary>
    /// The secret this instance's service should reference as its proxy token: its own, minted
    /// by bootstrap, or another instance's when this one was told to share.
    /// </summary>
    public string ProxySecretFqn => InheritsProxyToken
        ? ProxyTokenFrom + "_PROXY_TOKEN"
        : Instance.ProxySecretFqn;
}
