/*
 * Runs a data migration as a managed job. StartJobAsync reports an initializing state, then
 * resolves the credential IDs in the settings into real connection strings, builds a core
 * migration orchestrator from a per-job service provider, and awaits it. When that finishes, it
 * totals the per-table results and reports a completed state. Per-table outcomes arrive through
 * DataMigrationProgressReporter, which appends to the same DataMigrationResult instance that
 * FinalizeMigrationResult later sums, so that result must be created before the reporter and the
 * run. Any exception along the way reports a Failed state, marks the job failed and is rethrown.
 */
using System;
using System.Linq;
using System.Data.Common;
using System.Threading.Tasks;
using Snowflake.DataMigrator.Core;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Progress;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration
{
    /// <summary>
    /// Orchestrates data migration operations with progress tracking and error handling.
    /// Integrates with the job management system to provide standardized async operations,
    /// state persistence, and event-driven progress reporting.
    /// </summary>
    public class DataMigrationOrchestrator(
        IJobManager<DataMigrationResult, DataMigrationStateData> jobManager,
        ICredentialsManager credentialsManager,
        ITelemetryService telemetryService,
        ILogger<DataMigrationOrchestrator>? logger = null)
        : JobOrchestratorBase<DataMigrationOptions, DataMigrationResult, DataMigrationStateData>(jobManager, credentialsManager, telemetryService, logger), IDataMigrationOrchestrator
    {
        /// <summary>
        /// Telemetry event names, passed to TrackEvent when the completed and initializing states
        /// are reported.
        /// </summary>
        private const string CompletedDataMigration = "CompleteDataMigration";
        private const string InitializedDataMigration = "InitializeDataMigration";
        /// <summary>
        /// Floor applied to the Snowflake connection_timeout: a loaded value below 120, missing or
        /// non-numeric, is replaced with 120.
        /// </summary>
        private const int MinimumDataMigrationConnectionTimeoutSeconds = 120;

        /// <summary>
        /// Gets the type of job this orchestrator manages.
        /// </summary>
        public override string JobType => "Data Migration";

        /// <summary>
        /// Translates credential IDs in the migration settings to actual connection strings.
        /// </summary>
        /// <param name="settings">The migration settings containing credential IDs.</param>
        /// <returns>A new migration settings object with translated connection strings.</returns>
        private async Task<MigrationSettings> TranslateCredentialsToConnectionStringsAsync(MigrationSettings settings, string? targetDatabase = null)
        {
            // These start as the raw values from settings, which are credential IDs rather than
            // connection strings, and are replaced only when the ID is non-empty; an empty ID
            // leaves an empty value that the check further down rejects.
            string sourceConnectionString = settings.SourceConnectionString;
            string? snowflakeConnectionString = settings.SnowflakeSettings?.ConnectionString;

            if (!string.IsNullOrEmpty(settings.SourceConnectionString))
            {
                // The platform is mapped before any credential lookup, so anything other than
                // sqlserver or redshift (any casing) throws NotSupportedException here.
                var sourceDbType = GetSourceDbTypeFromPlatform(settings.Platform);
                var qualifiedCredentialsId = new QualifiedCredentialsId 
                { 
                    DbType = sourceDbType, 
                    Id = settings.SourceConnectionString 
                };
                var loadedConnectionString = await CredentialsManager.LoadConnectionStringAsync(qualifiedCredentialsId);
                // A null or empty load counts as failure, and the message carries the credentials
                // ID that could not be resolved.
                if (string.IsNullOrEmpty(loadedConnectionString))
                {
                    throw new InvalidOperationException($"Could not load source connection string for credentials ID: {settings.SourceConnectionString}");
                }
                sourceConnectionString = loadedConnectionString;
            }

            // Load Snowflake connection string from credentials if provided
            if (!string.IsNullOrEmpty(settings.SnowflakeSettings?.ConnectionString))
            {
                // Snowflake credentials are always looked up under DbType.Snowflake, whatever the
                // source platform is.
                var snowflakeCredentialsId = new QualifiedCredentialsId 
                { 
                    DbType = DbType.Snowflake, 
                    Id = settings.SnowflakeSettings.ConnectionString 
                };
                var loadedConnectionString = await CredentialsManager.LoadConnectionStringAsync(snowflakeCredentialsId);
                if (string.IsNullOrEmpty(loadedConnectionString))
                {
                    throw new InvalidOperationException($"Could not load Snowflake connection string for credentials ID: {settings.SnowflakeSettings.ConnectionString}");
                }

                // The timeout floor is applied before the database override, so both edits land on
                // the loaded string and neither undoes the other.
                snowflakeConnectionString = EnsureMinimumConnectionTimeout(
                    loadedConnectionString,
                    MinimumDataMigrationConnectionTimeoutSeconds);

                // Apply target database override if specified
                if (!string.IsNullOrEmpty(targetDatabase))
                {
                    // The override only takes effect when a Snowflake credentials ID was supplied;
                    // otherwise targetDatabase is ignored and the empty value fails the check
                    // below.
                    snowflakeConnectionString = AddOrUpdateDatabaseInConnectionString(snowflakeConnectionString, targetDatabase);
                }
            }

            // Covers both empty IDs, which skip their lookups above and leave empty strings
            // behind.
            if (string.IsNullOrEmpty(sourceConnectionString) || string.IsNullOrEmpty(snowflakeConnectionString))
            {
                throw new InvalidOperationException("Could not load source or Snowflake connection string");
            }

            // A new settings object is built rather than editing the input, so
            // options.MigrationSettings keeps its credential IDs; the remaining fields are carried
            // over as they are.
            MigrationSettings migrationSettings;
            // If we have a Redshift migration, translate to Redshift migration settings
            if (settings is RedshiftMigrationSettings redshiftSettings)
            {
                // The Redshift subtype is rebuilt as the same subtype so Url and IamRole survive;
                // building a base MigrationSettings would drop them.
                migrationSettings = new RedshiftMigrationSettings
                {
                    Platform = settings.Platform,
                    SourceConnectionString = sourceConnectionString,
                    SnowflakeSettings = new SnowflakeSettingsDto
                    {
                        ConnectionString = snowflakeConnectionString,
                        Stage = settings.SnowflakeSettings?.Stage
                    },
                    Tables = settings.Tables,
                    TelemetrySettings = settings.TelemetrySettings,
                    SourceDriverPath = settings.SourceDriverPath,
                    Purge = settings.Purge,
                    Url = redshiftSettings.Url,
                    IamRole = redshiftSettings.IamRole
                };
            }
            else
            {
                migrationSettings = new MigrationSettings
                {
                    Platform = settings.Platform,
                    SourceConnectionString = sourceConnectionString,
                    SnowflakeSettings = new SnowflakeSettingsDto
                    {
                        ConnectionString = snowflakeConnectionString,
                        Stage = settings.SnowflakeSettings?.Stage
                    },
                    Tables = settings.Tables,
                    TelemetrySettings = settings.TelemetrySettings,
                    SourceDriverPath = settings.SourceDriverPath,
                    Purge = settings.Purge
                };
            }

            // The platform tag is set again here from the same settings value used in
            // OnInitializeTelemetryServiceTags.
            TelemetryService.CommonTags["platform"] = settings.Platform;

            return migrationSettings;
        }

        /// <summary>
        /// Ensures the connection string has at least the specified minimum connect timeout.
        /// Adds or raises the connection_timeout parameter when needed.
        /// </summary>
        /// <param name="connectionString">The connection string to process.</param>
        /// <param name="minimumTimeoutSeconds">The minimum timeout to enforce in seconds.</param>
        /// <returns>A connection string with at least the required timeout setting.</returns>
        internal static string EnsureMinimumConnectionTimeout(string connectionString, int minimumTimeoutSeconds)
        {
            // Null or empty input is returned unchanged without parsing.
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }

            // DbConnectionStringBuilder parses the key=value pairs, and its key lookup ignores
            // case, so CONNECTION_TIMEOUT also matches.
            var builder = new DbConnectionStringBuilder
            {
                ConnectionString = connectionString
            };

            var hasValidTimeout = false;
            // For example, connection_timeout=60 parses but is below 120 and gets replaced, 300 is
            // kept, and a non-numeric value fails int.TryParse and is replaced.
            if (builder.TryGetValue("connection_timeout", out var currentTimeout) &&
                currentTimeout != null &&
                int.TryParse(currentTimeout.ToString(), out var parsedTimeout) &&
                parsedTimeout >= minimumTimeoutSeconds)
            {
                hasValidTimeout = true;
            }

            if (!hasValidTimeout)
            {
                builder["connection_timeout"] = minimumTimeoutSeconds;
            }

            // The result is regenerated from the builder's entries, so its formatting can differ
            // from the input even when nothing changed.
            return builder.ConnectionString;
        }

        /// <summary>
        /// Maps platform string to DbType.
        /// </summary>
        private static DbType GetSourceDbTypeFromPlatform(string platform) => platform.ToLowerInvariant() switch
        {
            "sqlserver" => DbType.SqlServer,
            "redshift" => DbType.Redshift,
            _ => throw new NotSupportedException($"Unsupported migration platform: {platform}")
        };

        /// <summary>
        /// Virtual factory method to create the core migration orchestrator.
        /// This method can be overridden in tests to provide a fake implementation.
        /// </summary>
        /// <param name="settings">The migration settings.</param>
        /// <param name="preMigrationProgressReporter">The pre-migration progress reporter.</param>
        /// <param name="progressReporter">The data migration progress reporter.</param>
        /// <param name="telemetryService">The telemetry service.</param>
        /// <returns>The migration orchestrator instance.</returns>
        protected virtual IMigrationOrchestrator CreateDataMigrationOrchestrator(
            MigrationSettings settings,
            PreMigrationProgressReporter preMigrationProgressReporter,
            DataMigrationProgressReporter progressReporter,
            ITelemetryService telemetryService)
        {
            // A fresh service provider is configured for each job, wired with these settings and
            // reporters; GetRequiredService throws if no IMigrationOrchestrator is registered.
            var serviceProvider = MigrationServiceProvider.ConfigureServices(
                settings,
                preMigrationProgressReporter,
                progressReporter,
                telemetryService);
            return serviceProvider.GetRequiredService<IMigrationOrchestrator>();
        }

        /// <summary>
        /// Starts the data migration job with the specified options.
        /// </summary>
        /// <param name="options">The migration settings and configuration options.</param>
        /// <param name="jobContext">The job context for state management and event reporting.</param>
        /// <returns>The result of the completed data migration operation.</returns>
        protected override async Task<DataMigrationResult> StartJobAsync(DataMigrationOptions options, JobContext<DataMigrationStateData> jobContext)
        {
            try
            {
                // Units is set to the number of tables requested, before any table is processed.
                var result = InitializeMigrationResult(options.MigrationSettings.Tables.Count);

                // ReportProgress takes a function from the current state to a new one; every
                // callback in this class clones the state and edits the clone rather than the
                // state it was given.
                jobContext.ReportProgress(jobState =>
                {
                    var newJobState = jobState.Clone();
                    newJobState.Data.Phase = DataMigrationPhase.Initializing;
                    newJobState.Data.TotalTables = options.MigrationSettings.Tables.Count;
                    newJobState.Data.Timestamp = DateTime.UtcNow;

                    Logger.LogInformation("Data migration phase: {Phase} - {Operation}", newJobState.Data.Phase, "Initializing data migration");
                    TelemetryService.TrackEvent(InitializedDataMigration, newJobState.Data, jobContext.JobTags);

                    return newJobState;
                });

                // Credential resolution runs after the initializing state is reported, so a lookup
                // failure still goes through the catch block and reports Failed.
                var translatedSettings = await TranslateCredentialsToConnectionStringsAsync(
                    options.MigrationSettings,
                    options.TargetDatabase);

                // The same platform mapping is computed again, here to pick the identifier format
                // the progress reporter uses for object names.
                var sourceDbType = GetSourceDbTypeFromPlatform(options.MigrationSettings.Platform);

                var preMigrationProgressReporter = new PreMigrationProgressReporter(jobContext);
                // The reporter receives the same result instance, and its TableResults list is
                // filled while ExecuteAsync runs.
                var progressReporter = new DataMigrationProgressReporter(jobContext, result, sourceDbType);
                IMigrationOrchestrator orchestrator = CreateDataMigrationOrchestrator(
                    translatedSettings,
                    preMigrationProgressReporter,
                    progressReporter,
                    TelemetryService);

                await orchestrator.ExecuteAsync(translatedSettings);

                // Totals are derived from TableResults only after ExecuteAsync returns; the
                // running counts in the job state are not used for them.
                FinalizeMigrationResult(result);

                jobContext.ReportProgress(jobState =>
                {
                    var newJobState = jobState.Clone();

                    newJobState.Data.Phase = DataMigrationPhase.Completed;
                    newJobState.Data.Timestamp = DateTime.UtcNow;
                    newJobState.Data.TotalTables = options.MigrationSettings.Tables.Count;
                    newJobState.Data.RowsMigrated = result.TotalRowsMigrated;
                    // Here ProcessedTables counts only migrated tables, whereas the progress
                    // reporter increments it for every reported table, failed or not.
                    newJobState.Data.ProcessedTables = result.TableResults.Count(t => t.Migrated);
                    newJobState.Status = JobStatus.InProgress; // Not finished yet

                    Logger.LogInformation("Data migration phase: {Phase} - {Operation}", newJobState.Data.Phase, "Data migration completed successfully");
                    // As at initialization, the tracked payload is the updated state.
                    TelemetryService.TrackEvent(CompletedDataMigration, newJobState.Data, jobContext.JobTags);

                    return newJobState;
                });

                return result;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Data migration failed: {ErrorMessage}", ex.Message);

                jobContext.ReportProgress(jobState =>
                {
                    var newJobState = jobState.Clone();

                    newJobState.Data.Phase = DataMigrationPhase.Failed;
                    newJobState.Data.ErrorMessages.Add(ex.Message);
                    newJobState.Data.Timestamp = DateTime.UtcNow;
                    newJobState.Data.TotalTables = options.MigrationSettings.Tables.Count;
                    // The failed state zeroes rows and processed counts, replacing whatever
                    // progress was reported before the exception.
                    newJobState.Data.RowsMigrated = 0;
                    newJobState.Data.ProcessedTables = 0;

                    Logger.LogInformation("Data migration phase: {Phase} - {Operation}", newJobState.Data.Phase, $"Migration failed: {ex.Message}");
                    TelemetryService.TrackException(ex, newJobState.Data, jobContext.JobTags);

                    return newJobState;
                });

                // Failure is reported after the state update, and the bare throw rethrows the
                // original exception with its stack trace intact.
                jobContext.ReportFailure(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Sets the same platform tag that TranslateCredentialsToConnectionStringsAsync later
        /// writes from the same value.
        /// </summary>
        protected override void OnInitializeTelemetryServiceTags(string? migrationProjectId, JobContext<DataMigrationStateData> jobContext, DataMigrationOptions options)
        {
            TelemetryService.CommonTags["platform"] = options.MigrationSettings.Platform;
        }

        /// <summary>
        /// The completion telemetry payload is an anonymous object, with warnings reduced to a
        /// count instead of the full list.
        /// </summary>
        protected override object GetTelemetryJobCompletedStatePayload(DataMigrationResult result) => new
        {
            result.TotalRowsMigrated,
            result.TotalDataSizeBytes,
            result.Errors,
            warnings = result.Warnings.Count,
            result.Status
        };

        /// <summary>
        /// Seed state before any work runs, with zero tables processed out of the requested count.
        /// </summary>
        public override DataMigrationStateData CreateInitialState(DataMigrationOptions options) => new()
        {
            Phase = DataMigrationPhase.Initializing,
            Timestamp = DateTime.UtcNow,
            TotalTables = options.MigrationSettings.Tables.Count,
            ProcessedTables = 0
        };

        /// <summary>
        /// Initializes the migration result with basic information.
        /// </summary>
        /// <param name="tableCount">Total number of tables to migrate.</param>
        /// <returns>Initialized migration result.</returns>
        private static DataMigrationResult InitializeMigrationResult(int tableCount) => new()
        {
            StartTime = DateTime.UtcNow,
            Units = tableCount,
            Errors = 0,
            Status = JobStatus.InProgress,
            TotalRowsMigrated = 0,
            TotalDataSizeBytes = 0
        };

        /// <summary>
        /// Status becomes Finished even when some tables failed; for example, rows 100, 0 and 50
        /// with Migrated true, false, true give TotalRowsMigrated 150 and Errors 1.
        /// </summary>
        private static void FinalizeMigrationResult(DataMigrationResult result)
        {
            result.EndTime = DateTime.UtcNow;
            result.Status = JobStatus.Finished;
            result.TotalRowsMigrated = result.TableResults.Sum(t => t.RowsMigrated);
            result.TotalDataSizeBytes = result.TableResults.Sum(t => t.DataSizeBytes);
            result.Errors = result.TableResults.Count(t => !t.Migrated);
        }

        /// <summary>
        /// Adds or updates the database parameter in a connection string.
        /// This overrides any existing database in the connection string.
        /// </summary>
        /// <param name="connectionString">The connection string to modify.</param>
        /// <param name="database">The database name to set.</param>
        /// <returns>The modified connection string with the specified database.</returns>
        private static string AddOrUpdateDatabaseInConnectionString(string connectionString, string database)
        {
            // Within the initializer, ConnectionString is assigned before the database key, so any
            // database already in the string is overwritten rather than the other way round.
            var builder = new DbConnectionStringBuilder
            {
                ConnectionString = connectionString,
                ["database"] = database
            };

            return builder.ConnectionString;
        }

    }

    /// <summary>
    /// Reports data migration progress to the JobContext using DataMigrationStateData.
    /// Implements the IProgressReporter interface from DataMigrator.Core to provide standardized progress reporting.
    /// </summary>
    public class DataMigrationProgressReporter : IProgressReporter<TableDataMigrationProgressDto>
    {
        /// <summary>
        /// The job context whose state this reporter updates.
        /// </summary>
        private readonly JobContext<DataMigrationStateData> jobContext;
        /// <summary>
        /// Shared with DataMigrationOrchestrator.StartJobAsync, which sums this result's
        /// TableResults after the run.
        /// </summary>
        private readonly DataMigrationResult result;
        /// <summary>
        /// Decides how GetCodeUnitId formats object names.
        /// </summary>
        private readonly DbType sourceDbType;

        public DataMigrationProgressReporter(JobContext<DataMigrationStateData> jobContext, DataMigrationResult result, DbType sourceDbType)
        {
            this.jobContext = jobContext;
            this.result = result;
            this.sourceDbType = sourceDbType;
        }

        /// <summary>
        /// SQL Server names go through the shared fully-qualified-name helper, while Redshift names
        /// quote each part separately and join them as database.schema.table; any other DbType
        /// yields an empty name.
        /// </summary>
        private string GetCodeUnitId(TableDataMigrationProgressDto progressMetadata)
        {
            return sourceDbType switch
            {
                DbType.SqlServer => Snowflake.SnowConvert.Databases.Core.Identifiers.SqlIdentifiers.GetFullyQualifiedName(
                    ObjectSelector.Table(progressMetadata.SourceTableName, progressMetadata.SourceSchemaName, progressMetadata.SourceDatabase), sourceDbType),
                DbType.Redshift => $"{RedshiftIdentifiers.QuoteIdentifierPart(progressMetadata.SourceDatabase)}.{RedshiftIdentifiers.QuoteIdentifierPart(progressMetadata.SourceSchemaName)}.{RedshiftIdentifiers.QuoteIdentifierPart(progressMetadata.SourceTableName)}",
                _ => string.Empty
            };
        }

        /// <summary>
        /// Each call records one table's outcome in both the shared result and the job state.
        /// </summary>
        public void ReportProgress(TableDataMigrationProgressDto progressMetadata)
        {
            jobContext.ReportProgress(jobState =>
            {
                var newJobState = jobState.Clone();

                var codeUnitId = GetCodeUnitId(progressMetadata);

                // Size is converted from MB to bytes and truncated by the cast; for example, 1.5
                // MB becomes 1572864 bytes.
                var tableResult = new TableMigrationResult
                {
                    ObjectName = codeUnitId,
                    SourceDatabase = progressMetadata.SourceDatabase,
                    TargetDatabase = progressMetadata.TargetDatabase,
                    SourceSchemaName = progressMetadata.SourceSchemaName,
                    TargetSchemaName = progressMetadata.TargetSchemaName,
                    SourceTableName = progressMetadata.SourceTableName,
                    TargetTableName = progressMetadata.TargetTableName,
                    SourceTableRows = progressMetadata.SourceTableRows,
                    MigratedTableRows = progressMetadata.MigratedTableRows,
                    Migrated = progressMetadata.IsTableMigrated,
                    RowsMigrated = progressMetadata.MigratedTableRows,
                    DataSizeBytes = (long)(progressMetadata.TableSizeInMb * 1024 * 1024),
                    ErrorMessage = progressMetadata.ErrorMessage
                };

                // The shared result is changed inside the state callback, so it grows each time
                // the callback runs.
                result.TableResults.Add(tableResult);
                newJobState.Data.ProcessedTables++;
                // The percentage uses TotalTables from the incoming state; for example, 2
                // processed out of 4 gives 50, and with TotalTables 0 the float division gives
                // infinity instead of throwing.
                newJobState.Percentage = 100f * newJobState.Data.ProcessedTables / jobState.Data.TotalTables;

                // Ensure progress shows as InProgress
                newJobState.Status = JobStatus.InProgress;

                newJobState.Data.Phase = DataMigrationPhase.DataTransfer;
                newJobState.Data.Timestamp = DateTime.UtcNow;
                newJobState.Data.CurrentTable = progressMetadata.SourceTableName;
                // TotalRows and RowsMigrated describe only the latest reported table, not a
                // running total.
                newJobState.Data.TotalRows = progressMetadata.SourceTableRows;
                newJobState.Data.RowsMigrated = progressMetadata.MigratedTableRows;

                // FailedTables is incremented for each table reported as not migrated, alongside
                // the ProcessedTables increment above.
                if (!progressMetadata.IsTableMigrated)
                {
                    newJobState.Data.FailedTables++;
                }

                // Error text is collected whenever it is present, even for tables marked as
                // migrated.
                if (progressMetadata.ErrorMessage != null)
                {
                    newJobState.Data.ErrorMessages.Add(progressMetadata.ErrorMessage);
                }

                return newJobState;
            });
        }
    }
}
