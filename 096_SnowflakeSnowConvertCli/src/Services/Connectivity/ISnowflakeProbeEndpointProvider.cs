namespace Snowflake.SnowConvert.Cli.Services.Connectivity;

/// <summary>
/// Provides the resolved connection host and port for the passive <c>connectivity</c>
/// startup probe. Resolution is configuration-only: it reads environment variables
/// (<c>SCAI_CONNECTION_HOST</c>, <c>SCAI_CONNECTION_PORT</c>) and project connection
/// metadata (<c>host</c>, <c>port</c> from <c>connections.toml</c>) without opening a
/// network session or performing connection authentication.
/// </summary>
public interface ISnowflakeProbeEndpointProvider
{
    /// <summary>
    /// Returns the <c>https://host:port</c> URI when a connection host is configured,
    /// or <c>null</c> when no host has been set (the caller skips the probe).
    /// </summary>
    /// <param name="connectionName">
    /// Optional connection name for a project-level metadata lookup. Pass
    /// <c>null</c> when no connection name is available (reads env only).
    /// </param>
    Uri? TryGetConnectionProbeUri(string? connectionName = null);
}
