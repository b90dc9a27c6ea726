/*
 * Creates and reads data-migration workflows kept in a Snowflake metadata schema, using the
 * database, schema, table and view names supplied by the base class. Each method gets an executor
 * from the shared provider with the base class's connection string. CreateWorkflow inserts one
 * workflow row. The read methods query per-workflow views by workflow ID and map each row into a
 * result object. WaitForProgressViewToBeReady polls until the progress view exists, so callers can
 * run it before reading progress. The error and example-error readers log failures at debug level
 * and return empty lists; the partition-progress reader lets failures propagate.
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

public class SnowflakeCloudDataMigrationOperations : SnowflakeWorkflowOperationsBase,
    Abstractions.Operations.ICloudDataMigrationOperations
{
    /// <summary>
    /// Schema version written when the configuration DTO carries none; CreateWorkflow applies it
    /// through `??`.
    /// </summary>
    private const string DefaultSchemaVersion = "1.0";
    public SnowflakeCloudDataMigrationOperations(IExecutorProvider executorProvider,
        ILogger<SnowflakeCloudDataMigrationOperations> logger)
        : base(executorProvider, logger)
    {
    }

    /// <summary>
    /// Virtual, so a subclass can change it. The value is written as WORKFLOW_TYPE on insert and
    /// used as the list filter, so workflows created under one type are listed only under that
    /// type.
    /// </summary>
    protected virtual string WorkflowType => "data-migration";

    public async Task CreateWorkflow(string workflowName, string sourcePlatformId, CloudDataMigrationConfigDto workflowConfiguration, CancellationToken cancellationToken = default)
    {
        Logger.LogInformation("Creating Data Migration workflow");

        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        var affinity = workflowConfiguration.Affinity;

        var workflowConfigurationVersion = workflowConfiguration.SchemaVersion ?? DefaultSchemaVersion;
        var workflowConfigurationJson = workflowConfiguration.ToWorkflowConfigurationJson();
        // Returns a column-list fragment and a matching value fragment. They are spliced in right
        // after AFFINITY and its `?` placeholder, so the extra column and its value stay in the
        // same position in both lists.
        var (sourceConvByFileColumn, sourceConvByFileColumnValue) = await GetMetadataModelVersionInsertSqlAsync(executor);

        // The five `?` placeholders take, in order, the workflow name, source platform, schema
        // version, configuration JSON and affinity. The dictionary below lists its entries in that
        // same order. The workflow type, stage names and initiator ID are interpolated into the
        // SQL text rather than bound as parameters.
        var insertSql = $@"     INSERT INTO {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName}(
         NAME,
         WORKFLOW_TYPE,
         SOURCE_PLATFORM,
         TARGET_CLOUD_TYPE,
         TARGET_CLOUD_STAGE_NAME,
         TARGET_CLOUD_URL,
         SCHEMA_VERSION,
         INITIATOR_ID,
         CONFIGURATION,
         AFFINITY{sourceConvByFileColumn}
     )
     SELECT
         ?,
         '{WorkflowType}',
         ?,
         '{DefaultTargetCloudStageName}',
         '@{SnowConvertAiDatabaseName}.{SchemaName}.{TaskResultsStageName}',
         '{""}',
         ?,
         '{WorkflowInitiatorId}',
         PARSE_JSON(?),
         ?{sourceConvByFileColumnValue}
     ;";

        var createdId = (await executor.ExecuteScalarAsync<long>(insertSql, new Dictionary<string, object>
        {
            ["a_workflow_name"] = workflowName,
            ["b_source_platform"] = sourcePlatformId,
            ["c_schema_version"] = workflowConfigurationVersion,
            ["d_config_json"] = workflowConfigurationJson,
            ["e_affinity"] = !string.IsNullOrEmpty(affinity) ? affinity : DBNull.Value
        }));
    }

    /// <summary>
    /// Returns null when no status is found for the ID. Otherwise it wraps the status with the name
    /// the caller passed; the name is not read from the database.
    /// </summary>
    public async Task<DataMigrationWorkflow?> GetWorkflowStateAsync(long workflowId, string workflowName)
    {
        var status = await GetWorkflowStatusAsync(workflowId);
        return status == null ? null : new DataMigrationWorkflow(workflowName, status);
    }

    /// <summary>
    /// Delegates to the base lister with this class's WorkflowType, so only workflows of that type
    /// come back, at most `limit` of them (20 by default).
    /// </summary>
    public Task<List<WorkflowListItem>> ListWorkflowsAsync(
        string? statusFilter = null,
        int limit = 20,
        string? affinityFilter = null)
        => ListWorkflowsByTypeAsync(WorkflowType, statusFilter, limit, affinityFilter);

    public Task WaitForProgressViewToBeReady(CancellationToken? cancellationToken = default)
    {
        var token = cancellationToken ?? CancellationToken.None;
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        // The readiness wait is capped at eight minutes; WaitAsync throws TimeoutException after
        // that, or cancels when the token fires. A null token means the wait can only end by
        // readiness or the timeout. The polling loop is cancelled when the wait ends.
        return WaitBoundedAsync(
            pollingToken => WaitForResourceToBeReady(executor, ViewResourceType, ProgressViewName, pollingToken),
            TimeSpan.FromMinutes(8),
            token);
    }

    /// <summary>
    /// Unlike the two readers below, this method has no try/catch, so a failing query (for example,
    /// before the progress view exists) throws to the caller.
    /// </summary>
    public async Task<List<TablePartitionProgress>> GetTablePartitionProgressAsync(long workflowId)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        var sql = $@"SELECT
    TABLE_NAME,
    HAS_BEEN_PREPROCESSED,
    TOTAL_PARTITIONS,
    PARTITIONS_IN_EXTRACTION_PHASE,
    PARTITIONS_IN_LOADING_PHASE,
    LOADED_PARTITIONS,
    FAILED_PARTITIONS,
FROM {SnowConvertAiDatabaseName}.{SchemaName}.TABLE_PROGRESS AS TP
WHERE TP.WORKFLOW_ID = ?;";
        // The single `?` is bound from the one dictionary entry; only its value matters for the
        // positional placeholder.
        var results = await executor.ExecuteQueryAsync(sql, new Dictionary<string, object>
        {
            ["@workflowId"] = workflowId
        });

        // One object per returned row, in the order the query returns them, since there is no
        // ORDER BY. A null count becomes 0 through `?? 0`, and a null preprocessed flag reads as
        // false in Convert.ToBoolean.
        return results.Select(row => new TablePartitionProgress
        {
            TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
            HasBeenPreprocessed = Convert.ToBoolean(row["HAS_BEEN_PREPROCESSED"]),
            TotalPartitions = Convert.ToInt32(row["TOTAL_PARTITIONS"] ?? 0),
            PartitionsInExtractionPhase = Convert.ToInt32(row["PARTITIONS_IN_EXTRACTION_PHASE"] ?? 0),
            PartitionsInLoadingPhase = Convert.ToInt32(row["PARTITIONS_IN_LOADING_PHASE"] ?? 0),
            LoadedPartitions = Convert.ToInt32(row["LOADED_PARTITIONS"] ?? 0),
            FailedPartitions = Convert.ToInt32(row["FAILED_PARTITIONS"] ?? 0),
        }).ToList();
    }

    public async Task<List<DataMigrationErrorRow>> GetDataMigrationErrorsAsync(long workflowId)
    {
        try
        {
            var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
            var sql = $@"SELECT
    E.TABLE_NAME,
    E.PARTITION_NUMBER,
    E.PARTITION_MIN_VALUE,
    E.PARTITION_MAX_VALUE,
    E.PARTITION_ROWS,
    E.TASK_NAME,
    E.TASK_START_TIME,
    E.TASK_END_TIME,
    E.LAST_ERROR_MESSAGE
FROM {SnowConvertAiDatabaseName}.{SchemaName}.DATA_MIGRATION_ERROR AS E
WHERE E.WORKFLOW_ID = ?;";
            var results = await executor.ExecuteQueryAsync(sql, new Dictionary<string, object>
            {
                ["@workflowId"] = workflowId
            });

            // Optional columns stay null when the row value is null instead of defaulting to 0.
            // For example, an error row with no partition gives null PartitionNumber,
            // PartitionRows and bounds, but still has a TableName (empty string if null).
            return results.Select(row => new DataMigrationErrorRow
            {
                TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
                PartitionNumber = row["PARTITION_NUMBER"] != null ? Convert.ToInt32(row["PARTITION_NUMBER"]) : null,
                PartitionMinValue = row["PARTITION_MIN_VALUE"]?.ToString(),
                PartitionMaxValue = row["PARTITION_MAX_VALUE"]?.ToString(),
                PartitionRows = row["PARTITION_ROWS"] != null ? Convert.ToInt64(row["PARTITION_ROWS"]) : null,
                TaskName = row["TASK_NAME"]?.ToString(),
                TaskStartTime = row["TASK_START_TIME"] != null ? Convert.ToDateTime(row["TASK_START_TIME"]) : null,
                TaskEndTime = row["TASK_END_TIME"] != null ? Convert.ToDateTime(row["TASK_END_TIME"]) : null,
                LastErrorMessage = row["LAST_ERROR_MESSAGE"]?.ToString(),
            }).ToList();
        }
        catch (Exception ex)
        {
            // Any failure, not only a missing view, ends here. Callers therefore see "no errors"
            // both when there are none and when the query could not run.
            Logger.LogDebug(ex, "DATA_MIGRATION_ERROR view query failed (view may not exist yet)");
            return new List<DataMigrationErrorRow>();
        }
    }

    /// <summary>
    /// Returns the same counts as GetTablePartitionProgressAsync plus one example error and one
    /// warning message per table, read from a different view.
    /// </summary>
    public async Task<List<TableProgressWithExampleErrorRow>> GetTableProgressWithExampleErrorsAsync(long workflowId)
    {
        try
        {
            var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
            var sql = $@"SELECT
    T.TABLE_NAME,
    T.HAS_BEEN_PREPROCESSED,
    T.TOTAL_PARTITIONS,
    T.PARTITIONS_IN_EXTRACTION_PHASE,
    T.PARTITIONS_IN_LOADING_PHASE,
    T.LOADED_PARTITIONS,
    T.FAILED_PARTITIONS,
    T.EXAMPLE_ERROR_MESSAGE,
    T.EXAMPLE_WARNING_MESSAGE
FROM {SnowConvertAiDatabaseName}.{SchemaName}.TABLE_PROGRESS_WITH_EXAMPLE_ERROR AS T
WHERE T.WORKFLOW_ID = ?;";
            var results = await executor.ExecuteQueryAsync(sql, new Dictionary<string, object>
            {
                ["@workflowId"] = workflowId
            });

            // Counts default to 0 when null and the flag to false, as in the partition-progress
            // mapping. The example messages stay null when absent.
            return results.Select(row => new TableProgressWithExampleErrorRow
            {
                TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
                HasBeenPreprocessed = Convert.ToBoolean(row["HAS_BEEN_PREPROCESSED"]),
                TotalPartitions = Convert.ToInt32(row["TOTAL_PARTITIONS"] ?? 0),
                PartitionsInExtractionPhase = Convert.ToInt32(row["PARTITIONS_IN_EXTRACTION_PHASE"] ?? 0),
                PartitionsInLoadingPhase = Convert.ToInt32(row["PARTITIONS_IN_LOADING_PHASE"] ?? 0),
                LoadedPartitions = Convert.ToInt32(row["LOADED_PARTITIONS"] ?? 0),
                FailedPartitions = Convert.ToInt32(row["FAILED_PARTITIONS"] ?? 0),
                ExampleErrorMessage = row["EXAMPLE_ERROR_MESSAGE"]?.ToString(),
                ExampleWarningMessage = row["EXAMPLE_WARNING_MESSAGE"]?.ToString(),
            }).ToList();
        }
        catch (Exception ex)
        {
            // Failures are logged at debug level and turned into an empty list, so an empty result
            // does not prove that the workflow has no tables.
            Logger.LogDebug(ex, "TABLE_PROGRESS_WITH_EXAMPLE_ERROR view query failed (view may not exist yet)");
            return new List<TableProgressWithExampleErrorRow>();
        }
    }
}
