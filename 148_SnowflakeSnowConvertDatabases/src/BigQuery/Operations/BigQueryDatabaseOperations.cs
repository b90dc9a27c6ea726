/*
 * Checks that a BigQuery connection works by parsing the stored connection string, creating a
 * client and making one real API call. The outcome is reported as a MaybeError instead of an
 * exception. Every other operation comes unchanged from the default source-database operations,
 * which are constructed here with the BigQuery database type.
 */
using Google.Apis.Auth.OAuth2.Responses;
using Google.Cloud.BigQuery.V2;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.BigQuery.Utils;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvertDesktop.Common.Utils;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace Snowflake.SnowConvert.Databases.BigQuery.Operations;
public class BigQueryDatabaseOperations(
    IQueryProvider queryProvider,
    IExecutorProvider executorProvider,
    IMetadataOperations metadataOperations,
    IDataMigrationOperations dataMigrationOperations,
    IObjectDefinitionOperations objectDefinitionOperations,
    IDeploymentOperations deploymentOperations)
    : DefaultSourceDatabaseOperations(
        queryProvider,
        executorProvider,
        metadataOperations,
        dataMigrationOperations,
        objectDefinitionOperations,
        deploymentOperations,
        DbType.BigQuery)
{
    public override async Task<MaybeError<string>> TestConnectionAsync(CancellationToken ct = default)
    {
        try
        {
            var connectionInfo = BigQueryConnectionInfo.Parse(GetConnectionString());
            using var bigQueryClient = BigQueryClientFactory.Create(connectionInfo);

            // When the connection string pins a dataset, that dataset is fetched directly. A null
            // result becomes a failure naming both the dataset and the project.
            if (!string.IsNullOrWhiteSpace(connectionInfo.Dataset))
            {
                var dataset = await bigQueryClient.GetDatasetAsync(connectionInfo.Dataset, cancellationToken: ct);
                if (dataset is null)
                {
                    return MaybeError<string>.Failure(
                        $"Dataset '{connectionInfo.Dataset}' was not found in project '{connectionInfo.Project}'.");
                }
            }
            else
            {
                // With no pinned dataset, the loop stops after the first item, so it is the list
                // request itself that proves access. A project with no datasets yields no items
                // and still counts as success.
                await foreach (var _ in bigQueryClient.ListDatasetsAsync().WithCancellation(ct))
                {
                    break;
                }
            }

            return MaybeError<string>.NoError();
        }
        catch (Exception exception)
        {
            var message = ExceptionUtils.GetInnermostExceptionMessage(exception);
            return MaybeError<string>.Failure($"An error occurred while testing the BigQuery connection: {message}");
        }
    }
}
