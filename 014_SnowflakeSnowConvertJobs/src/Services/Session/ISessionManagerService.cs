using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Session;

public interface ISessionManagerService
{
    /// <summary>
    /// Authenticates against the connector with the saved credential identified by <paramref name="credentialsId" />
    /// and, on success, switches the session into online mode.
    /// </summary>
    /// <param name="credentialsId">The qualified id of the credential to log in with.</param>
    /// <returns>The resulting session state.</returns>
    Task<Result<SessionState>> LoginAsync(
        QualifiedCredentialsId credentialsId,
        string? passcode = null
    );

    /// <summary>
    /// Authenticates against the connector with the supplied credentials without persisting them,
    /// and on success switches the session into online mode.
    /// </summary>
    /// <param name="credentials">The credentials to validate (not persisted).</param>
    /// <returns>The resulting session state.</returns>
    Task<Result<SessionState>> LoginWithNewCredentialsAsync(DbCredentialsToSave credentials);

    /// <summary>
    /// Returns the session state for <paramref name="dbType" />.
    /// </summary>
    /// <param name="dbType">The database type.</param>
    /// <param name="lastUsedCredentialId">
    /// Qualified credential id of the workspace profile's last-used credential, or <c>null</c>.
    /// </param>
    /// <returns>The effective session state for the requested database type.</returns>
    Task<SessionState> ResolveSessionAsync(
        Snowflake.SnowConvert.Databases.Abstractions.DbType dbType,
        string? lastUsedCredentialId
    );

    /// <summary>
    /// Returns the current state synchronously, unlike the other members, which are async and wrap
    /// their outcome in a Result.
    /// </summary>
    SessionState GetCurrentSession();
}
