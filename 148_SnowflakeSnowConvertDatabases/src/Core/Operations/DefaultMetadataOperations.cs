using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.DataMigrator.Core.DbExecutors;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;

namespace Snowflake.SnowConvert.Databases.Core.Operations;

/// <summary>
/// Base class that provides a standard implementation of the IMetadataOperations interface.
/// Any specialized source system needing to extract metadata from its source system
/// can extend this class and customize specific methods as needed.
/// </summary>
public abstract class DefaultMetadataOperations : OperationsContext, IMetadataOperations
{
    #region Configuration Constants

    /// <summary>
    /// The key name of the routine parameters.
    /// </summary>
    private const string ParametersKey = "parameters";

    #endregion

    #region Fields

    /// <summary>
    /// The provider that manages parameterized queries for metadata operations.
    /// </summary>
    private readonly IQueryProvider _queryProvider;

    /// <summary>
    /// The provider responsible for creating and managing database connections and query executors.
    /// </summary>
    private readonly IExecutorProvider _executorProvider;

    /// <summary>
    /// The logger instance for logging operation details and errors.
    /// </summary>
    private readonly ILogger _logger;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance with the specified query and executor providers.
    /// </summary>
    /// <param name="queryProvider">The provider to get parameterized queries from.</param>
    /// <param name="executorProvider">The provider to create a new DbExecutor instance from.</param>
    /// <param name="logger">The logger instance for logging operation details and errors.</param>
    protected DefaultMetadataOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger logger)
    {
        _queryProvider = queryProvider;
        _executorProvider = executorProvider;
        _logger = logger;
    }

    #endregion

    #region IMetadataOperations Implementation

    /// <summary>
    /// Gets the set of object types that are supported by the operations.
    /// </summary>
    public IReadOnlySet<TopLevelObjectType> SupportedObjectTypes => _queryProvider.MetadataQueries.SupportedObjectTypes;

    /// <summary>
    /// Retrieves database metadata, optionally filtered by the database names.
    /// </summary>
    /// <param name="databaseFilters">The database names to filter the objects by. When null or empty, returns all databases. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of database objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetDatabasesAsync(List<string>? databaseFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetDatabasesQuery(databaseFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Database);
    }

    /// <summary>
    /// Retrieves a list of database metadata objects whose names match the specified filtering criteria.
    /// </summary>
    /// <param name="databaseFilterCriteria">The filtering criteria to apply when searching for databases. This value is used to determine which
    /// database objects are returned.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an enumerable collection of
    /// ObjectMetadataDto instances representing the databases that match the filter criteria.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetDatabasesWithFilterAsync(string databaseFilterCriteria)
    {
        var query = _queryProvider.MetadataQueries.GetDatabasesWithFilteringQuery(databaseFilterCriteria);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Database);
    }

    /// <summary>
    /// Retrieves schema metadata, optionally filtered by the database names.
    /// </summary>
    /// <param name="databaseFilters">The database names to filter the objects by. When null or empty, returns all schemas. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of schema objects.</returns>
    public virtual async Task<IEnumerable<ObjectMetadataDto>> GetSchemasAsync(List<string>? databaseFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetSchemasQuery(databaseFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Schema);
    }

    /// <summary>
    /// Retrieves table metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all tables. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of table objects.</returns>
    public virtual async Task<IEnumerable<ObjectMetadataDto>> GetTablesAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetTablesQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Table);
    }

    /// <summary>
    /// Retrieves view metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all views. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of view objects.</returns>
    public virtual async Task<IEnumerable<ObjectMetadataDto>> GetViewsAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetViewsQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.View);
    }

    /// <summary>
    /// Retrieves stage metadata, optionally filtered by the schema, database names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all stages. Otherwise returns only the matching object names.</param>
    /// <param name="databaseFilters">The database names to filter the objects by. When null or empty, returns all stages. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of stage objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetStagesAsync(List<string>? schemaFilters = null, List<string>? databaseFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetStagesQuery(schemaFilters, databaseFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Stage);
    }

    /// <summary>
    /// Retrieves materialized view metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all materialized views. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of materialized view objects.</returns>
    public virtual async Task<IEnumerable<ObjectMetadataDto>> GetMaterializedViewsAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetMaterializedViewsQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.MaterializedView);
    }

    /// <summary>
    /// Retrieves procedure metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all procedures. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of procedure objects.</returns>
    public virtual async Task<IEnumerable<ObjectMetadataDto>> GetProceduresAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetProceduresQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Procedure);
    }

    /// <summary>
    /// Retrieves function metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all functions. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of function objects.</returns>
    public virtual async Task<IEnumerable<ObjectMetadataDto>> GetFunctionsAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetFunctionsQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Function);
    }

    /// <summary>
    /// Retrieves sequence metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all sequences. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of sequence objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetSequencesAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetSequencesQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Sequence);
    }

    /// <summary>
    /// Retrieves table type metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all table types. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of table type objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetTableTypesAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetTableTypesQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.TableType);
    }

    /// <summary>
    /// Retrieves alias type metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all alias types. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of alias type objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetAliasTypesAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetAliasTypesQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.AliasType);
    }

    /// <summary>
    /// Retrieves trigger metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all triggers. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of trigger objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetTriggersAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetTriggersQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Trigger);
    }

    /// <summary>
    /// Retrieves macro metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all macros. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of macro objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetMacrosAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetMacrosQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Macro);
    }

    /// <summary>
    /// Retrieves package metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all packages. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of package objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetPackagesAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetPackagesQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Package);
    }

    /// <summary>
    /// Retrieves synonym metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all synonyms. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of synonym objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetSynonymsAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetSynonymsQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.Synonym);
    }

    /// <summary>
    /// Retrieves user-defined type metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all user-defined types. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of user-defined type objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetUserTypesAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetUserTypesQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.UserType);
    }

    /// <summary>
    /// Retrieves join index metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all join indexes. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of join index objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetJoinIndexesAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetJoinIndexesQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.JoinIndex);
    }

    /// <summary>
    /// Retrieves external table metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all external tables. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of external table objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetExternalTablesAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetExternalTablesQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.ExternalTable);
    }

    /// <summary>
    /// Retrieves external data source metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all external data sources. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of external data source objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetExternalDataSourcesAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetExternalDataSourcesQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.ExternalDataSource);
    }

    /// <summary>
    /// Retrieves file format metadata, optionally filtered by the schema names.
    /// </summary>
    /// <param name="schemaFilters">The schema names to filter the objects by. When null or empty, returns all file formats. Otherwise returns only the matching object names.</param>
    /// <returns>A task that returns the collection of file format objects.</returns>
    public async Task<IEnumerable<ObjectMetadataDto>> GetFileFormatsAsync(List<string>? schemaFilters = null)
    {
        var query = _queryProvider.MetadataQueries.GetFileFormatsQuery(schemaFilters);
        return await ExecuteMetadataQueryAsync(query, TopLevelObjectType.FileFormat);
    }

    /// <summary>
    /// Executes a metadata query and converts the results to ObjectMetadataDto objects.
    /// </summary>
    /// <param name="query">The metadata query to execute.</param>
    /// <param name="objectType">The object type for the results.</param>
    /// <returns>A task that returns the collection of metadata objects.</returns>
    private async Task<IEnumerable<ObjectMetadataDto>> ExecuteMetadataQueryAsync(ParameterizedQuery query, TopLevelObjectType objectType)
    {
        // Cancellation is checked before any connection is asked for, so a cancelled run does not
        // open a connection. It is checked again after the executor is obtained and before the
        // query is sent.
        GetCancellationToken().ThrowIfCancellationRequested();

        // A provider returns an empty query for object types its source does not have. That gives
        // an empty result instead of an error and never touches the database.
        if (query.IsEmpty)
        {
            return [];
        }

        var executor = _executorProvider.GetOrCreateExecutorAsync(GetConnectionString());

        GetCancellationToken().ThrowIfCancellationRequested();

        var objectResults = await executor.ExecuteQuery(query.Query, query.Parameters);
        // Results are mapped through the virtual hook so derived classes can change the mapping
        // per source while the query and cancellation steps stay shared.
        return MapObjectsToDtosAsync(objectResults, objectType);
    }

    /// <summary>
    /// Converts the results collection into ObjectMetadataDto objects of the specified type.
    /// </summary>
    /// <param name="objectResults">The results to convert.</param>
    /// <param name="objectType">The object type to assign to each result.</param>
    /// <returns>A collection of converted metadata objects.</returns>
    protected virtual IEnumerable<ObjectMetadataDto> MapObjectsToDtosAsync(List<Dictionary<string, object>> objectResults, TopLevelObjectType objectType)
    {
        return MapToDtos(objectResults, objectType);
    }

    /// <summary>
    /// Maps query dictionary results that contain, at least, the 'name' key to local dto objects.
    /// </summary>
    /// <param name="results">The results of the query execution as a list of dictionaries.</param>
    /// <param name="objectType">The type of the objects to map.</param>
    /// <returns>An IEnumerable of mapped ObjectMetadataDto classes.</returns>
    private IEnumerable<ObjectMetadataDto> MapToDtos(List<Dictionary<string, object>> results, TopLevelObjectType objectType)
    {
        // A fresh list is not allocated when the query returned no rows; the shared empty array is
        // returned instead.
        if (results.Count == 0)
        {
            return Array.Empty<ObjectMetadataDto>();
        }

        var dtos = new List<ObjectMetadataDto>();

        foreach (var dictionary in results)
        {
            // Rows without a usable name are dropped with a warning instead of failing the whole
            // listing. The result can therefore hold fewer objects than the query returned.
            if (!TryGetValueCaseInsensitive(dictionary, "name", out var objectName) || objectName == null)
            {
                _logger.LogWarning("Expected key 'name' not found or null in result dictionary. Skipping entry.");
                continue;
            }

            var parameters = Array.Empty<string>();

            // Parameters are read only for procedures, functions and macros. For any other type a
            // "parameters" column is ignored and Parameters stays an empty array, never null.
            if ((objectType == TopLevelObjectType.Procedure || objectType == TopLevelObjectType.Function || objectType == TopLevelObjectType.Macro) &&
                TryGetValueCaseInsensitive(dictionary, ParametersKey, out var parametersValue) &&
                parametersValue != null)
            {
                var parametersString = parametersValue.ToString();
                if (!string.IsNullOrWhiteSpace(parametersString))
                {
                    // Split by ||| delimiter and trim whitespace from each parameter
                    parameters = parametersString.Split("|||", StringSplitOptions.RemoveEmptyEntries)
                        .Select(p => p.Trim())
                        .ToArray();
                }
            }

            var dto = new ObjectMetadataDto
            {
                Type = objectType,
                Name = objectName.ToString() ?? string.Empty,
                Parameters = parameters,
                ParentDatabase = TryGetValueCaseInsensitive(dictionary, "objex_parentdatabase", out var databaseValue) ? databaseValue?.ToString() : null,
                ParentSchema = TryGetValueCaseInsensitive(dictionary, "objex_parentschema", out var schemaValue) ? schemaValue?.ToString() : null
            };

            dtos.Add(dto);
        }

        return dtos;
    }

    /// <summary>
    /// Attempts to get a value from a dictionary using a case-insensitive key lookup.
    /// </summary>
    /// <param name="dictionary">The dictionary to search.</param>
    /// <param name="key">The key to find (case-insensitive).</param>
    /// <param name="value">The value if found.</param>
    /// <returns>True if the key was found, false otherwise.</returns>
    public static bool TryGetValueCaseInsensitive(Dictionary<string, object> dictionary, string key, out object? value)
    {
        // The out value is cleared first so it is defined on every path, including when no key
        // matches.
        value = null;

        // Find the key case-insensitively and get its value
        var foundEntry = dictionary.FirstOrDefault(kvp => string.Equals(kvp.Key, key, StringComparison.OrdinalIgnoreCase));

        // A miss comes back from FirstOrDefault as the default KeyValuePair, whose Key is null, so
        // a null or empty key is the only way to tell "not found" apart from a found entry whose
        // value is null. A found key with a null value still returns true and sets value to null,
        // so callers must check the value as well.
        if (!string.IsNullOrEmpty(foundEntry.Key))
        {
            value = foundEntry.Value;
            return true;
        }

        return false;
    }

    #endregion
}
