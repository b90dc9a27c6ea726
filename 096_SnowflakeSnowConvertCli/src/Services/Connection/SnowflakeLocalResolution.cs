using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Cli.Services.Connection;

/// <summary>
/// Account details for a <c>source == snowflake</c> connection resolved from
/// local schemaconv state (the named connection in
/// <c>.scai/config/connections.yaml</c>): the recorded connection info plus
/// the SnowConvert credentials file it points at, read from disk.
/// <para>
/// Like <see cref="SpiBinaryResolution"/>, this is never persisted and can be
/// rebuilt on demand. <paramref name="PreparedCredentials"/> is the resolved
/// <see cref="DbCredentials"/>, populated only when <paramref name="Credentials"/>
/// supplies them (for example from environment variables).
/// </para>
/// </summary>
public record SnowflakeLocalResolution(
    SnowflakeConnectionInfo? Info,
    BaseSnowflakeCredentials Credentials,
    DbCredentials? PreparedCredentials = null);
