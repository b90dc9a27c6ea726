using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Connection;

/// <summary>
/// Service for resolving database connection details.
/// Extracts complex connection resolution logic away from command handlers.
/// </summary>
public interface IConnectionResolver
{
    /// <summary>
    /// Resolves a connection name to its first matching credentials ID for a specific database type.
    /// Searches by connection name in the ConnectionAlias field across all registered credentials.
    /// </summary>
    /// <param name="connectionName">The connection name to resolve</param>
    /// <param name="dbType">The database type to filter by</param>
    /// <returns>Result containing the credentials ID if found</returns>
    Task<Result<string>> ResolveConnectionIdAsync(string connectionName, DbType dbType);

    /// <summary>
    /// Resolves a Snowflake connection name to its credentials ID.
    /// </summary>
    /// <param name="connectionName">The connection name to resolve</param>
    /// <returns>Result containing the Snowflake connection ID if found</returns>
    Task<Result<string>> ResolveSnowflakeConnectionAsync(string connectionName);

    /// <summary>
    /// Resolves and validates a source connection name using multi-dialect single-name lookup.
    /// Looks up the credential by connection name, gets the source DbType from the credential,
    /// and validates compatibility with the expected source dialect.
    /// </summary>
    /// <param name="connectionName">The connection name to resolve</param>
    /// <param name="sourceDialect">Expected source dialect for dialect compatibility check; <c>null</c> skips validation</param>
    /// <param name="projectMetadata">Optional project metadata; when provided and the connection name resolves to an @filename
    /// entry with a <c>connectionsOverridePath</c>, the override file is consulted first.</param>
    /// <param name="projectRoot">Optional project root used to resolve relative override paths.</param>
    /// <returns>Result containing a tuple of the credentials ID and the DbType inferred from the registered credential if resolved successfully</returns>
    Task<Result<(string ConnectionId, DbType DbType)>> ResolveSourceConnectionAsync(string connectionName, SourceDialect? sourceDialect, Snowflake.SnowConvert.Jobs.Services.Project.Models.ProjectMetadata projectMetadata = null, string? projectRoot = null);

    /// <summary>
    /// Resolves and tests a source connection name using multi-dialect single-name lookup.
    /// Looks up the credential by connection name, gets the DbType from the credential,
    /// tests connectivity by establishing a connection, and validates dialect compatibility.
    /// </summary>
    /// <param name="connectionName">The connection name to resolve</param>
    /// <param name="sourceDialect">Expected source dialect for compatibility check; <c>null</c> skips dialect validation</param>
    /// <param name="projectMetadata">Optional project metadata; when provided and the connection name resolves to an @filename
    /// entry with a <c>connectionsOverridePath</c>, the override file is consulted first.</param>
    /// <param name="projectRoot">Optional project root used to resolve relative override paths.</param>
    /// <returns>Result indicating success or failure with error details</returns>
    Task<Result> ResolveAndTestSourceConnectionAsync(string connectionName, SourceDialect? sourceDialect, Snowflake.SnowConvert.Jobs.Services.Project.Models.ProjectMetadata projectMetadata = null, string? projectRoot = null);

    /// <summary>
    /// Tests a connection by its credentials ID using TestConnectionJob.
    /// </summary>
    /// <param name="connectionId">The credentials ID</param>
    /// <param name="dbType">The database type</param>
    /// <returns>Result indicating success or failure</returns>
    Task<Result> TestConnectionAsync(string connectionId, DbType dbType);

    /// <summary>
    /// Resolves a connection name directly to its credentials ID and tests connectivity.
    /// </summary>
    /// <param name="connectionName">The connection name to resolve</param>
    /// <param name="dbType">The expected database type</param>
    /// <returns>Result containing the credentials ID if found and connection succeeds</returns>
    Task<Result<string>> ResolveAndTestConnectionAsync(string connectionName, DbType dbType);

    /// <summary>
    /// Resolves and tests a Snowflake connection name directly to its credentials ID and tests connectivity.
    /// </summary>
    /// <param name="connectionName">The connection name to resolve</param>
    /// <returns>Result containing the complete Snowflake connection information if found and connection succeeds</returns>
    Task<Result<SnowflakeConnectionInfo>> ResolveAndTestSnowflakeConnectionAsync(string connectionName);

    /// <summary>
    /// Resolves and tests a Snowflake connection for a settings object that implements
    /// IProjectSnowflakeCredentialSettings. Handles project credentials folder lookup,
    /// runtime credential preparation, and connection testing as a single step.
    /// </summary>
    /// <typeparam name="TSettings">Settings type implementing IProjectSnowflakeCredentialSettings</typeparam>
    /// <param name="settings">Command settings containing connection reference</param>
    /// <param name="projectMetadata">Project metadata containing credentials folder path</param>
    /// <param name="preparedCredentials">
    /// Optional pre-prepared credentials (for Kerberos token injection).
    /// When provided, skips credential preparation — used by commands like Query
    /// that need to inspect credentials before the connection test.
    /// When null, credentials are loaded from the project folder and prepared via credential manager.
    /// </param>
    /// <param name="projectRoot">Optional project root used with <paramref name="projectMetadata"/> to honor
    /// <c>connectionsOverridePath</c> when the settings file references a credentials file by <c>@filename</c>.</param>
    /// <returns>Result containing connection info with prepared credentials and successful connection context</returns>
    Task<Result<SnowflakeConnectionInfo>> ResolveAndTestSnowflakeConnectionAsync<TSettings>(
        TSettings settings,
        Snowflake.SnowConvert.Jobs.Services.Project.Models.ProjectMetadata projectMetadata,
        Snowflake.SnowConvert.Jobs.Services.Credentials.Models.DbCredentials? preparedCredentials = null,
        string? projectRoot = null);

    /// <summary>
    /// Resolves Snowflake account, server, warehouse, database, and schema from config, registered credentials,
    /// and the connection identifier without opening a network session.
    /// </summary>
    Task<Result<SnowflakeConnectionInfo>> ResolveSnowflakeConnectionMetadataAsync<TSettings>(
        TSettings settings,
        Snowflake.SnowConvert.Jobs.Services.Project.Models.ProjectMetadata projectMetadata,
        string? projectRoot = null);

    /// <summary>
    /// Classifies a config connection for <c>test gen</c>/<c>test run</c>. Checks the per-project
    /// credentials folder first (<paramref name="projectMetadata"/> plus
    /// <paramref name="projectRoot"/>, which may carry a <c>connectionsOverridePath</c>); when the
    /// name is not there it falls back to the global registry — but consults the global registry
    /// only when the reference uses the value-based <c>@json:value</c> / <c>@env:value</c>
    /// convention. An unprefixed or <c>@filename</c> reference resolves project-only, so a
    /// project-local connection sharing a name with a global registration shadows it. A non-local
    /// hit is supplied by IoC and reuses its Snowflake identity; no network probe is run.
    /// </summary>
    Task<Result<SnowflakeLocalResolution>> ResolveSnowflakeLocalResolutionAsync<TSettings>(
        TSettings settings,
        Snowflake.SnowConvert.Jobs.Services.Project.Models.ProjectMetadata projectMetadata,
        string? projectRoot = null);

    /// <summary>
    /// Gets the database name for a connection by its credentials ID.
    /// </summary>
    /// <param name="credentialsId">The credentials ID (hash)</param>
    /// <param name="dbType">The database type</param>
    /// <returns>Database name or "N/A" if not set</returns>
    Task<string> GetDatabaseFromConnectionAsync(string credentialsId, DbType dbType);

    /// <summary>
    /// Gets the server hostname for a connection by its credentials ID.
    /// </summary>
    /// <param name="credentialsId">The credentials ID (hash)</param>
    /// <param name="dbType">The database type</param>
    /// <returns>Server hostname or "N/A" if not set</returns>
    Task<string> GetServerFromConnectionAsync(string credentialsId, DbType dbType);

    /// <summary>
    /// Gets the account name for a Snowflake connection by its credentials ID.
    /// </summary>
    /// <param name="credentialsId">The credentials ID (hash)</param>
    /// <param name="dbType">The database type</param>
    /// <returns>Account name or "N/A" if not set</returns>
    Task<string> GetAccountFromConnectionAsync(string credentialsId, DbType dbType);
}
