using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;

namespace Snowflake.SnowConvert.Databases.Core.Operations;

/// <summary>
/// Base deployment operations for every engine. Hooks such as IsObjectNotFoundError and
/// DatabaseConnectionStringKeys default to the plain behaviour, and engines override them.
/// </summary>
public class DefaultDeploymentOperations : OperationsContext, IDeploymentOperations
{
    private const char NewLine = '\n';
    protected readonly IQueryProvider QueryProvider;
    protected readonly IExecutorProvider ExecutorProvider;
    protected readonly ILogger Logger;

    public DefaultDeploymentOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger logger
    )
    {
        QueryProvider = queryProvider;
        ExecutorProvider = executorProvider;
        Logger = logger;
    }

    public virtual async Task DeployObjectAsync(
        TopLevelObjectType objectType,
        string objectDefinitions,
        string selectedDatabase
    )
    {
        // Called without await, so dbExecutor is whatever the provider returns directly. The two
        // arguments 60 and true are passed to DbExecutionConfiguration unchanged.
        var dbExecutor = ExecutorProvider.GetOrCreateExecutorAsync(
            GetConnectionString(),
            new DbExecutionConfiguration(60, true)
        );
        var cancellationToken = GetCancellationToken();
        // Checked once before any SQL is sent; the token is not passed on to the query.
        cancellationToken.ThrowIfCancellationRequested();
        try
        {
            Logger.LogInformation("Starting object deployment.");

            // A Database object is excluded because the database may not exist until this script
            // creates it.
            if (objectType != TopLevelObjectType.Database && !string.IsNullOrEmpty(selectedDatabase))
            {
                var useDatabaseQuery = QueryProvider.DeploymentQueries.GetUseDatabaseQuery(
                    selectedDatabase
                );
                // The USE statement is prepended so it runs in the same batch as the definitions;
                // an engine with the NotSupported queries throws here and the error is logged.
                objectDefinitions = $"{useDatabaseQuery};{NewLine}{objectDefinitions}";
            }

            await dbExecutor.ExecuteQueryAsync(objectDefinitions);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error during deployment of object.");
            throw;
        }
    }

    /// <summary>
    /// With the NotSupported queries, the throw from GetDropIfExistsQuery lands in the generic
    /// catch, so it is logged and rethrown, not skipped.
    /// </summary>
    public virtual async Task DropObjectIfExistsAsync(
        TopLevelObjectType objectType,
        string objectName,
        string selectedDatabase,
        IReadOnlyList<string> argTypes = null
    )
    {
        var dbExecutor = ExecutorProvider.GetOrCreateExecutorAsync(
            GetConnectionString(),
            new DbExecutionConfiguration(60, true)
        );
        var cancellationToken = GetCancellationToken();
        cancellationToken.ThrowIfCancellationRequested();
        try
        {
            var query = QueryProvider.DeploymentQueries.GetDropIfExistsQuery(
                objectType,
                objectName,
                selectedDatabase,
                argTypes
            );
            await dbExecutor.ExecuteQueryAsync(query);
        }
        catch (Exception ex) when (IsObjectNotFoundError(ex))
        {
            // Swallowed: a missing object counts as a successful drop. This only happens when an
            // engine overrides IsObjectNotFoundError.
            Logger.LogInformation("DROP skipped; {ObjectName} does not exist.", objectName);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error during DROP IF EXISTS for {ObjectName}.", objectName);
            throw;
        }
    }

    /// <summary>
    /// Whether a DROP failure means the object could safely be skipped because
    /// it does not exist. False by default; engines override this.
    /// </summary>
    protected virtual bool IsObjectNotFoundError(Exception ex) => false;

    /// <summary>
    /// The connection-string keys (preferred, then fallback) that carry an
    /// engine's bound database, or null for an engine whose database is not
    /// part of the connection string. Used by
    /// <see cref="SwitchActiveDatabaseAsync"/> to rewrite it.
    /// </summary>
    protected virtual (string Preferred, string Fallback)? DatabaseConnectionStringKeys => null;

    /// <summary>
    /// Engines that bind the database in the connection string rewrite
    /// <see cref="DatabaseConnectionStringKeys"/> here and re-initialize the
    /// context so subsequent ops target the requested database. Without keys
    /// this is a no-op.
    /// </summary>
    public virtual Task SwitchActiveDatabaseAsync(string database)
    {
        // No keys means the database cannot be switched through the connection string, so the call
        // returns without changing anything.
        if (DatabaseConnectionStringKeys is not { } keys)
        {
            return Task.CompletedTask;
        }
        // Re-initialising replaces the context's connection string, so later
        // GetOrCreateExecutorAsync calls are keyed by the new string.
        InitializeContext(ConnectionStringBoundTo(database, keys), GetCancellationToken());
        return Task.CompletedTask;
    }

    /// <summary>
    /// Converts a database name to the value
    /// <see cref="DatabaseConnectionStringKeys"/> carries. Identity by default;
    /// engines override it when their connection names the database differently.
    /// </summary>
    protected virtual string ToConnectionDatabase(string database) => database;

    /// <summary>
    /// The current connection string with its database replaced by
    /// <paramref name="database"/> (converted via
    /// <see cref="ToConnectionDatabase"/>).
    /// </summary>
    protected string ConnectionStringBoundTo(string database, (string Preferred, string Fallback) keys)
    {
        // ToConnectionDatabase is applied before rewriting, so an override controls the exact text
        // written under the key.
        return RewriteDatabaseInConnectionString(
            GetConnectionString(),
            ToConnectionDatabase(database),
            keys.Preferred,
            keys.Fallback
        );
    }

    /// <summary>
    /// Pre-deploy hook to make sure a named container (database/schema) exists.
    /// The base implementation is a no-op; engines that need it override this.
    /// </summary>
    public virtual Task EnsureContainerExistsAsync(
        TopLevelObjectType objectType,
        string objectName,
        string selectedDatabase
    )
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Plan-time check of a statement before it is deployed. The base
    /// implementation returns <c>Result.Failure(DEP0028)</c>; engines with a
    /// plan-only path override this.
    /// </summary>
    public virtual Task<Result> ExplainAsync(
        string statement,
        string database,
        string schema
    )
    {
        // Failure with code DEP0028 tells callers that this engine has no plan-only check.
        return Task.FromResult<Result>(
            Result.Failure("DEP0028")
        );
    }

    /// <summary>
    /// Privilege preflight. The base implementation reports no missing
    /// privileges; engines with a privilege check override this.
    /// </summary>
    public virtual Task<IReadOnlyList<SnowflakePrivilegeProber.SchemaObjectPrivilege>>
        FindMissingCreatePrivilegesAsync(
            string database,
            string schema,
            IReadOnlyList<SnowflakePrivilegeProber.SchemaObjectPrivilege> privileges
        )
    {
        // An empty list means nothing is missing, so the preflight passes for engines without a
        // check.
        return Task.FromResult<
            IReadOnlyList<SnowflakePrivilegeProber.SchemaObjectPrivilege>
        >(Array.Empty<SnowflakePrivilegeProber.SchemaObjectPrivilege>());
    }

    /// <summary>
    /// Returns the current role on the active session, or null when the engine
    /// does not expose the notion.
    /// </summary>
    public virtual Task<string> GetCurrentRoleAsync()
    {
        // Null means the engine has no notion of a role, not that the session has no role.
        return Task.FromResult<string>(null);
    }

    /// <summary>
    /// Rewrites the database portion of a connection string. Engines differ in
    /// which key names the bound database, so the caller names the preferred
    /// key and the fallback (see <see cref="DatabaseConnectionStringKeys"/> for
    /// the per-engine choice); the database is replaced under whichever already
    /// names it, preferring the preferred key, else the preferred is added.
    /// </summary>
    protected static string RewriteDatabaseInConnectionString(
        string connectionString,
        string newDatabase,
        string preferredKey,
        string fallbackKey
    )
    {
        return DatabaseCatalogConnectionString.RewriteDatabase(
            connectionString,
            newDatabase,
            preferredKey,
            fallbackKey
        );
    }

    /// <summary>
    /// idPattern is inserted raw, so it must be a valid regex fragment. Its own capturing groups
    /// shift the group numbers of the three name parts.
    /// </summary>
    protected static Regex BuildThreePartNameRegex(string idPattern)
    {
        return new Regex($"({idPattern})\\.({idPattern})\\.({idPattern})", RegexOptions.Compiled);
    }

    /// <summary>
    /// Without anchors this also matches the first two parts of a three-part name, so callers try
    /// the three-part regex first when both apply.
    /// </summary>
    protected static Regex BuildTwoPartNameRegex(string idPattern)
    {
        return new Regex($"({idPattern})\\.({idPattern})", RegexOptions.Compiled);
    }
}
