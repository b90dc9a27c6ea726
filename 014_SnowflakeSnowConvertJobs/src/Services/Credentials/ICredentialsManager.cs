using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials;

/// <summary>
/// Stores, reads and tests the connection credentials of every database kind.
/// </summary>
public interface ICredentialsManager
{
    /// <summary>The file the credentials of this database kind are kept in.</summary>
    string GetConfigPathForDbType(DbType dbType);

    /// <summary>
    /// Saves the credentials; when <paramref name="existingId"/> names another connection, that one
    /// is renamed to the new id.
    /// </summary>
    Task<MaybeError<string>> CreateOrEditCredentials(DbCredentialsToSave credentials, string? existingId = null);

    /// <summary>Null when the connection does not exist.</summary>
    Task<DbCredentials?> LoadCredentialsAsync(QualifiedCredentialsId qualifiedId);

    /// <summary>Null when the connection does not exist.</summary>
    Task<string?> LoadConnectionStringAsync(QualifiedCredentialsId qualifiedId);

    Task<Dictionary<string, DbCredentials>> ListCredentialsAsync(DbType dbType);

    Task<MaybeError<string>> TestCredentialsByIdAsync(QualifiedCredentialsId qualifiedId);

    Task<MaybeError<string>> TestCredentialsAsync(DbCredentials credentials);

    Task<Result> DeleteCredentialsAsync(DbType dbType, string connectionId);
}
