/*
 * Deploys and inspects the Data Migration Orchestrator SPCS service on top of the shared SPCS base
 * class. Its service spec is the base spec plus environment variables holding the fully qualified
 * worker and orchestrator service names and, when a source resolves one, an ingest warehouse.
 * ConfigureWorkerServiceName must run before the spec is built for a custom worker name to appear
 * there. WaitForSchemaMigrationsToBeReady polls the migration table until enough migrations
 * succeed, one fails, or five minutes pass. IsNotSetUpAsync probes that table and then the service
 * to tell whether nothing exists yet.
 */
using Microsoft.Extensions.Logging;
using Snowflake.Data.Client;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Databases.Snowflake.Spcs;
using Snowflake.SnowConvert.Databases.Utils;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Manages the full lifecycle of the Data Migration Orchestrator SPCS service.
/// The orchestrator manages schema deployment for data migration in Snowflake.
/// </summary>
public class SnowflakeOrchestratorService : SnowflakeSpcsServiceBase, ISnowflakeOrchestratorService
{
    /// <summary>
    /// Optional; when null or resolving to a blank value, the spec carries no
    /// SNOWFLAKE_INGEST_WAREHOUSE variable.
    /// </summary>
    private readonly IOrchestratorIngestWarehouseSource? _ingestWarehouseSource;

    private const string SchemaMigrationTableName = "SCHEMA_MIGRATION_DATA_MIGRATION_VALIDATION_FRAMEWORK";
    /// <summary>
    /// With a 10 second interval inside the 5 minute bound, the table is queried at most about 30
    /// times before the wait times out.
    /// </summary>
    private const int PollIntervalSeconds = 10;
    private const int TimeoutMinutes = 5;
    /// <summary>
    /// Number of succeeded rows WaitForMigrationCount needs before it returns; 92 succeeded and 0
    /// failed keeps it polling.
    /// </summary>
    private const int Migrations = 93;

    protected override string ServiceDisplayName => "Data Migration Orchestrator";
    protected override string ServiceName => "DATA_MIGRATION_SERVICE";
    protected override string ServiceImageName => "data-migration-orchestrator";
    protected override string ContainerName => "orchestrator";
    protected override string TargetImageVersion => "1.50.0";

    // These constants are passed as environment variables to the SPCS services.
    private const string SuspendAgentServiceEnv = "DM_SPCS_SUSPEND_AGENT_SERVICE";
    private const string SuspendOrchestratorServiceEnv = "DM_SPCS_SUSPEND_ORCHESTRATOR_SERVICE";

    /// <summary>
    /// Used in the agent environment variable until ConfigureWorkerServiceName replaces it with a
    /// sanitised name.
    /// </summary>
    private string _workerServiceName = "DATA_EXCHANGE_WORKER_SERVICE";

    public SnowflakeOrchestratorService(
        IExecutorProvider executorProvider,
        ILogger<SnowflakeOrchestratorService> logger,
        IOrchestratorIngestWarehouseSource? ingestWarehouseSource = null)
        : base(executorProvider, logger)
    {
        _ingestWarehouseSource = ingestWarehouseSource;
    }

    public void ConfigureWorkerServiceName(string workerServiceName)
    {
        _workerServiceName = SnowflakeWorkerService.SanitizeServiceName(workerServiceName);
    }

    protected override SpcsServiceSpec BuildServiceSpec(
        string image, string warehouseName, SourceServiceParams sourceParams,
        string? affinity = null)
    {
        var baseSpec = base.BuildServiceSpec(image, warehouseName, sourceParams, affinity);
        var agentService = new SnowflakeIdentifier(
            SnowConvertAiDatabaseName, SchemaName, _workerServiceName);
        var orchestratorService = new SnowflakeIdentifier(
            SnowConvertAiDatabaseName, SchemaName, ServiceName);

        // Capacity covers the base entries plus the two suspend variables; the optional ingest
        // entry may grow the list by one.
        var envEntries = new List<KeyValuePair<string, string>>(baseSpec.Env.Count + 2);
        envEntries.AddRange(baseSpec.Env);
        envEntries.Add(new KeyValuePair<string, string>(SuspendAgentServiceEnv, agentService.AsFullyQualifiedName));
        envEntries.Add(new KeyValuePair<string, string>(SuspendOrchestratorServiceEnv, orchestratorService.AsFullyQualifiedName));

        var envList = envEntries;
        // Resolve runs on every spec build; null, empty or whitespace values add nothing, and any
        // other value is trimmed before QuoteYamlEnvValue.
        var ingestWarehouse = this._ingestWarehouseSource?.Resolve();
        if (!string.IsNullOrWhiteSpace(ingestWarehouse))
        {
            envList.Add(new KeyValuePair<string, string>("SNOWFLAKE_INGEST_WAREHOUSE", QuoteYamlEnvValue(ingestWarehouse!.Trim())));
        }

        // Env is the only field that differs from the base spec; container, image, resources and
        // secrets are copied across.
        return new SpcsServiceSpec
        {
            ContainerName = baseSpec.ContainerName,
            Image = baseSpec.Image,
            RequestsMemory = baseSpec.RequestsMemory,
            RequestsCpu = baseSpec.RequestsCpu,
            Secrets = baseSpec.Secrets,
            Env = envList
        };
    }

    /// <summary>
    /// Blocks until the SCHEMA_MIGRATION_DATA_MIGRATION_VALIDATION_FRAMEWORK table contains
    /// the expected number of successfully applied migrations, or the timeout is reached.
    /// </summary>
    public Task WaitForSchemaMigrationsToBeReady(CancellationToken cancellationToken = default)
    {
        // One executor is obtained up front and reused by every poll in the loop.
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        // The whole polling loop is bounded to TimeoutMinutes (5). On expiry it throws
        // TimeoutException, and the loop itself is cancelled.
        return WaitBoundedAsync(loopToken => WaitForMigrationCount(executor, loopToken), TimeSpan.FromMinutes(TimeoutMinutes), cancellationToken);
    }

    /// <summary>
    /// True when the orchestrator hasn't been set up: the migrations table is missing and the
    /// service does not exist. False means something may already exist.
    /// </summary>
    public async Task<bool> IsNotSetUpAsync(CancellationToken cancellationToken = default)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());

        // The table is checked first; only a missing-object error moves on to the service check,
        // and any other error answers false so a later readiness wait decides.
        try
        {
            await executor.ExecuteQueryAsync(MigrationCountQuery);
            // The migrations table exists, so the orchestrator has been set up before, whether or not its service still runs.
            return false;
        }
        catch (Exception ex) when (IsMissingObjectError(ex))
        {
            Logger.LogDebug(ex,
                "{TableName} is missing; checking for the orchestrator service",
                SchemaMigrationTableName);
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex,
                "{TableName} could not be read; leaving the readiness wait to decide",
                SchemaMigrationTableName);
            return false;
        }

        // Cancellation is honoured between the two queries, before the service is described.
        cancellationToken.ThrowIfCancellationRequested();

        var service = new SnowflakeIdentifier(SnowConvertAiDatabaseName, SchemaName, ServiceName);
        try
        {
            // An empty DESCRIBE result counts as not set up, as does a missing-object error; any
            // other error returns false.
            return (await executor.ExecuteQueryAsync($"DESCRIBE SERVICE {service.AsFullyQualifiedName}")).Count == 0;
        }
        catch (Exception ex) when (IsMissingObjectError(ex))
        {
            return true;
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex,
                "{ServiceDisplayName} Service could not be described; leaving the readiness wait to decide",
                ServiceDisplayName);
            return false;
        }
    }

    /// <summary>
    /// Unwraps to the innermost SnowflakeDbException and matches only error code 2003; any other
    /// code, or no Snowflake exception at all, is not treated as missing.
    /// </summary>
    private static bool IsMissingObjectError(Exception ex) =>
        ExceptionUtils.GetInnermostSnowflakeDbException(ex) is { ErrorCode: ObjectNotFoundErrorCode };

    private const int ObjectNotFoundErrorCode = 2003;

    /// <summary>
    /// COUNT_IF yields one row with two counts, and rows whose SUCCESS is NULL land in neither. The
    /// table is read from CommonSchemaName, not SchemaName.
    /// </summary>
    private static string MigrationCountQuery =>
        $"SELECT\n" +
        $"    COUNT_IF(SUCCESS = TRUE)  AS SUCCEEDED,\n" +
        $"    COUNT_IF(SUCCESS = FALSE) AS FAILED\n" +
        $"FROM {SnowConvertAiDatabaseName}.{CommonSchemaName}.{SchemaMigrationTableName}";

    private async Task WaitForMigrationCount(IDbExecutor executor, CancellationToken cancellationToken)
    {
        var query = MigrationCountQuery;

        while (true)
        {
            cancellationToken.ThrowIfCancellationRequested();

            try
            {
                var result = await executor.ExecuteQueryAsync(query);
                // An empty result neither logs nor fails; the loop just waits and polls again.
                if (result.Count > 0)
                {
                    // A NULL count becomes 0, so SUCCEEDED 90 with FAILED NULL logs 90/93 and
                    // waits.
                    var succeeded = Convert.ToInt64(result[0]["SUCCEEDED"] ?? 0);
                    var failed = Convert.ToInt64(result[0]["FAILED"] ?? 0);

                    // Failures are checked before the success count, so one failed row ends the
                    // wait even when 93 or more succeeded.
                    if (failed > 0)
                    {
                        throw new InvalidOperationException(
                            $"Orchestrator schema migration failed: {failed} migration(s) did not succeed.");
                    }
                    if (succeeded >= Migrations)
                    {
                        break;
                    }
                    Logger.LogDebug("Orchestrator schema migrations: {Count}/{Expected} succeeded",
                        succeeded, Migrations);
                }
            }
            catch (InvalidOperationException)
            {
                // Rethrows so the failure above, or any other InvalidOperationException raised in
                // the try, ends the wait instead of being retried below.
                throw;
            }
            catch (Exception ex)
            {
                // Every other error, such as the table not existing yet, is logged and retried
                // after the delay.
                Logger.LogDebug(ex,
                    "{TableName} count check failed (table may not exist yet), retrying...",
                    SchemaMigrationTableName);
            }

            // The delay takes the loop token, so a timeout or caller cancellation interrupts the
            // sleep rather than waiting out the 10 seconds.
            await Task.Delay(TimeSpan.FromSeconds(PollIntervalSeconds), cancellationToken);
        }
    }
}
