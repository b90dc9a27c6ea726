using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Connection;

/// <summary>
/// Checks that the Kerberos prerequisites for a connection are met before it is used.
/// </summary>
public interface IKerberosPreflightService
{
    /// <summary>
    /// Checks the Kerberos prerequisites for <paramref name="credentials"/>.
    /// <paramref name="connectionDisplayName"/> names the connection in any failure message.
    /// </summary>
    Result Check(DbCredentials credentials, string connectionDisplayName);
}
