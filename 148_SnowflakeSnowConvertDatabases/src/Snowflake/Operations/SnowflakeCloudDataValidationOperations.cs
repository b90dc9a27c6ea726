/*
 * Creates data-validation and re-validation workflow rows in Snowflake and reads back their
 * per-table progress and results. A re-validation request follows a fixed order of checks. It
 * resolves the named parent to an ID and requires that parent to be in a finished state. It then
 * walks down the re-validation chain to the latest link, copies that link's configuration with a
 * schema-recheck flag, inserts the child row and reads the new row back by name. The result
 * readers filter tables and views by workflow ID and map each row into a DTO, turning missing or
 * DBNull values into null, zero or false. The row summary reader chooses one of two queries
 * depending on whether a counts view exists, and it remembers that answer for the life of the
 * instance. The two streaming readers require an executor that implements IDbStreamExecutor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common;
using Newtonsoft.Json.Linq;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

public class SnowflakeCloudDataValidationOperations : SnowflakeWorkflowOperationsBase, ICloudDataValidationOperations
{
    /// <summary>
    /// Written as a quoted literal into SCHEMA_VERSION on both insert paths.
    /// </summary>
    private const string DefaultSchemaVersion = "1.0";
    private const string DataValidationWorkflowType = "data-validation";
    private const string RevalidationWorkflowType = "data-re-validate";

    /// <summary>
    /// The comparison ignores case, so a stored type such as "DATA-VALIDATION" still passes the
    /// parent type check in FetchParentWorkflowAsync.
    /// </summary>
    private static readonly HashSet<string> AllowedParentWorkflowTypes = new(
        new[] { DataValidationWorkflowType, RevalidationWorkflowType },
        StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Holds one WORKFLOW row as read by FetchParentWorkflowAsync. Only Affinity may be null; the
    /// other text columns fall back to empty text, and ConfigurationJson falls back to "{}".
    /// </summary>
    private sealed record ParentWorkflowRow(
        long Id,
        string Name,
        string WorkflowType,
        string SourcePlatform,
        string ConfigurationJson,
        string? Affinity,
        string Status);
    /// <summary>
    /// Result tables and views read by the Get and Stream methods. All of them live under
    /// DataValidationSchemaName rather than the workflow schema.
    /// </summary>
    private const string SchemaValidationResultsTableName = "SCHEMA_VALIDATION_RESULTS";
    private const string MetricsValidationResultsTableName = "METRICS_VALIDATION_RESULTS";
    private const string RowValidationSummaryTableName = "ROW_VALIDATION_SUMMARY";
    private const string RowValidationTableCountsViewName = "ROW_VALIDATION_TABLE_COUNTS";
    private const string TableMetadataTableName = "TABLE_METADATA";
    private const string RowValidationResultsTableName = "ROW_VALIDATION_RESULTS";
    private const string CellValidationResultsTableName = "CELL_VALIDATION_RESULTS";
    private const string DataValidationErrorViewName = "DATA_VALIDATION_ERROR";

    /// <summary>
    /// Starts as null and is filled by the first call to RowValidationTableCountsViewExistsAsync.
    /// After that this instance never checks again, so a view created later stays unseen until a
    /// new instance is made.
    /// </summary>
    private bool? _rowValidationTableCountsViewExists;

    /// <summary>
    /// Exact, case-sensitive status values matched by ParseTableStatus against the
    /// VALIDATION_STATUS column.
    /// </summary>
    private const string TableStatusValid = "VALID";
    private const string TableStatusInvalid = "INVALID";
    private const string TableStatusExecutionError = "EXECUTION_ERROR";
    private const string TableStatusInProgress = "IN_PROGRESS";
    private const string TableStatusWaitingEval = "WAITING_EVAL";
    private const string TableStatusPending = "PENDING";
    private const string TableStatusCancelled = "CANCELLED";

    public SnowflakeCloudDataValidationOperations(
        Abstractions.IExecutorProvider executorProvider,
        ILogger<SnowflakeCloudDataValidationOperations> logger)
        : base(executorProvider, logger)
    {
    }

    /// <summary>
    /// The schema that holds the validation results. It is separate from SchemaName, which holds
    /// the workflow table.
    /// </summary>
    private static string DataValidationSchemaName => global::Snowflake.SnowConvertDesktop.Common.Constants.SnowConvertMetadata.ValidationSchema;

    /// <summary>
    /// Virtual so that a subclass can change both the type that CreateWorkflow writes and the type
    /// that ListWorkflowsAsync filters on, while keeping the two in step.
    /// </summary>
    protected virtual string WorkflowType => DataValidationWorkflowType;

    public async Task CreateWorkflow(
        string workflowName,
        CloudDataValidationConfigDto workflowConfiguration,
        CancellationToken cancellationToken = default)
    {
        Logger.LogInformation("Creating Data Validation workflow");

        // The same executor is used for the metadata-version lookup and for the insert.
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        var affinity = workflowConfiguration.Affinity;
        var configJson = workflowConfiguration.ToWorkflowConfigurationJson();
        // Returns two SQL fragments that are appended after AFFINITY in the column list and in the
        // SELECT list. They come as a pair, so the columns and values stay aligned.
        var (modelVersionColumnsSql, modelVersionValuesSql) = await GetMetadataModelVersionInsertSqlAsync(executor);

        // The type, schema version and initiator are string literals placed directly in the SQL
        // text. Only the name, platform, configuration and affinity are bound to the four ?
        // markers.
        var insertWorkflowQuery = $@" INSERT INTO {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName}(
     NAME,
     WORKFLOW_TYPE,
     SOURCE_PLATFORM,
     SCHEMA_VERSION,
     INITIATOR_ID,
     CONFIGURATION,
     AFFINITY{modelVersionColumnsSql}
 )
 SELECT
     ?,
     '{WorkflowType}',
     ?,
     '{DefaultSchemaVersion}',
     '{WorkflowInitiatorId}',
     PARSE_JSON(?),
     ?{modelVersionValuesSql}
 ;";

        // The a_ to d_ prefixes follow the order of the ? markers. An empty or null affinity is
        // sent as DBNull, so the column stores SQL NULL and not an empty string.
        await executor.ExecuteScalarAsync<long>(insertWorkflowQuery,
            new Dictionary<string, object>
            {
                {"a_workflow_name", workflowName},
                {"b_source_platform", workflowConfiguration.SourcePlatform},
                {"c_config_json", configJson},
                {"d_affinity", string.IsNullOrEmpty(affinity) ? DBNull.Value : affinity}
            });
    }

    /// <summary>
    /// Returns a failure Result for a blank name, an unknown name, an unfinished parent, a wrong
    /// parent type or a chain that cannot be resolved. An InvalidOperationException escapes only
    /// when the inserted row cannot be read back.
    /// </summary>
    public async Task<Result<RevalidationWorkflowResult>> CreateRevalidationWorkflowAsync(
        string parentWorkflowName,
        string? revalidationWorkflowName = null,
        bool recheckSchema = false,
        CancellationToken cancellationToken = default)
    {
        // A null, empty or whitespace name fails here, before any database call. A null name is
        // reported as empty text.
        if (string.IsNullOrWhiteSpace(parentWorkflowName))
        {
            return Result<RevalidationWorkflowResult>.Failure(
                "CDV0011",
                ("workflowName", parentWorkflowName ?? string.Empty));
        }

        // Trimming lets "  ORDERS_CHECK " resolve to the workflow named "ORDERS_CHECK". The
        // trimmed name is also the one used in all later messages.
        var normalizedWorkflowName = parentWorkflowName.Trim();
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());

        var parentIdResult = await RequireWorkflowIdByNameAsync(normalizedWorkflowName);
        if (!parentIdResult.TryRead(out var workflowId, out var parentIdError))
        {
            return Result<RevalidationWorkflowResult>.Failure(parentIdError);
        }

        Logger.LogInformation(
            "Creating data re-validation workflow from parent '{ParentWorkflowName}' (ID {ParentWorkflowId})",
            normalizedWorkflowName,
            workflowId);

        // The status check runs on the workflow the caller named, not on the latest link of the
        // chain that is resolved next.
        var finishedResult = await EnsureParentWorkflowFinishedAsync(
            executor,
            workflowId,
            normalizedWorkflowName);

        if (!finishedResult.Ok)
        {
            return Result<RevalidationWorkflowResult>.Failure(finishedResult.Error);
        }

        // For example, if the named workflow 10 already has a re-validation child 14, the resolver
        // may return 14, and the new child is then attached to 14 instead of 10.
        var effectiveParentResult = ResolveEffectiveParentId(executor, workflowId);
        if (!effectiveParentResult.TryRead(out var effectiveParentId, out var chainError))
        {
            return Result<RevalidationWorkflowResult>.Failure(chainError);
        }

        // Configuration, platform, affinity and the default child name all come from the resolved
        // link, not from the workflow the caller named.
        var parentResult = await FetchParentWorkflowAsync(executor, effectiveParentId, normalizedWorkflowName);
        if (!parentResult.TryRead(out var parent, out var fetchError))
        {
            return Result<RevalidationWorkflowResult>.Failure(fetchError);
        }

        // With no explicit name, a parent named "ORDERS_CHECK" gives
        // "REVALIDATION_OF_ORDERS_CHECK". Re-validating that child in turn gives
        // "REVALIDATION_OF_REVALIDATION_OF_ORDERS_CHECK".
        var childName = string.IsNullOrWhiteSpace(revalidationWorkflowName)
            ? $"REVALIDATION_OF_{parent.Name}"
            : revalidationWorkflowName.Trim();

        var (modelVersionColumnsSql, modelVersionValuesSql) = await GetMetadataModelVersionInsertSqlAsync(executor);

        // Unlike CreateWorkflow, this insert also fills the target-cloud columns with fixed
        // values. The stage is the TASK_RESULTS stage in the workflow schema, the URL is an empty
        // literal, and the row links to its parent through PARENT_WORKFLOW_ID.
        var insertQuery = $@" INSERT INTO {SnowConvertAiDatabaseName}.{SchemaName}.WORKFLOW(
     NAME,
     WORKFLOW_TYPE,
     SOURCE_PLATFORM,
     TARGET_CLOUD_TYPE,
     TARGET_CLOUD_STAGE_NAME,
     TARGET_CLOUD_URL,
     SCHEMA_VERSION,
     INITIATOR_ID,
     CONFIGURATION,
     AFFINITY,
     PARENT_WORKFLOW_ID{modelVersionColumnsSql}
 )
 SELECT
     ?,
     '{RevalidationWorkflowType}',
     ?,
     'snowflake:stage',
     '@{SnowConvertAiDatabaseName}.{SchemaName}.TASK_RESULTS',
     '{string.Empty}',
     '{DefaultSchemaVersion}',
     'SnowConvertDesktop',
     PARSE_JSON(?),
     ?,
     ?{modelVersionValuesSql}
 ;";

        // The parent's configuration is copied with the recheck flag overwritten, so a child never
        // inherits the flag value stored on its parent.
        var configJson = ApplyRevalidationRecheckSchema(parent.ConfigurationJson, recheckSchema);

        // There are five bound values, e_ being the resolved parent ID. The scalar returned by the
        // insert is not used; the new ID comes from the lookup by name that follows.
        await executor.ExecuteScalarAsync<long>(insertQuery,
            new Dictionary<string, object>
            {
                {"a_child_name", childName},
                {"b_source_platform", parent.SourcePlatform},
                {"c_config_json", configJson},
                {"d_affinity", string.IsNullOrEmpty(parent.Affinity) ? DBNull.Value : parent.Affinity},
                {"e_parent_workflow_id", effectiveParentId}
            });

        // If several workflows share the child name, the lookup returns the one with the highest
        // ID.
        var (childId, createdName) = await FetchWorkflowIdentityByNameAsync(executor, childName);

        Logger.LogInformation(
            "Data re-validation workflow created: ID {RevalidationWorkflowId}, name {RevalidationWorkflowName}, effective parent {EffectiveParentId}",
            childId,
            createdName,
            effectiveParentId);

        // Both IDs are returned. workflowId is the workflow the caller named, and
        // effectiveParentId is the link the child was attached to.
        return Result<RevalidationWorkflowResult>.Success(new RevalidationWorkflowResult(
            workflowId,
            effectiveParentId,
            childId,
            createdName,
            parent.Affinity));
    }

    /// <summary>
    /// Parses the stored configuration and adds the revalidationRecheckSchema flag. For example,
    /// {"a":1} with true becomes {"a":1,"revalidationRecheckSchema":true}, written compactly. Blank
    /// input gives {"revalidationRecheckSchema":false} when the flag is false. JObject.Parse throws
    /// on text that is not a JSON object, such as an array.
    /// </summary>
    internal static string ApplyRevalidationRecheckSchema(string parentConfigJson, bool recheckSchema)
    {
        var configuration = string.IsNullOrWhiteSpace(parentConfigJson)
            ? new JObject()
            : JObject.Parse(parentConfigJson);
        configuration["revalidationRecheckSchema"] = recheckSchema;
        return configuration.ToString(Newtonsoft.Json.Formatting.None);
    }

    /// <summary>
    /// A blank name is not an error here; it returns success with a null affinity. Because the row
    /// goes through FetchParentWorkflowAsync, a workflow that is not a data-validation or
    /// re-validation type fails with its type error.
    /// </summary>
    public async Task<Result<string?>> GetWorkflowAffinityByNameAsync(
        string workflowName,
        CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(workflowName))
        {
            return Result<string?>.Success(null);
        }

        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        var normalizedWorkflowName = workflowName.Trim();
        var workflowIdResult = await RequireWorkflowIdByNameAsync(normalizedWorkflowName);
        if (!workflowIdResult.TryRead(out var workflowId, out var workflowIdError))
        {
            return Result<string?>.Failure(workflowIdError);
        }

        var parentResult = await FetchParentWorkflowAsync(executor, workflowId, normalizedWorkflowName);
        if (!parentResult.TryRead(out var workflow, out var workflowError))
        {
            return Result<string?>.Failure(workflowError);
        }

        // Reads the affinity of the named workflow itself, with no walk down the re-validation
        // chain.
        return Result<string?>.Success(workflow.Affinity);
    }

    /// <summary>
    /// Turns the nullable result of the ID lookup into a Result, using a not-found failure code
    /// that carries the workflow name.
    /// </summary>
    private async Task<Result<long>> RequireWorkflowIdByNameAsync(string workflowName)
    {
        var workflowId = await ResolveWorkflowIdAsync(workflowName);
        if (workflowId is null)
        {
            return Result<long>.Failure("CDV0012", ("workflowName", workflowName));
        }

        return Result<long>.Success(workflowId.Value);
    }

    /// <summary>
    /// Loads the row and passes its STATUS to WorkflowStatusValues.IsRevalidationReady. Any load
    /// failure, such as a missing ID or a wrong type, is passed through unchanged.
    /// </summary>
    private static async Task<Result> EnsureParentWorkflowFinishedAsync(
        IDbExecutor executor,
        long workflowId,
        string workflowName)
    {
        var parentResult = await FetchParentWorkflowAsync(executor, workflowId, workflowName);
        if (!parentResult.TryRead(out var parent, out var error))
        {
            return Result.Failure(error);
        }

        if (!WorkflowStatusValues.IsRevalidationReady(parent.Status))
        {
            return Result.Failure(
                "CDV0013",
                ("workflowName", workflowName),
                ("message",
                    $"Parent workflow {workflowId} has status '{parent.Status}'; " +
                    "wait until it is finished or failed before creating a re-validation workflow."));
        }

        return Result.Success();
    }

    /// <summary>
    /// Shared by the re-validation checks and by the affinity lookup. The name is used only in
    /// error details, and the row is selected by ID.
    /// </summary>
    private static async Task<Result<ParentWorkflowRow>> FetchParentWorkflowAsync(
        IDbExecutor executor,
        long workflowId,
        string workflowName)
    {
        var query = $@"SELECT
    ID,
    NAME,
    WORKFLOW_TYPE,
    SOURCE_PLATFORM,
    CONFIGURATION,
    AFFINITY,
    STATUS
FROM {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName}
WHERE ID = ?
LIMIT 1";

        var rows = await executor.ExecuteQueryAsync(query, new Dictionary<string, object>
        {
            {"@workflowId", workflowId}
        });

        // An ID that no longer matches any row gets the same failure code as an unknown name, with
        // the ID added to the message.
        if (rows.Count == 0)
        {
            return Result<ParentWorkflowRow>.Failure(
                "CDV0012",
                ("workflowName", workflowName),
                ("message", $"Workflow with ID {workflowId} not found."));
        }

        var row = rows[0];
        var workflowType = row["WORKFLOW_TYPE"]?.ToString() ?? string.Empty;
        // Rejects any row whose type is not one of the two allowed types. For example, a row typed
        // "data-migration" fails with the type-mismatch code.
        if (!AllowedParentWorkflowTypes.Contains(workflowType))
        {
            // Ordering keeps the message stable: "data-re-validate, data-validation", because 'r'
            // sorts before 'v'.
            var allowedLabels = string.Join(", ", AllowedParentWorkflowTypes.OrderBy(t => t));
            return Result<ParentWorkflowRow>.Failure(
                "CDV0014",
                ("workflowName", workflowName),
                ("message",
                    $"Workflow {workflowId} has type '{workflowType}'; " +
                    $"only finished {allowedLabels} workflows can be re-validated."));
        }

        // A null CONFIGURATION becomes "{}", so ApplyRevalidationRecheckSchema always gets valid
        // JSON from this path.
        return Result<ParentWorkflowRow>.Success(new ParentWorkflowRow(
            Convert.ToInt64(row["ID"]),
            row["NAME"]?.ToString() ?? string.Empty,
            workflowType,
            row["SOURCE_PLATFORM"]?.ToString() ?? string.Empty,
            row["CONFIGURATION"]?.ToString() ?? "{}",
            row[AffinityColumn]?.ToString(),
            row["STATUS"]?.ToString() ?? string.Empty));
    }

    /// <summary>
    /// Converts RevalidationChainException from the resolver into a failure Result. Any other
    /// exception still propagates to the caller.
    /// </summary>
    private static Result<long> ResolveEffectiveParentId(IDbExecutor executor, long anchorWorkflowId)
    {
        try
        {
            // The resolver takes a synchronous callback, so each child lookup is waited on with
            // GetAwaiter().GetResult(). This blocks the calling thread once for each chain level
            // that is fetched.
            var effectiveParentId = RevalidationChainResolver.ResolveLatestWorkflowInRevalidationChain(
                anchorWorkflowId,
                workflowId => FetchRevalidationChildrenAsync(executor, workflowId)
                    .GetAwaiter()
                    .GetResult());

            return Result<long>.Success(effectiveParentId);
        }
        catch (RevalidationChainException ex)
        {
            return Result<long>.Failure("CDV0015", ("message", ex.Message));
        }
    }

    /// <summary>
    /// Lists the direct re-validation children of one workflow, newest first. Ties on CREATION_TIME
    /// are broken by the higher ID first.
    /// </summary>
    private static async Task<List<RevalidationChainResolver.ChildWorkflowRow>> FetchRevalidationChildrenAsync(
        IDbExecutor executor,
        long parentWorkflowId)
    {
        var query = $@"SELECT ID, STATUS, CREATION_TIME
FROM {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName}
WHERE PARENT_WORKFLOW_ID = ?
  AND WORKFLOW_TYPE = '{RevalidationWorkflowType}'
ORDER BY CREATION_TIME DESC, ID DESC";

        var rows = await executor.ExecuteQueryAsync(query, new Dictionary<string, object>
        {
            {"@parentWorkflowId", parentWorkflowId}
        });

        // A CREATION_TIME that is not a DateTime, including DBNull, is passed to the resolver as
        // null.
        return rows.Select(row =>
        {
            var creationRaw = row["CREATION_TIME"];
            return new RevalidationChainResolver.ChildWorkflowRow(
                Convert.ToInt64(row["ID"]),
                row["STATUS"]?.ToString() ?? string.Empty,
                creationRaw is DateTime creation ? creation : null);
        }).ToList();
    }

    /// <summary>
    /// Reads back the row just inserted. It keeps the stored NAME when present and otherwise falls
    /// back to the requested name.
    /// </summary>
    private static async Task<(long Id, string Name)> FetchWorkflowIdentityByNameAsync(
        IDbExecutor executor,
        string workflowName)
    {
        var query = $@"SELECT ID, NAME
FROM {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName}
WHERE NAME = ?
ORDER BY ID DESC
LIMIT 1";

        var rows = await executor.ExecuteQueryAsync(query, new Dictionary<string, object>
        {
            {"@workflowName", workflowName}
        });

        // No row means the insert produced nothing readable under that name, so this throws
        // instead of returning a failure Result.
        if (rows.Count == 0)
        {
            throw new InvalidOperationException(
                $"Re-validation workflow '{workflowName}' was created but could not be read back.");
        }

        var row = rows[0];
        return (Convert.ToInt64(row["ID"]), row["NAME"]?.ToString() ?? workflowName);
    }

    /// <summary>
    /// Returns null when no status is found for the ID. The name is only copied into the result and
    /// is not used in the lookup.
    /// </summary>
    public async Task<DataValidationWorkflow?> GetWorkflowStateAsync(long workflowId, string workflowName)
    {
        var status = await GetWorkflowStatusAsync(workflowId);
        return status is null ? null : new DataValidationWorkflow(workflowName, status);
    }

    /// <summary>
    /// Lists only workflows of this class's WorkflowType, with 20 rows by default.
    /// </summary>
    public Task<List<WorkflowListItem>> ListWorkflowsAsync(
        string? statusFilter = null,
        int limit = 20,
        string? affinityFilter = null)
    {
        return ListWorkflowsByTypeAsync(WorkflowType, statusFilter, limit, affinityFilter);
    }

    /// <summary>
    /// Three pass flags per table are kept as nullable. A value that is not a boxed bool, such as
    /// DBNull, becomes null instead of false, so "not yet known" stays distinct from "failed".
    /// </summary>
    public async Task<IReadOnlyList<TableValidationProgress>> GetTableValidationProgressAsync(long workflowId)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        var query = BuildTableValidationProgressQuery();
        var rows = await executor.ExecuteQueryAsync(query, new Dictionary<string, object>
        {
            {"@workflowId", workflowId}
        });

        return rows.Select(row => new TableValidationProgress
        {
            TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
            SchemaValidated = row["SCHEMA_PASSED"] is bool schema ? schema : null,
            MetricsValidated = row["METRICS_PASSED"] is bool metrics ? metrics : null,
            RowsValidated = row["ROWS_PASSED"] is bool rowsPassed ? rowsPassed : null,
            Status = ParseTableStatus(row["VALIDATION_STATUS"]?.ToString()),
            ErrorMessage = row["ERROR_MESSAGE"]?.ToString()
        }).ToList();
    }

    /// <summary>
    /// Reads the progress view from the validation schema. The view must exist first, which
    /// WaitForProgressViewToBeReady polls for.
    /// </summary>
    private static string BuildTableValidationProgressQuery()
    {
        return $@" SELECT
     TP.TABLE_NAME,
     TP.SCHEMA_PASSED,
     TP.METRICS_PASSED,
     TP.ROWS_PASSED,
     TP.VALIDATION_STATUS,
     TP.ERROR_MESSAGE
 FROM {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{ProgressViewName} AS TP
 WHERE TP.WORKFLOW_ID = ?;";
    }

    /// <summary>
    /// A null token becomes CancellationToken.None. The poll for the progress view is passed to
    /// WaitBoundedAsync with an eight-minute bound.
    /// </summary>
    public Task WaitForProgressViewToBeReady(CancellationToken? cancellationToken = null)
    {
        var token = cancellationToken ?? CancellationToken.None;
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        return WaitBoundedAsync(
            pollingToken => WaitForResourceInSchema(
                executor,
                ViewResourceType,
                ProgressViewName,
                DataValidationSchemaName,
                pollingToken),
            TimeSpan.FromMinutes(8),
            token);
    }

    /// <summary>
    /// The match is exact and case-sensitive. Null, lowercase or unknown values all map to Pending;
    /// for example, "valid" gives Pending and not Valid.
    /// </summary>
    private static TableValidationStatus ParseTableStatus(string? status)
    {
        return status switch
        {
            TableStatusValid => TableValidationStatus.Valid,
            TableStatusInvalid => TableValidationStatus.Invalid,
            TableStatusExecutionError => TableValidationStatus.ExecutionError,
            TableStatusInProgress => TableValidationStatus.InProgress,
            TableStatusWaitingEval => TableValidationStatus.WaitingEval,
            TableStatusPending => TableValidationStatus.Pending,
            TableStatusCancelled => TableValidationStatus.Cancelled,
            _ => TableValidationStatus.Pending
        };
    }

    public async Task<IReadOnlyList<SchemaValidationResultRow>> GetSchemaValidationResultsAsync(long workflowId)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        var query = BuildSchemaValidationResultsQuery();
        var rows = await executor.ExecuteQueryAsync(query, new Dictionary<string, object>
        {
            {"@workflowId", workflowId}
        });

        return rows.Select(row => new SchemaValidationResultRow
        {
            ValidationType = row["VALIDATION_TYPE"]?.ToString(),
            TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
            ColumnValidated = row["COLUMN_VALIDATED"]?.ToString(),
            EvaluationCriteria = row["EVALUATION_CRITERIA"]?.ToString(),
            SourceValue = row["SOURCE_VALUE"]?.ToString(),
            SnowflakeValue = row["SNOWFLAKE_VALUE"]?.ToString(),
            Status = row["STATUS"]?.ToString(),
            Comments = row["COMMENTS"]?.ToString(),
            CreatedAt = row["CREATED_AT"] is DateTime d ? d : null
        }).ToList();
    }

    /// <summary>
    /// Rows whose criterion is COLLATION_NAME are left out. COALESCE keeps rows with a NULL
    /// criterion, because NULL != 'COLLATION_NAME' is not true and would otherwise drop them.
    /// </summary>
    internal static string BuildSchemaValidationResultsQuery()
    {
        return $@" SELECT
     T.VALIDATION_TYPE,
     T.TABLE_NAME,
     T.COLUMN_VALIDATED,
     T.EVALUATION_CRITERIA,
     T.SOURCE_VALUE,
     T.SNOWFLAKE_VALUE,
     T.STATUS,
     T.COMMENTS,
     T.CREATED_AT
 FROM {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{SchemaValidationResultsTableName} AS T
 WHERE T.WORKFLOW_ID = ?
   AND COALESCE(T.EVALUATION_CRITERIA, '') != 'COLLATION_NAME';";
    }

    /// <summary>
    /// Returns every metrics row for the workflow, with no deduplication across partitions.
    /// </summary>
    public async Task<IReadOnlyList<MetricsValidationResultRow>> GetMetricsValidationResultsAsync(long workflowId)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        var query = $@" SELECT
     T.PARTITION_NUMBER,
     T.VALIDATION_TYPE,
     T.TABLE_NAME,
     T.COLUMN_VALIDATED,
     T.EVALUATION_CRITERIA,
     T.SOURCE_VALUE,
     T.SNOWFLAKE_VALUE,
     T.STATUS,
     T.COMMENTS,
     T.CREATED_AT
 FROM {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{MetricsValidationResultsTableName} AS T
 WHERE T.WORKFLOW_ID = ?;";

        var rows = await executor.ExecuteQueryAsync(query, new Dictionary<string, object>
        {
            {"@workflowId", workflowId}
        });

        // Only a boxed long is read as a partition number. Any other type, DBNull included, yields
        // null.
        return rows.Select(row => new MetricsValidationResultRow
        {
            PartitionNumber = row["PARTITION_NUMBER"] is long ln ? (int)ln : null,
            ValidationType = row["VALIDATION_TYPE"]?.ToString(),
            TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
            ColumnValidated = row["COLUMN_VALIDATED"]?.ToString(),
            EvaluationCriteria = row["EVALUATION_CRITERIA"]?.ToString(),
            SourceValue = row["SOURCE_VALUE"]?.ToString(),
            SnowflakeValue = row["SNOWFLAKE_VALUE"]?.ToString(),
            Status = row["STATUS"]?.ToString(),
            Comments = row["COMMENTS"]?.ToString(),
            CreatedAt = row["CREATED_AT"] is DateTime d ? d : null
        }).ToList();
    }

    /// <summary>
    /// Both queries produce one row per table. Only the table-counts path fills the duplicate-key
    /// and lower-bound fields; the grouped path leaves them at their defaults.
    /// </summary>
    public async Task<IReadOnlyList<RowValidationSummaryRow>> GetRowValidationSummaryAsync(long workflowId)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        // The check is made once per instance and then cached, so later calls cost no extra round
        // trip.
        var viewExists = await RowValidationTableCountsViewExistsAsync(executor);
        var query = viewExists
            ? BuildRowValidationTableCountsQuery()
            : BuildRowValidationSummaryGroupedQuery();

        var rows = await executor.ExecuteQueryAsync(query, new Dictionary<string, object>
        {
            { "@workflowId", workflowId }
        });

        // The mapper must match the query chosen above, because the two queries name the missing,
        // extra and mismatch columns differently.
        return viewExists
            ? rows.Select(MapRowValidationSummaryFromTableCounts).ToList()
            : rows.Select(MapRowValidationSummaryFromGroupedSummary).ToList();
    }

    /// <summary>
    /// Looks the view up in INFORMATION_SCHEMA.VIEWS by schema and name, and stores the true or
    /// false answer in _rowValidationTableCountsViewExists.
    /// </summary>
    private async Task<bool> RowValidationTableCountsViewExistsAsync(IDbExecutor executor)
    {
        if (_rowValidationTableCountsViewExists is { } cached)
        {
            return cached;
        }

        var existsQuery =
            $"SELECT TABLE_NAME FROM {SnowConvertAiDatabaseName}.INFORMATION_SCHEMA.VIEWS " +
            $"WHERE TABLE_SCHEMA = ? AND TABLE_NAME = ?";

        var rows = await executor.ExecuteQueryAsync(existsQuery, new Dictionary<string, object>
        {
            { "@schema", DataValidationSchemaName },
            { "@view", RowValidationTableCountsViewName }
        });

        _rowValidationTableCountsViewExists = rows.Count > 0;
        return _rowValidationTableCountsViewExists.Value;
    }

    /// <summary>
    /// The scoped CTE binds the single ? once and is joined twice, so one workflow ID parameter
    /// filters both the counts view and the summary table. The LEFT JOIN keeps tables that have
    /// counts but no summary rows; their NULL sums later read as zero and false.
    /// </summary>
    internal static string BuildRowValidationTableCountsQuery()
    {
        // QUALIFY keeps every row with a NULL partition and, for each table and partition, only
        // the newest row, ordered by CREATED_AT and then ID. For example, if partition 3 has rows
        // from 10:00 and 10:05, only the 10:05 row is summed.
        return $@" WITH scoped AS (
     SELECT ? AS WORKFLOW_ID
 )
 SELECT
     TM.SOURCE_IDENTIFIER AS TABLE_NAME,
     C.MISSING_ROWS,
     C.EXTRA_ROWS,
     C.MISMATCH_ROWS,
     C.DUPLICATE_SOURCE_KEYS,
     C.DUPLICATE_TARGET_KEYS,
     C.COUNTS_LOWER_BOUND,
     C.DUPLICATES_LOWER_BOUND,
     C.LOWER_BOUND_REASON,
     SUMM.TOTAL_CHUNKS,
     SUMM.MATCHING_CHUNKS,
     SUMM.DIFFERING_CHUNKS,
     SUMM.TOTAL_ROWS_COMPARED,
     SUMM.IS_VALID,
     SUMM.CREATED_AT
 FROM {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{RowValidationTableCountsViewName} AS C
 INNER JOIN {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{TableMetadataTableName} AS TM
     ON TM.ID = C.TABLE_METADATA_ID
    AND TM.WORKFLOW_ID = C.WORKFLOW_ID
 INNER JOIN scoped AS W
     ON W.WORKFLOW_ID = C.WORKFLOW_ID
 LEFT JOIN (
     SELECT
         S.TABLE_METADATA_ID,
         SUM(S.TOTAL_CHUNKS) AS TOTAL_CHUNKS,
         SUM(S.MATCHING_CHUNKS) AS MATCHING_CHUNKS,
         SUM(S.DIFFERING_CHUNKS) AS DIFFERING_CHUNKS,
         SUM(S.TOTAL_ROWS_COMPARED) AS TOTAL_ROWS_COMPARED,
         BOOLAND_AGG(S.IS_VALID) AS IS_VALID,
         MAX(S.CREATED_AT) AS CREATED_AT
     FROM (
         SELECT T.*
         FROM {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{RowValidationSummaryTableName} AS T
         INNER JOIN scoped AS W
             ON W.WORKFLOW_ID = T.WORKFLOW_ID
         QUALIFY T.PARTITION_NUMBER IS NULL
              OR ROW_NUMBER() OVER (
                   PARTITION BY T.TABLE_METADATA_ID, T.PARTITION_NUMBER
                   ORDER BY T.CREATED_AT DESC NULLS LAST, T.ID DESC
               ) = 1
     ) AS S
     GROUP BY S.TABLE_METADATA_ID
 ) AS SUMM
     ON SUMM.TABLE_METADATA_ID = C.TABLE_METADATA_ID;";
    }

    /// <summary>
    /// This fallback sums every summary row per TABLE_NAME with no per-partition deduplication.
    /// BOOLAND_AGG makes IS_VALID true only when the aggregated rows are all true.
    /// </summary>
    internal static string BuildRowValidationSummaryGroupedQuery()
    {
        return $@" SELECT
     T.TABLE_NAME,
     SUM(T.TOTAL_CHUNKS) AS TOTAL_CHUNKS,
     SUM(T.MATCHING_CHUNKS) AS MATCHING_CHUNKS,
     SUM(T.DIFFERING_CHUNKS) AS DIFFERING_CHUNKS,
     SUM(T.TOTAL_ROWS_COMPARED) AS TOTAL_ROWS_COMPARED,
     SUM(T.ROWS_NOT_FOUND_IN_TARGET) AS ROWS_NOT_FOUND_IN_TARGET,
     SUM(T.ROWS_NOT_FOUND_IN_SOURCE) AS ROWS_NOT_FOUND_IN_SOURCE,
     SUM(T.ROWS_WITH_DIFFERENCES) AS ROWS_WITH_DIFFERENCES,
     BOOLAND_AGG(T.IS_VALID) AS IS_VALID,
     MAX(T.CREATED_AT) AS CREATED_AT
 FROM {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{RowValidationSummaryTableName} AS T
 WHERE T.WORKFLOW_ID = ?
 GROUP BY T.TABLE_NAME;";
    }

    /// <summary>
    /// MISSING_ROWS, EXTRA_ROWS and MISMATCH_ROWS feed the not-in-target, not-in-source and
    /// differences fields. A NULL or DBNull reason stays null and is not turned into text.
    /// </summary>
    internal static RowValidationSummaryRow MapRowValidationSummaryFromTableCounts(
        Dictionary<string, object> row)
    {
        return new RowValidationSummaryRow
        {
            TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
            TotalChunks = ReadInt32OrZero(row["TOTAL_CHUNKS"]),
            MatchingChunks = ReadInt32OrZero(row["MATCHING_CHUNKS"]),
            DifferingChunks = ReadInt32OrZero(row["DIFFERING_CHUNKS"]),
            TotalRowsCompared = ReadInt32OrZero(row["TOTAL_ROWS_COMPARED"]),
            RowsNotFoundInTarget = ReadInt32OrZero(row["MISSING_ROWS"]),
            RowsNotFoundInSource = ReadInt32OrZero(row["EXTRA_ROWS"]),
            RowsWithDifferences = ReadInt32OrZero(row["MISMATCH_ROWS"]),
            IsValid = ReadBoolOrFalse(row["IS_VALID"]),
            CreatedAt = row["CREATED_AT"] is DateTime created ? created : null,
            DuplicateSourceKeys = ReadInt32OrZero(row["DUPLICATE_SOURCE_KEYS"]),
            DuplicateTargetKeys = ReadInt32OrZero(row["DUPLICATE_TARGET_KEYS"]),
            CountsAreLowerBound = ReadBoolOrFalse(row["COUNTS_LOWER_BOUND"]),
            DuplicatesAreLowerBound = ReadBoolOrFalse(row["DUPLICATES_LOWER_BOUND"]),
            LowerBoundReason = row["LOWER_BOUND_REASON"] is null || row["LOWER_BOUND_REASON"] is DBNull
                ? null
                : row["LOWER_BOUND_REASON"]?.ToString()
        };
    }

    /// <summary>
    /// Reads the grouped query's own column names and leaves the duplicate and lower-bound fields
    /// unset.
    /// </summary>
    internal static RowValidationSummaryRow MapRowValidationSummaryFromGroupedSummary(
        Dictionary<string, object> row)
    {
        return new RowValidationSummaryRow
        {
            TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
            TotalChunks = ReadInt32OrZero(row["TOTAL_CHUNKS"]),
            MatchingChunks = ReadInt32OrZero(row["MATCHING_CHUNKS"]),
            DifferingChunks = ReadInt32OrZero(row["DIFFERING_CHUNKS"]),
            TotalRowsCompared = ReadInt32OrZero(row["TOTAL_ROWS_COMPARED"]),
            RowsNotFoundInTarget = ReadInt32OrZero(row["ROWS_NOT_FOUND_IN_TARGET"]),
            RowsNotFoundInSource = ReadInt32OrZero(row["ROWS_NOT_FOUND_IN_SOURCE"]),
            RowsWithDifferences = ReadInt32OrZero(row["ROWS_WITH_DIFFERENCES"]),
            IsValid = ReadBoolOrFalse(row["IS_VALID"]),
            CreatedAt = row["CREATED_AT"] is DateTime created ? created : null
        };
    }

    /// <summary>
    /// NULL and DBNull become 0. Values above 2,147,483,647, such as a large SUM of compared rows,
    /// make Convert.ToInt32 throw OverflowException.
    /// </summary>
    private static int ReadInt32OrZero(object value)
        => value is null || value is DBNull ? 0 : Convert.ToInt32(value);

    /// <summary>
    /// NULL and DBNull become false, so a table with no summary rows reads as not valid.
    /// </summary>
    private static bool ReadBoolOrFalse(object value)
        => value is null || value is DBNull ? false : Convert.ToBoolean(value);

    /// <summary>
    /// Rows are yielded one at a time as they stream in. A token passed through WithCancellation
    /// reaches the query because of the EnumeratorCancellation attribute.
    /// </summary>
    public async IAsyncEnumerable<RowValidationResultRow> StreamRowValidationResultsAsync(
        long workflowId,
        [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        var query = $@" SELECT
     T.TABLE_NAME,
     T.OBJECT_TYPE,
     T.RESULT,
     T.SOURCE_INDEX_VALUES,
     T.TARGET_INDEX_VALUES,
     T.TARGET_TABLE_NAME,
     T.PARTITION_NUMBER,
     T.CREATED_AT
 FROM {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{RowValidationResultsTableName} AS T
 WHERE T.WORKFLOW_ID = ?;";

        // StreamQueryAsync runs inside this iterator, so an executor that cannot stream throws on
        // the first MoveNextAsync, not when this method is called.
        await foreach (var row in StreamQueryAsync(query, workflowId, cancellationToken))
        {
            yield return new RowValidationResultRow
            {
                TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
                ObjectType = row["OBJECT_TYPE"]?.ToString(),
                Result = row["RESULT"]?.ToString(),
                SourceIndexValues = row["SOURCE_INDEX_VALUES"]?.ToString(),
                TargetIndexValues = row["TARGET_INDEX_VALUES"]?.ToString(),
                TargetTableName = row["TARGET_TABLE_NAME"]?.ToString(),
                PartitionNumber = row["PARTITION_NUMBER"] is long pn ? (int)pn : null,
                CreatedAt = row["CREATED_AT"] is DateTime d ? d : null
            };
        }
    }

    /// <summary>
    /// Same streaming pattern as the row results. ROW_INDEX is read as text, whatever its stored
    /// type.
    /// </summary>
    public async IAsyncEnumerable<CellValidationResultRow> StreamCellValidationResultsAsync(
        long workflowId,
        [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        var query = $@" SELECT
     T.TABLE_NAME,
     T.ROW_INDEX,
     T.COLUMN_NAME,
     T.SOURCE_VALUE,
     T.TARGET_VALUE,
     T.CREATED_AT
 FROM {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{CellValidationResultsTableName} AS T
 WHERE T.WORKFLOW_ID = ?;";

        await foreach (var row in StreamQueryAsync(query, workflowId, cancellationToken))
        {
            yield return new CellValidationResultRow
            {
                TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
                RowIndex = row["ROW_INDEX"]?.ToString(),
                ColumnName = row["COLUMN_NAME"]?.ToString(),
                SourceValue = row["SOURCE_VALUE"]?.ToString(),
                TargetValue = row["TARGET_VALUE"]?.ToString(),
                CreatedAt = row["CREATED_AT"] is DateTime d ? d : null
            };
        }
    }

    /// <summary>
    /// The executor is checked when called, and the whole query is handed to IDbStreamExecutor with
    /// the workflow ID as its only parameter.
    /// </summary>
    private IAsyncEnumerable<Dictionary<string, object>> StreamQueryAsync(
        string query,
        long workflowId,
        CancellationToken cancellationToken)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        // Plain IDbExecutor exposes only buffered queries, so an executor without the streaming
        // interface is refused with an InvalidOperationException naming its type.
        if (executor is not IDbStreamExecutor streamExecutor)
        {
            throw new InvalidOperationException(
                $"The Snowflake executor ({executor.GetType().Name}) cannot stream query results.");
        }

        var parameters = new Dictionary<string, object> { { "@workflowId", workflowId } };
        return streamExecutor.ExecuteQueryStream(
            query,
            parameters,
            cancellationToken);
    }

    /// <summary>
    /// Reads the error view for the workflow. Partition bounds are read as text and task times as
    /// DateTime, with other types giving null.
    /// </summary>
    public async Task<IReadOnlyList<DataValidationErrorRow>> GetDataValidationErrorsAsync(long workflowId)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        var query = $@" SELECT
     T.TABLE_NAME,
     T.PARTITION_NUMBER,
     T.PARTITION_MIN_VALUE,
     T.PARTITION_MAX_VALUE,
     T.TASK_NAME,
     T.TASK_START_TIME,
     T.TASK_END_TIME,
     T.LAST_ERROR_MESSAGE,
     T.LAST_WARNING_MESSAGE
 FROM {SnowConvertAiDatabaseName}.{DataValidationSchemaName}.{DataValidationErrorViewName} AS T
 WHERE T.WORKFLOW_ID = ?;";

        var rows = await executor.ExecuteQueryAsync(query, new Dictionary<string, object>
        {
            {"@workflowId", workflowId}
        });

        return rows.Select(row => new DataValidationErrorRow
        {
            TableName = row["TABLE_NAME"]?.ToString() ?? string.Empty,
            PartitionNumber = row["PARTITION_NUMBER"] is long pn ? (int)pn : null,
            PartitionMinValue = row["PARTITION_MIN_VALUE"]?.ToString(),
            PartitionMaxValue = row["PARTITION_MAX_VALUE"]?.ToString(),
            TaskName = row["TASK_NAME"]?.ToString(),
            TaskStartTime = row["TASK_START_TIME"] is DateTime ts ? ts : null,
            TaskEndTime = row["TASK_END_TIME"] is DateTime te ? te : null,
            LastErrorMessage = row["LAST_ERROR_MESSAGE"]?.ToString(),
            LastWarningMessage = row["LAST_WARNING_MESSAGE"]?.ToString()
        }).ToList();
    }

    /// <summary>
    /// Matches the platform without regard to case and returns its lowercase form; for example,
    /// "SqlServer" gives "sqlserver". Any other value throws NotSupportedException listing the five
    /// supported values.
    /// </summary>
    private static string NormalizeSourcePlatform(string sourcePlatform)
    {
        return sourcePlatform.ToLowerInvariant() switch
        {
            "sqlserver" => "sqlserver",
            "redshift" => "redshift",
            "postgresql" => "postgresql",
            "teradata" => "teradata",
            "oracle" => "oracle",
            _ => throw new NotSupportedException(
                $"Data Validation does not support source platform '{sourcePlatform}'. Supported values: sqlserver, redshift, postgresql, teradata, oracle.")
        };
    }
}
