/*
 * Narrows BigQuery metadata discovery to the dataset named in the connection string, when one is
 * set. Table, view, materialized view, procedure and function lookups pass their filters through
 * ResolveConnectionDatasetFilter and then delegate to the default query-based implementation.
 * Schema lookup with a pinned dataset skips the query: it asks the API for that dataset and
 * returns at most one schema, whose parent is the project. Without a pinned dataset, every path
 * falls back to the base behavior.
 */
using Google;
using Google.Cloud.BigQuery.V2;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.BigQuery.Utils;
using Snowflake.SnowConvert.Databases.Core.Operations;
using System.Net;
namespace Snowflake.SnowConvert.Databases.BigQuery.Operations;

public class BigQueryMetadataOperations(
    IQueryProvider queryProvider,
    IExecutorProvider executorProvider,
    ILogger<BigQueryMetadataOperations> logger) : DefaultMetadataOperations(queryProvider, executorProvider, logger)
{
    public override Task<IEnumerable<ObjectMetadataDto>> GetTablesAsync(List<string>? schemaFilters = null)
    {
        var resolvedSchemaFilters = ResolveConnectionDatasetFilter(schemaFilters);
        return base.GetTablesAsync(resolvedSchemaFilters);
    }

    public override Task<IEnumerable<ObjectMetadataDto>> GetViewsAsync(List<string>? schemaFilters = null)
    {
        var resolvedSchemaFilters = ResolveConnectionDatasetFilter(schemaFilters);
        return base.GetViewsAsync(resolvedSchemaFilters);
    }

    public override Task<IEnumerable<ObjectMetadataDto>> GetMaterializedViewsAsync(List<string>? schemaFilters = null)
    {
        var resolvedSchemaFilters = ResolveConnectionDatasetFilter(schemaFilters);
        return base.GetMaterializedViewsAsync(resolvedSchemaFilters);
    }

    public override Task<IEnumerable<ObjectMetadataDto>> GetProceduresAsync(List<string>? schemaFilters = null)
    {
        var resolvedSchemaFilters = ResolveConnectionDatasetFilter(schemaFilters);
        return base.GetProceduresAsync(resolvedSchemaFilters);
    }

    public override Task<IEnumerable<ObjectMetadataDto>> GetFunctionsAsync(List<string>? schemaFilters = null)
    {
        var resolvedSchemaFilters = ResolveConnectionDatasetFilter(schemaFilters);
        return base.GetFunctionsAsync(resolvedSchemaFilters);
    }

    /// <summary>
    /// The connection string is parsed again on every call. A blank Dataset counts as not pinned
    /// and goes to the base query.
    /// </summary>
    public override async Task<IEnumerable<ObjectMetadataDto>> GetSchemasAsync(List<string>? databaseFilters = null)
    {
        var connectionInfo = BigQueryConnectionInfo.Parse(GetConnectionString());
        if (!string.IsNullOrWhiteSpace(connectionInfo.Dataset))
        {
            return await GetSingleDatasetSchemaAsync(connectionInfo.Dataset, databaseFilters, connectionInfo);
        }

        return await base.GetSchemasAsync(databaseFilters);
    }

    /// <summary>
    /// Explicit filters always win. For example, ["sales"] comes back unchanged. A null or empty
    /// list becomes ["ds1"] when the connection pins ds1, and null otherwise, which the base treats
    /// as no filter.
    /// </summary>
    private List<string>? ResolveConnectionDatasetFilter(List<string>? schemaFilters)
    {
        if (schemaFilters is { Count: > 0 })
        {
            return schemaFilters;
        }

        var connectionInfo = BigQueryConnectionInfo.Parse(GetConnectionString());
        if (!string.IsNullOrWhiteSpace(connectionInfo.Dataset))
        {
            return [connectionInfo.Dataset];
        }

        return null;
    }

    private async Task<IEnumerable<ObjectMetadataDto>> GetSingleDatasetSchemaAsync(
        string datasetId,
        List<string>? databaseFilters,
        BigQueryConnectionInfo connectionInfo)
    {
        // The dataset id the API reports, or null when the dataset is not found, decides whether a
        // schema is returned.
        var resolvedDatasetId = await FetchPinnedDatasetIdAsync(connectionInfo, datasetId, GetCancellationToken());
        return ResolvePinnedDatasetSchemas(databaseFilters, connectionInfo, resolvedDatasetId);
    }

    /// <summary>
    /// This method is protected virtual so the API call can be replaced, while
    /// ResolvePinnedDatasetSchemas holds the decision logic.
    /// </summary>
    protected virtual async Task<string?> FetchPinnedDatasetIdAsync(
        BigQueryConnectionInfo connectionInfo,
        string datasetId,
        CancellationToken cancellationToken)
    {
        using var bigQueryClient = BigQueryClientFactory.Create(connectionInfo);
        try
        {
            var dataset = await bigQueryClient.GetDatasetAsync(datasetId, cancellationToken: cancellationToken);
            return dataset.Reference.DatasetId;
        }
        catch (GoogleApiException exception) when (exception.HttpStatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    /// <summary>
    /// Produces zero or one schema entry without any I/O. The database filters are matched against
    /// the project name case-insensitively, so ["MyProj"] accepts project "myproj" but ["other"]
    /// returns an empty result.
    /// </summary>
    internal static IEnumerable<ObjectMetadataDto> ResolvePinnedDatasetSchemas(
        List<string>? databaseFilters,
        BigQueryConnectionInfo connectionInfo,
        string? resolvedDatasetId)
    {
        if (databaseFilters is { Count: > 0 } &&
            !databaseFilters.Contains(connectionInfo.Project, StringComparer.OrdinalIgnoreCase))
        {
            return [];
        }

        // A missing dataset, passed in as null, gives an empty result rather than a schema with no
        // name.
        if (string.IsNullOrWhiteSpace(resolvedDatasetId))
        {
            return [];
        }

        return
        [
            new ObjectMetadataDto
            {
                Name = resolvedDatasetId,
                Type = TopLevelObjectType.Schema,
                ParentDatabase = connectionInfo.Project
            }
        ];
    }
}
