using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.DataMigrator.Core.DbExecutors;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Databases.Core.Operations;

/// <summary>
/// Base class that provides a standard implementation for extracting DDL from source systems.
/// This class handles the common workflow and delegates source-specific behavior to abstract methods.
/// The actual DDL construction logic is source-specific and must be implemented by derived classes.
/// </summary>
public abstract class DefaultObjectDefinitionOperations : OperationsContext, IObjectDefinitionOperations
{
    /// <summary>
    /// The provider that manages parameterized queries for object definition operations.
    /// </summary>
    protected readonly IQueryProvider QueryProvider;

    /// <summary>
    /// The provider responsible for creating and managing database connections and query executors.
    /// </summary>
    protected readonly IExecutorProvider ExecutorProvider;

    /// <summary>
    /// The logger instance for logging operation details and errors.
    /// </summary>
    protected readonly ILogger Logger;

    /// <summary>
    /// Determines whether the specified object type is supported by the current implementation.
    /// </summary>
    /// <param name="objectType">The type of object to evaluate for support.</param>
    /// <returns>True if the object type is supported; otherwise, false.</returns>
    public abstract bool SupportsObjectType(TopLevelObjectType objectType);

    /// <summary>
    /// Initializes a new instance of the <see cref="DefaultObjectDefinitionOperations "/> class.
    /// </summary>
    /// <remarks>This constructor is intended for use by derived classes to provide query execution, connection
    /// management, and logging capabilities. All parameters must be non-null to ensure proper
    /// operation.</remarks>
    /// <param name="queryProvider">The query provider responsible for retrieving parameterized queries and managing database connections.</param>
    /// <param name="executorProvider">The provider responsible for creating and managing database connections and query executors.</param>
    /// <param name="logger">The logger instance used to record operational details and errors during operations.</param>
    protected DefaultObjectDefinitionOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger logger)
    {
        QueryProvider = queryProvider;
        ExecutorProvider = executorProvider;
        Logger = logger;
    }

    /// <summary>
    /// Optionally transforms the source system DDL statement into a standard format.
    /// </summary>
    /// <param name="ddlStatement">The raw DDL statement returned by executing the query returned by <see cref="GetParameterizedQueriesForObject"/> </param>
    /// <param name="objectSelector">The object selector containing metadata about the object being processed.</param>
    /// <returns>
    /// A potentially transformed DDL statement in a standard format.
    /// The default implementation returns the original DDL unchanged.
    /// Derived classes can override this method to implement transformations like:
    /// adding comments, converting syntax, adding metadata, etc.
    /// </returns>
    public virtual string FormatDdlStatement(string ddlStatement, ObjectSelector objectSelector)
    {
        return ddlStatement;
    }

    /// <summary>
    /// Gets the DDL statement for the specified object.
    /// </summary>
    /// <param name="objectSelector">
    /// An object containing the name of the database, schema, and object.
    /// WildCards are not allowed
    /// </param>
    /// <returns>
    /// Returns an object <see cref="ObjectDefinitionInternalResult"/> containing the query, result (bool), and error message, if any
    /// </returns>
    public async Task<ObjectDefinitionInternalResult> GetObjectDefinitionAsync(ObjectSelector objectSelector)
    {
        try
        {
            // Unsupported types are turned into a failed result rather than an exception, so a
            // batch of extractions can continue past them.
            if (!SupportsObjectType(objectSelector.ObjectType))
            {
                return CreateErrorResult(objectSelector, $"Object type '{objectSelector.ObjectType}' is not supported for DDL extraction");
            }

            var queries = GetParameterizedQueriesForObject(objectSelector).ToList();
            // A supported type can still have no queries, for example when the switch falls to its
            // default case. That is reported separately from a type that is not supported.
            if (queries.Count == 0)
            {
                return CreateErrorResult(objectSelector, $"Object type '{objectSelector.ObjectType}' doesn't have any queries for DDL extraction");
            }

            // Execute all queries in the list to build the complete DDL
            var ddlParts = await ExecuteQueriesAndCollectDdlPartsAsync(queries, objectSelector);

            if (ddlParts.Count == 0)
            {
                return CreateErrorResult(objectSelector, "No DDL returned from database");
            }

            // Combine all DDL parts - join with newlines to create the complete DDL
            var completeDdl = string.Join("\n", ddlParts);

            // Formatting runs once on the joined text, not on each part, so overrides see the
            // whole definition.
            completeDdl = FormatDdlStatement(completeDdl, objectSelector);

            return new ObjectDefinitionInternalResult
            {
                ObjectSelector = objectSelector,
                DdlStatement = completeDdl,
                Success = true,
            };
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to extract DDL for {ObjectType} '{ObjectName}'", objectSelector.ObjectType, objectSelector.ObjectName);
            return CreateErrorResult(objectSelector, ex.Message);
        }
    }

    /// <summary>
    /// Executes all provided queries and collects the DDL parts from their results.
    /// </summary>
    /// <param name="queries">The queries to execute.</param>
    /// <param name="objectSelector">The object selector containing metadata about the object being processed.</param>
    /// <returns>A list of DDL parts collected from all queries.</returns>
    private async Task<List<string>> ExecuteQueriesAndCollectDdlPartsAsync(List<ParameterizedQuery> queries, ObjectSelector objectSelector)
    {
        var ddlParts = new List<string>();
        // One executor is obtained up front and shared by every query for this object.
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());

        for (int queryIndex = 0; queryIndex < queries.Count; queryIndex++)
        {
            // Cancellation is checked before each query and again after it returns, so a cancel
            // stops the loop between parts.
            GetCancellationToken().ThrowIfCancellationRequested();

            Logger.LogDebug(
                "Executing object definition query {QueryNumber} of {TotalQueries} for {ObjectType} '{ObjectName}'",
                queryIndex + 1,
                queries.Count,
                objectSelector.ObjectType,
                objectSelector.ObjectName);

            var query = queries[queryIndex];
            var result = await ExecuteObjectDefinitionQueryAsync(query, executor, objectSelector);

            GetCancellationToken().ThrowIfCancellationRequested();

            // An empty or null result means different things by position. On the first query it
            // ends the loop, because later parts cannot stand without the first. On any later
            // query the part is only skipped. Reordering the provider's queries would change which
            // one decides whether anything is returned.
            if (string.IsNullOrEmpty(result))
            {
                // If the first query returns no results, the object doesn't exist, so stop processing
                if (queryIndex == 0)
                {
                    // Breaking here leaves ddlParts empty, which the caller turns into the "No DDL
                    // returned from database" failure. Keep the first query as the one that proves
                    // the object exists.
                    break;
                }

                // For subsequent queries, treat empty results as optional parts of the DDL - skip them
                Logger.LogDebug("Query {QueryNumber} returned no results for {ObjectType} '{ObjectName}' - continuing", queryIndex + 1, objectSelector.ObjectType, objectSelector.ObjectName);
                // An optional part that comes back empty is left out, and the remaining queries
                // still run. For example, with three queries where the second returns nothing, the
                // DDL is part one and part three joined by a single newline.
                continue;
            }

            ddlParts.Add(result);
        }

        return ddlParts;
    }

    /// <summary>
    /// Executes the provided query and retrieves the resulting DDL string using the specified database executor.
    /// </summary>
    /// <param name="query">The parameterized query used to retrieve the DDL statement.</param>
    /// <param name="executor">The database executor responsible for executing the query.</param>
    /// <returns>A string containing the DDL statement returned by the query.</returns>
    protected virtual Task<string> ExecuteObjectDefinitionQuery(ParameterizedQuery query, IDbExecutor executor)
    {
        return executor.ExecuteScalarAsync<string>(query.Query, query.Parameters);
    }

    /// <summary>
    /// Executes the specified object definition query using the provided database executor and returns the
    /// resulting SQL string asynchronously.
    /// </summary>
    /// <param name="query">The parameterized query that retrieves the SQL definition for the object.</param>
    /// <param name="executor">The database executor responsible for running the query against the target database.</param>
    /// <param name="objectSelector">The selector identifying the database object for which the definition will be retrieved.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the SQL definition for the
    /// specified object as a string.</returns>
    protected virtual Task<string> ExecuteObjectDefinitionQueryAsync(ParameterizedQuery query, IDbExecutor executor, ObjectSelector objectSelector)
    {
        // This hook receives the selector, so a derived class can choose how to run a query per
        // object. The default ignores the selector and reads a single scalar value.
        return ExecuteObjectDefinitionQuery(query, executor);
    }

    /// <summary>
    /// Executes a parameterized query and returns the concatenated DDL statement from its result set.
    /// </summary>
    /// <remarks>This method is typically used to extract DDL (Data Definition Language) statements from the
    /// result of a query. If the query returns no rows or the first row is empty, the method returns null. The first
    /// non-null value of each row is concatenated, each followed by a newline character.</remarks>
    /// <param name="query">The parameterized query to execute, containing the SQL statement and its parameters.</param>
    /// <param name="executor">The database executor used to run the query against the target database.</param>
    /// <returns>A string containing the concatenated DDL statement from the first value of each row of the query result, or null if no result
    /// is returned.</returns>
    protected async Task<string?> ExecuteObjectDefinitionQueryFromMultiRowDdl(ParameterizedQuery query, IDbExecutor executor)
    {
        var result = await executor.ExecuteQueryAsync(query.Query, query.Parameters);

        // Null is returned both for no rows and for a first row with no columns. Later rows are
        // never inspected when the first row is empty, and a null here is read by the loop that
        // collects parts as a missing part.
        if (result.Count == 0 || result[0].Count == 0)
        {
            return null;
        }

        var ddlStatement = new StringBuilder();

        // Only the first value of each row is used. Which column that is depends on the
        // dictionary's enumeration order, so the query should select the DDL text as its first
        // column. A row with no columns would make First throw, and that exception ends up in the
        // caller's catch.
        foreach (var row in result.Select((row => row.Values.First())))
        {
            if (row == null)
            {
                Logger.LogWarning("Expected DDL line to be non-null, but found null. Skipping this line.");
                continue;
            }
            // AppendLine adds Environment.NewLine after every line, including the last. Rows
            // "CREATE TABLE t (" and ")" therefore give "CREATE TABLE t (" + newline + ")" +
            // newline. On some platforms that line break is "\r\n", unlike the "\n" used to join
            // parts.
            ddlStatement.AppendLine(row.ToString());
        }

        return ddlStatement.ToString();
    }

    /// <summary>
    /// Gets the appropriate DDL query for the specified object type.
    /// </summary>
    /// <param name="objectSelector">An object containing the name of the database, schema, and object.</param>
    /// <returns>The parameterized queries that retrieve the DDL for the specified object.</returns>
    protected virtual IEnumerable<ParameterizedQuery> GetParameterizedQueriesForObject(ObjectSelector objectSelector)
    {
        // Types not listed here yield no queries, and GetObjectDefinitionAsync reports that as a
        // failure. A new object type needs a case added here as well as in SupportsObjectType.
        return objectSelector.ObjectType switch
        {
            TopLevelObjectType.Database => QueryProvider.ObjectDefinitionQueries.GetDatabaseDefinitionQuery(objectSelector),
            TopLevelObjectType.Schema => QueryProvider.ObjectDefinitionQueries.GetSchemaDefinitionQuery(objectSelector),
            TopLevelObjectType.Table => QueryProvider.ObjectDefinitionQueries.GetTableDefinitionQuery(objectSelector),
            TopLevelObjectType.View => QueryProvider.ObjectDefinitionQueries.GetViewDefinitionQuery(objectSelector),
            TopLevelObjectType.MaterializedView => QueryProvider.ObjectDefinitionQueries.GetMaterializedViewDefinitionQueries(objectSelector),
            TopLevelObjectType.Procedure => QueryProvider.ObjectDefinitionQueries.GetProcedureDefinitionQuery(objectSelector),
            TopLevelObjectType.Function => QueryProvider.ObjectDefinitionQueries.GetFunctionDefinitionQuery(objectSelector),
            TopLevelObjectType.Sequence => QueryProvider.ObjectDefinitionQueries.GetSequenceDefinitionQuery(objectSelector),
            TopLevelObjectType.TableType => QueryProvider.ObjectDefinitionQueries.GetTableTypeDefinitionQuery(objectSelector),
            TopLevelObjectType.AliasType => QueryProvider.ObjectDefinitionQueries.GetAliasTypeDefinitionQuery(objectSelector),
            TopLevelObjectType.Trigger => QueryProvider.ObjectDefinitionQueries.GetTriggerDefinitionQuery(objectSelector),
            TopLevelObjectType.Macro => QueryProvider.ObjectDefinitionQueries.GetMacroDefinitionQuery(objectSelector),
            TopLevelObjectType.Package => QueryProvider.ObjectDefinitionQueries.GetPackageDefinitionQuery(objectSelector),
            TopLevelObjectType.Synonym => QueryProvider.ObjectDefinitionQueries.GetSynonymDefinitionQuery(objectSelector),
            TopLevelObjectType.UserType => QueryProvider.ObjectDefinitionQueries.GetUserTypeDefinitionQuery(objectSelector),
            TopLevelObjectType.JoinIndex => QueryProvider.ObjectDefinitionQueries.GetJoinIndexDefinitionQuery(objectSelector),
            TopLevelObjectType.ExternalTable => QueryProvider.ObjectDefinitionQueries.GetExternalTableDefinitionQuery(objectSelector),
            TopLevelObjectType.ExternalDataSource => QueryProvider.ObjectDefinitionQueries.GetExternalDataSourceDefinitionQuery(objectSelector),
            TopLevelObjectType.FileFormat => QueryProvider.ObjectDefinitionQueries.GetFileFormatDefinitionQuery(objectSelector),
            _ => Array.Empty<ParameterizedQuery>()
        };
    }

    /// <summary>
    /// Creates an error result with the appropriate message.
    /// </summary>
    /// <param name="objectSelector">An object containing the name of the database, schema, and object.</param>
    /// <param name="errorMessage">The error message describing what went wrong.</param>
    /// <returns>An ObjectDefinitionInternalResult indicating failure.</returns>
    private static ObjectDefinitionInternalResult CreateErrorResult(ObjectSelector objectSelector, string errorMessage)
    {
        // Failed results carry an empty string instead of null for the DDL, so consumers can read
        // DdlStatement without a null check.
        return new ObjectDefinitionInternalResult
        {
            ObjectSelector = objectSelector,
            DdlStatement = "",
            Success = false,
            ErrorMessage = errorMessage
        };
    }
}
