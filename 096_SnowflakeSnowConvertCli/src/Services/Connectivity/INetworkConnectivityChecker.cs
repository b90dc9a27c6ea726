using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Credentials;

namespace Snowflake.SnowConvert.Cli.Services.Connectivity;

public interface INetworkConnectivityChecker
{
    /// <summary>Checks general internet plus the connection host using the named connection (null = default connection).</summary>
    Task<bool> IsInternetAvailableAsync(CancellationToken cancellationToken, string? snowflakeConnectionName);

    /// <summary>
    /// Same as the overload above with a null connection name, which means the default connection.
    /// </summary>
    Task<bool> IsInternetAvailableAsync(CancellationToken cancellationToken = default);

    /// <summary>True when the connection's own host has already been shown unreachable.
    /// The default implementation reports no host as unreachable.</summary>
    public bool IsSnowflakeHostUnreachable(Uri? probeUri)
    {
        // Implementations without host tracking inherit this answer, so callers must treat false
        // as "not known to be unreachable".
        return false;
    }
}
