using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Snowflake.SnowConvertDesktop.Common.Utils;
using System.Globalization;
using ExceptionUtils = Snowflake.SnowConvert.Databases.Utils.ExceptionUtils;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

/// <summary>
/// Contains common operations for Snowflake workflows regardless of workflow type such as
/// Code Conversion and Data Migration.
/// </summary>
public abstract class SnowflakeWorkflowOperationsBase : OperationsContext
{
    protected const int FrequencyForCheckingResourceReadinessInSeconds = 10;
    protected const int TimeoutForResourceReadinessInMinutes = 8;
    protected const string TableResourceType = "TABLES";
    protected const string ViewResourceType = "VIEWS";

    protected const string WorkflowInitiatorId = "SnowConvertDesktop";

    // Common workflow table every workflow run-state row lives in; each row carries its own WORKFLOW_TYPE.
    protected const string WorkflowsTableName = "WORKFLOW";
    protected const string MetadataModelVersionColumn = "METADATA_MODEL_VERSION";

    protected const int CurrentMetadataModelVersion = 1;
    protected const string AffinityColumn = "AFFINITY";
    // Alias of the row count returned by the unfinished-workflow count query.
    private const string UnfinishedCountColumn = "UNFINISHED";

    protected const string ProgressViewName = "TABLE_PROGRESS";

    protected const string TaskResultsStageName = "TASK_RESULTS";

    protected const string DefaultTargetCloudStageName = "snowflake:stage";
    protected const string DefaultTargetCloudUrl = "";

    protected readonly IExecutorProvider ExecutorProvider;
    protected readonly ILogger Logger;

    protected SnowflakeWorkflowOperationsBase(
        IExecutorProvider executorProvider,
        ILogger logger)
    {
        ExecutorProvider = executorProvider;
        Logger = logger;
    }

    /// <summary>
    /// The Snowflake database that holds the workflow catalog.
    /// </summary>
    protected static string SnowConvertAiDatabaseName => SnowConvertMetadata.DatabaseName;

    protected static string SchemaName => SnowConvertMetadata.MigrationSchema;

    /// <summary>
    /// Delays between workflow table probe retries when Snowflake reports it is overloaded;
    /// the count doubles as the attempt budget. Settable per instance so tests can skip the real waiting.
    /// </summary>
    internal IReadOnlyList<TimeSpan> WorkflowTableProbeRetryDelays { get; init; }
        = [TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(2)];

    // Waits for the workflow table to be present, bounded by the readiness timeout.
    public virtual Task WaitForWorkflowTableToBeReady(CancellationToken cancellationToken = default)
    {
        // GetOrCreateExecutorAsync is used without await, and its return value is passed on as the
        // executor.
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), null);
        return WaitBoundedAsync(
            pollingToken => WaitForResourceToBeReady(
                executor,
                TableResourceType,
                WorkflowsTableName,
                pollingToken),
            TimeSpan.FromMinutes(TimeoutForResourceReadinessInMinutes),
            cancellationToken);
    }

    /// <summary>
    /// Runs a polling loop bounded by a timeout: WaitAsync throws TimeoutException on expiry, or
    /// cancels when the token fires, and the loop's own token is cancelled when the wait ends, so
    /// the loop stops polling too.
    /// </summary>
    protected static async Task WaitBoundedAsync(Func<CancellationToken, Task> poll, TimeSpan timeout, CancellationToken cancellationToken)
    {
        using var pollingCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        try
        {
            await poll(pollingCts.Token).WaitAsync(timeout, cancellationToken);
        }
        finally
        {
            pollingCts.Cancel();
        }
    }

    // Probes whether the WORKFLOW table exists yet. A missing database or schema counts as not ready.
    // Retries an overloaded-service answer (603), but bounded by WorkflowTableProbeRetryDelays;
    // exhausting the budget reports the failure.
    public virtual async Task<Result<bool>> IsWorkflowTableReadyAsync(CancellationToken cancellationToken = default)
    {
        var commandText = $"SHOW {TableResourceType} LIKE '{WorkflowsTableName}' IN SCHEMA {SnowConvertAiDatabaseName}.{SchemaName}";

        // The loop ends only by return or throw. With the default two delays there are at most
        // three queries: attempts 0 and 1 wait 1s and 2s after a 603, and attempt 2 falls through
        // to the failure branch.
        for (var attempt = 0; ; attempt++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                // The executor is fetched again on every attempt, not once before the loop.
                var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), null);
                // WaitAsync stops waiting on cancellation, but the query itself is not given the
                // token and may keep running on the server.
                var rows = await executor.ExecuteQueryAsync(commandText).WaitAsync(cancellationToken);
                return Result<bool>.Success(rows.Count > 0);
            }
            catch (Exception ex) when (IsObjectMissing(ex))
            {
                // 02000: the database or schema does not exist yet — just as not-ready as a missing table.
                Logger.LogDebug(ex, "WORKFLOW table check: {Database}.{Schema} does not exist", SnowConvertAiDatabaseName, SchemaName);
                return Result<bool>.Success(false);
            }
            catch (Exception ex) when (IsServiceOverloaded(ex) && attempt < WorkflowTableProbeRetryDelays.Count)
            {
                var delay = WorkflowTableProbeRetryDelays[attempt];
                Logger.LogWarning(ex, "WORKFLOW table check hit a passing Snowflake overload; retrying in {Delay}", delay);
                // Cancelling during the delay throws OperationCanceledException, which the last
                // catch lets escape, so cancellation propagates rather than becoming a failed
                // result.
                await Task.Delay(delay, cancellationToken);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // Permission/transient failures surface here; report it as a failed read outcome.
                Logger.LogWarning(ex, "WORKFLOW table check failed");
                return Result<bool>.Failure(
                    "CDW0005",
                    ExceptionUtils.FlattenException(ex),
                    ("Location", $"{SnowConvertAiDatabaseName}.{SchemaName}"));
            }
        }
    }

    private static bool IsObjectMissing(Exception ex) =>
        ExceptionUtils.GetInnermostSnowflakeDbException(ex)?.SqlState
            is ObjectMissingSqlState;

    // Snowflake's "too many concurrent queries" rejection (vendor code 603). Connector exceptions
    // are excluded so they are never reclassified as an overload.
    private static bool IsServiceOverloaded(Exception ex) =>
        ex is not global::Snowflake.DataMigrator.Core.Connectors.ConnectorException
        && ExceptionUtils.GetInnermostSnowflakeDbException(ex) is { ErrorCode: ServiceOverloadedVendorCode };

    // Resolves a workflow id by name, newest first; more than one row with the same name is logged.
    public async Task<long?> ResolveWorkflowIdAsync(string workflowName)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), null);
        var commandText =
            $"SELECT ID FROM {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName} " +
            $"WHERE NAME = ? ORDER BY ID DESC LIMIT 2";
        var parameters = new Dictionary<string, object> { ["@workflowName"] = workflowName };

        var result = await executor.ExecuteQueryAsync(commandText, parameters);

        if (result.Count == 0)
        {
            return null;
        }

        // Throws if ID is null, since Convert.ToInt64 of null gives 0 only for a null reference
        // passed as object. A DBNull value would throw here.
        var id = Convert.ToInt64(result[0]["ID"], CultureInfo.InvariantCulture);

        if (result.Count > 1)
        {
            Logger.LogWarning(
                "More than one workflow is named '{WorkflowName}'; using the newest (ID {WorkflowId})",
                workflowName,
                id);
        }

        return id;
    }

    // The model version column and value are only added to the insert when the table has that column.
    protected async Task<(string ColumnName, string Value)> GetMetadataModelVersionInsertSqlAsync(
        IDbExecutor executor
    )
    {
        var commandText =
            $"SELECT COLUMN_NAME FROM {SnowConvertAiDatabaseName}.INFORMATION_SCHEMA.COLUMNS " +
            $"WHERE TABLE_SCHEMA = '{SchemaName}' AND TABLE_NAME = '{WorkflowsTableName}' " +
            $"AND COLUMN_NAME = '{MetadataModelVersionColumn}'";

        var result = await executor.ExecuteQueryAsync(commandText);
        // The column name and value start with a comma and a newline so they can be appended
        // straight after the last column and value of an INSERT. When the column is absent, both
        // are empty, so the INSERT is left unchanged.
        return result.Count == 0
            ? (ColumnName: string.Empty, Value: string.Empty)
            : (ColumnName: $",\n                 {MetadataModelVersionColumn}",
               Value: $",\n                 {CurrentMetadataModelVersion.ToString(CultureInfo.InvariantCulture)}");
    }

    protected async Task<string?> GetWorkflowStatusAsync(long workflowId)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), null);
        var commandText =
            $"SELECT STATUS FROM {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName} " +
            $"WHERE ID = ?";
        var parameters = new Dictionary<string, object> { ["@workflowId"] = workflowId };

        var result = await executor.ExecuteQueryAsync(commandText, parameters);

        // Returns null when there is no row, and an empty string when the row exists but STATUS is
        // null.
        return result.Count == 0 ? null : result[0]["STATUS"]?.ToString() ?? string.Empty;
    }

    // Returns the AFFINITY of the newest workflow with the given name, or null when there is no such row
    // or the row carries no affinity.
    public async Task<string?> GetWorkflowAffinityAsync(string workflowName)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), null);
        var commandText =
            $"SELECT {AffinityColumn} FROM {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName} " +
            $"WHERE NAME = ? ORDER BY ID DESC LIMIT 1";
        var parameters = new Dictionary<string, object> { ["@workflowName"] = workflowName };

        var result = await executor.ExecuteQueryAsync(commandText, parameters);

        return result.Count == 0 ? null : result[0][AffinityColumn]?.ToString();
    }

    /// <summary>
    /// A workflow id and its current status, as needed for the lifecycle commands.
    /// </summary>
    private sealed record WorkflowRow(long Id, string Status);

    private async Task<WorkflowRow?> GetWorkflowRowAsync(string workflowName)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), null);
        var commandText =
            $"SELECT ID, STATUS FROM {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName} " +
            $"WHERE NAME = ? ORDER BY ID DESC LIMIT 1";
        var parameters = new Dictionary<string, object> { ["@workflowName"] = workflowName };

        var result = await executor.ExecuteQueryAsync(commandText, parameters);

        if (result.Count == 0)
        {
            return null;
        }

        var id = Convert.ToInt64(result[0]["ID"] ?? 0);
        var status = result[0]["STATUS"]?.ToString() ?? string.Empty;
        return new WorkflowRow(id, status);
    }

    public async Task<MaybeError<string>> PauseWorkflowAsync(
        string workflowName,
        CancellationToken cancellationToken = default)
    {
        var row = await GetWorkflowRowAsync(workflowName);
        if (row is null)
        {
            return MaybeError<string>.Failure($"Workflow '{workflowName}' not found.");
        }

        // Only pending or running can be paused. The comparison is exact and case-sensitive.
        if (row.Status is not ("pending" or "running"))
        {
            return MaybeError<string>.Failure(
                $"Workflow '{workflowName}' is not in a pausable state (current status: {row.Status}).");
        }

        return await CallWorkflowProcedureAsync("PAUSE_WORKFLOW", row.Id, workflowName);
    }

    public async Task<MaybeError<string>> ResumeWorkflowAsync(
        string workflowName,
        CancellationToken cancellationToken = default)
    {
        var row = await GetWorkflowRowAsync(workflowName);
        if (row is null)
        {
            return MaybeError<string>.Failure($"Workflow '{workflowName}' not found.");
        }

        // Resume needs the status to be exactly "paused".
        if (row.Status != "paused")
        {
            return MaybeError<string>.Failure(
                $"Workflow '{workflowName}' is not paused (current status: {row.Status}).");
        }

        return await CallWorkflowProcedureAsync("RESUME_WORKFLOW", row.Id, workflowName);
    }

    public async Task<MaybeError<string>> CancelWorkflowAsync(
        string workflowName,
        CancellationToken cancellationToken = default)
    {
        var row = await GetWorkflowRowAsync(workflowName);
        if (row is null)
        {
            return MaybeError<string>.Failure($"Workflow '{workflowName}' not found.");
        }

        // Cancel is refused only for terminal states. Any other status, including an unknown one,
        // is allowed through.
        if (WorkflowStatusValues.IsTerminal(row.Status))
        {
            return MaybeError<string>.Failure(
                $"Workflow '{workflowName}' cannot be cancelled (current status: {row.Status}).");
        }

        return await CallWorkflowProcedureAsync("CANCEL_WORKFLOW", row.Id, workflowName);
    }

    private async Task<MaybeError<string>> CallWorkflowProcedureAsync(
        string procedureName,
        long workflowId,
        string workflowName)
    {
        try
        {
            var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), null);
            // The id is a long, so placing it directly into the text cannot break the SQL.
            var commandText = $"CALL {SnowConvertAiDatabaseName}.{SchemaName}.{procedureName}({workflowId})";
            // The scalar result is ignored. Only an exception counts as failure.
            await executor.ExecuteScalarAsync<bool>(commandText);
            Logger.LogInformation(
                "{ProcedureName} executed successfully for workflow '{WorkflowName}' (id={WorkflowId})",
                procedureName,
                workflowName,
                workflowId);
            return MaybeError<string>.NoError();
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to call {ProcedureName} for workflow '{WorkflowName}'.", procedureName, workflowName);
            return MaybeError<string>.Failure($"Failed to call {procedureName} for '{workflowName}': {ex.Message}");
        }
    }

    // Running workflows (row written but procedure not yet finished) have a null END_TIME,
    // which would fail DateTime extraction via Convert.ToDateTime. This method therefore
    // handles null END_TIME gracefully by leaving the EndTime field null.
    protected async Task<List<WorkflowListItem>> ListWorkflowsByTypeAsync(
        string workflowType,
        string? statusFilter = null,
        int limit = 20,
        string? affinityFilter = null
    )
    {
        try
        {
            var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), null);
            var commandText =
                $"SELECT NAME, STATUS, CREATION_TIME, END_TIME, LAST_ERROR_MESSAGE, {AffinityColumn} " +
                $"FROM {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName} " +
                $"WHERE WORKFLOW_TYPE = ?";
            // The keys have number prefixes, so the executor can bind the positional ? markers in
            // order. Status is added as 2 and affinity as 3, matching the order their clauses are
            // appended.
            var parameters = new Dictionary<string, object> { ["1_workflowType"] = workflowType };

            if (!string.IsNullOrEmpty(statusFilter))
            {
                commandText += " AND STATUS ILIKE ?";
                parameters["2_status"] = statusFilter;
            }

            if (!string.IsNullOrEmpty(affinityFilter))
            {
                commandText += " AND AFFINITY ILIKE ?";
                // Turns * wildcards into the SQL %, so "east*" matches AFFINITY values starting
                // with "east", in any case.
                parameters["3_affinity"] = affinityFilter.Replace('*', '%');
            }

            // limit is an int, so putting it into the text is fine. Zero or a negative value is
            // passed to the server unchanged.
            commandText += $" ORDER BY CREATION_TIME DESC LIMIT {limit}";

            var result = await executor.ExecuteQueryAsync(commandText, parameters);

            return result.Select(row => new WorkflowListItem(
                row["NAME"]?.ToString() ?? string.Empty,
                row["STATUS"]?.ToString() ?? string.Empty,
                Convert.ToDateTime(row["CREATION_TIME"]),
                row["END_TIME"] != null ? Convert.ToDateTime(row["END_TIME"]) : null,
                row["LAST_ERROR_MESSAGE"]?.ToString(),
                row[AffinityColumn]?.ToString())).ToList();
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "WORKFLOW table query failed (table may not exist yet)");
            // Any failure, not only a missing table, gives an empty list. Callers cannot tell "no
            // runs" from "query failed".
            return [];
        }
    }

    protected Task WaitForResourceToBeReady(
        IDbExecutor executor,
        string resourceType,
        string resourceName,
        CancellationToken cancellationToken)
        => WaitForResourceInSchema(executor, resourceType, resourceName, SchemaName, cancellationToken);

    // Polls SHOW for the named resource in the given schema every 10 seconds until it shows up
    // or the token is cancelled. Failed checks (e.g. the schema does not exist yet) are retried.
    protected async Task WaitForResourceInSchema(
        IDbExecutor executor,
        string resourceType,
        string resourceName,
        string schemaName,
        CancellationToken cancellationToken)
    {
        var commandText =
            $"SHOW {resourceType} LIKE '{resourceName}' IN SCHEMA {SnowConvertAiDatabaseName}.{schemaName}";

        // If the token is already cancelled on entry, this returns at once without checking.
        // Cancelling during the delay throws instead.
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                var result = await executor.ExecuteQueryAsync(commandText);
                if (result.Count > 0)
                {
                    break;
                }
            }
            catch (Exception ex)
            {
                // Every exception is swallowed and polled again, so a permanent error such as a
                // missing grant keeps looping until the caller's timeout or cancellation.
                Logger.LogDebug(ex, "Resource readiness check failed (schema may not exist yet), retrying...");
            }

            // The delay runs only after a failed check or an empty result. A successful check
            // breaks out before waiting.
            await Task.Delay(TimeSpan.FromSeconds(FrequencyForCheckingResourceReadinessInSeconds), cancellationToken);
        }
    }

    // SQL state reported when the object (or its schema/database) does not exist.
    private const string ObjectMissingSqlState = "02000";
    private const int ServiceOverloadedVendorCode = 603;

    /// <summary>
    /// The number of non-terminal workflow runs in this catalog.
    /// </summary>
    public virtual async Task<Result<int>> CountUnfinishedWorkflowsAsync(CancellationToken cancellationToken = default)
    {
        // The probe runs first so a missing table, schema or database counts as zero unfinished
        // runs instead of a query error. A failed probe is passed on as this method's failure.
        var probe = await IsWorkflowTableReadyAsync(cancellationToken);
        if (!probe.TryRead(out var exists, out var error))
        {
            return Result<int>.Failure(error);
        }
        if (!exists)
        {
            return Result<int>.Success(0);
        }

        // Builds the terminal statuses as a quoted SQL list, for example 'completed', 'failed'.
        // The values are placed into the text, not bound as parameters. ILIKE ANY makes the match
        // case-insensitive.
        var terminal = string.Join(", ", WorkflowStatusValues.Terminal.Select(status => $"'{status}'"));
        var commandText =
            $"SELECT COUNT(*) AS {UnfinishedCountColumn} " +
            $"FROM {SnowConvertAiDatabaseName}.{SchemaName}.{WorkflowsTableName} " +
            $"WHERE NOT (STATUS ILIKE ANY ({terminal}))";

        try
        {
            var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), null);
            var result = await executor.ExecuteQueryAsync(commandText).WaitAsync(cancellationToken);
            var value = result.Count == 0 ? null : result[0][UnfinishedCountColumn];
            // A missing row or a null count is read as zero.
            return Result<int>.Success(value is null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            Logger.LogWarning(ex, "Unfinished workflow count failed");
            return Result<int>.Failure(
                "CDW0007",
                ExceptionUtils.FlattenException(ex),
                ("Location", $"{SnowConvertAiDatabaseName}.{SchemaName}"));
        }
    }
}
