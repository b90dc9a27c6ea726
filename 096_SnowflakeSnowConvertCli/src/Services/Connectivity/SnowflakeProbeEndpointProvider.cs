using System;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Cli.Services.Connectivity;

/// <summary>
/// Resolves per-process Snowflake connectivity probe URIs from the active connection settings.
/// </summary>
public sealed class SnowflakeProbeEndpointProvider : ISnowflakeProbeEndpointProvider
{
    /// <summary>
    /// Appended to the bare account when no explicit host is set, for example myacct gives
    /// myacct.snowflakecomputing.com.
    /// </summary>
    private const string SnowflakeHostSuffix = ".snowflakecomputing.com";
    private readonly SnowflakeConnectionsProvider connectionsProvider;
    private readonly ILogger<SnowflakeProbeEndpointProvider> logger;

    public SnowflakeProbeEndpointProvider(
        SnowflakeConnectionsProvider connectionsProvider,
        ILogger<SnowflakeProbeEndpointProvider> logger)
    {
        this.connectionsProvider = connectionsProvider;
        this.logger = logger;
    }

    /// <summary>
    /// Default connection unless <paramref name="connectionName"/> names another connection.
    /// Returns null when the connection cannot be resolved or has no usable host.
    /// </summary>
    public Uri? TryGetConnectionProbeUri(string? connectionName = null)
    {
        try
        {
            // Blank or whitespace names fall back to the default connection; other names are
            // trimmed before lookup.
            var result = string.IsNullOrWhiteSpace(connectionName)
                ? connectionsProvider.GetDefaultConnection()
                : connectionsProvider.GetConnectionById(connectionName.Trim());

            if (!result.Ok || result.Data is not BaseSnowflakeCredentials credentials)
            {
                return null;
            }

            var probeUri = ProbeUriFor(credentials);
            if (probeUri is null)
            {
                logger.LogDebug("Connection has no usable host; skipping connection probe.");
            }

            return probeUri;
        }
        catch (Exception ex)
        {
            logger.LogDebug(ex, "Failed to resolve connection probe URI; skipping connection probe.");
            return null;
        }
    }

    /// <summary>
    /// Host the connection actually talks to, from credentials the provider already loaded,
    /// reduced to its scheme and authority.
    /// </summary>
    internal static Uri? ProbeUriFor(BaseSnowflakeCredentials credentials)
    {
        var host = ResolveHost(credentials);
        if (string.IsNullOrWhiteSpace(host))
        {
            return null;
        }

        if (!Uri.TryCreate(host.Contains("://", StringComparison.Ordinal) ? host : "https://" + host, UriKind.Absolute, out var uri))
        {
            return null;
        }

        return new Uri(uri.GetLeftPart(UriPartial.Authority) + "/");
    }

    private static string? ResolveHost(BaseSnowflakeCredentials credentials)
    {
        if (!string.IsNullOrWhiteSpace(credentials.Host))
        {
            return credentials.Host.Trim();
        }

        // Account is trimmed without a null check and is needed only when Host is blank.
        var account = credentials.Account.Trim();
        return string.IsNullOrEmpty(account) ? null : account + SnowflakeHostSuffix;
    }
}
