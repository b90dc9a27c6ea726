using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials;

/// <summary>
/// The credentials manager behind the CLI: connections live in TOML files (Snowflake's
/// connections.toml/config.toml, one file per source database kind), each kind with a default
/// connection; credentials given on the command line can be registered for the current process only.
/// </summary>
public interface ITomlCredentialsManager : ICredentialsManager
{
    Task<MaybeError<string>> SaveCredentialsAsync(DbCredentialsToSave credentials);

    /// <summary>The default connection of this kind, or null when there is none.</summary>
    Task<DbCredentials?> GetDefaultCredentials(DbType dbType);

    Task<string?> GetDefaultConnectionName(DbType dbType);

    Task<Result> SetDefaultCredentials(DbType dbType, string connectionId);

    /// <summary>Reads one connection table of a connections file.</summary>
    DbCredentials? FromToml(TomlTable table, DbType dbType);

    /// <summary>
    /// Makes the credentials loadable by their id for the rest of this process without writing
    /// them to any file.
    /// </summary>
    Result RegisterTemporaryCredentials(DbCredentials credentials);
}
