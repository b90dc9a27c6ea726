/*
 * Deploys a job's selected SQL objects either to Snowflake or back to the source database, and
 * reports a result for each object. StartJobAsync loads the stored connection string and picks
 * source or target deployment operations by DeployTarget. It then hands off to DeployObjects,
 * which sorts the objects, groups them by database and runs these steps in order: container setup,
 * ETL helper-schema privilege checks, optional DROPs, CREATEs, ETL deployment and an optional
 * dynamic SQL check. A privilege or DROP failure, and a container failure when ContinueOnError is
 * off, finalizes the result as Failed before any CREATE runs. The dynamic SQL check walks the same
 * groups, visits only procedures the result marks as deployed, and runs EXPLAIN on each statement
 * extracted from their bodies.
 */
using System.IO.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Miberia.Common.TelemetryMonitor.Interfaces;

using DeployObjectType = Snowflake.SnowConvert.Databases.Abstractions.Models.TopLevelObjectType;
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;


/// <summary>
/// Orchestrator for deploying converted SQL code to Snowflake or back to the source database.
/// </summary>
public partial class CodeDeploymentOrchestrator
    : JobOrchestratorBase<CodeDeploymentOptions, CodeDeploymentResult, CodeDeploymentStateData>,
     ICodeDeploymentOrchestrator
{
    private readonly IDatabaseOperationsFactory dbOperationsFactory;
    private readonly IEtlDeploymentExecutor etlExecutor;
    /// <summary>
    /// Created by the constructor around the injected file system and the base class Logger rather
    /// than being injected itself.
    /// </summary>
    private readonly EtlSqlFileBinder etlSqlFileBinder;
    private readonly IFileSystem fileSystem;

    private const string SessionDefaultSchemaLabel = "session default";

    /// <summary>
    /// Prepended to the DROP error when a failed drop stops the job, so the object's error reads
    /// "DROP failed: " followed by the drop error text.
    /// </summary>
    internal const string DropFailedPrefix = "DROP failed: ";

    internal const string CommentOnlySkipReason = "Comment-only file: no statement to deploy";

    private const string UndeclaredEtlSchema = "PUBLIC";

    /// <summary>
    /// Defaults to DynamicSqlExtractor.Extract. Because it is an init-only delegate, an object
    /// initializer can supply another parser, and the dynamic SQL check always calls through this
    /// property.
    /// </summary>
    internal Func<string, ProcedureDynamicSql> ExtractDynamicSql { get; init; } = DynamicSqlExtractor.Extract;

    public CodeDeploymentOrchestrator(
        IJobManager<CodeDeploymentResult, CodeDeploymentStateData> jobManager,
        IDatabaseOperationsFactory dbOperationsFactory,
        IEtlDeploymentExecutor etlExecutor,
        ICredentialsManager credentialsManager,
        ITelemetryService telemetryService,
        IFileSystem fileSystem,
        ILogger<CodeDeploymentOrchestrator>? logger = null)
        : base(jobManager, credentialsManager, telemetryService, logger)
    {
        this.dbOperationsFactory = dbOperationsFactory;
        this.etlExecutor = etlExecutor;
        this.fileSystem = fileSystem;
        // Logger here is the base class property; the base constructor call has already run, so it
        // is set before the binder receives it.
        etlSqlFileBinder = new EtlSqlFileBinder(fileSystem, Logger);
    }

    public override string JobType => "Code Deployment";

    protected override void OnInitializeTelemetryServiceTags(
        string migrationProjectId,
        JobContext<CodeDeploymentStateData> jobContext,
        CodeDeploymentOptions options)
    {
        TelemetryService.CommonTags["databaseType"] = options.DatabaseType.ToString();
        TelemetryService.CommonTags["deployTarget"] = options.DeployTarget.GetEnumMemberValue();
    }

    /// <summary>
    /// Wire payload for <c>jobStarted.state</c>.
    /// </summary>
    protected override object? GetTelemetryJobInitialStatePayload(JobContext<CodeDeploymentStateData> jobContext)
        => new
        {
            StartTime = DateTime.UtcNow.ToString("o"),
            TotalObjects = jobContext.State.Data.TotalObjects,
        };

    /// <summary>
    /// Wire payload for <c>jobCompleted.state</c>.
    /// </summary>
    protected override object? GetTelemetryJobCompletedStatePayload(CodeDeploymentResult result)
        => new
        {
            StartTime = result.StartTime,
            EndTime = result.EndTime,
            Units = result.Units,
            Errors = result.Errors,
            ExecutionTimeInMilliseconds = result.ExecutionTimeInMilliseconds,
            Status = result.Status.ToString(),
            TotalObjects = result.ObjectDeploymentResult.Count,
        };

    /// <summary>
    /// Starts the actual code deployment operation.
    /// </summary>
    protected override async Task<CodeDeploymentResult> StartJobAsync(
        CodeDeploymentOptions options,
        JobContext<CodeDeploymentStateData> jobContext)
    {
        try
        {
            // Throws when no connection string is stored; the catch below records that message on
            // the job before rethrowing.
            var connectionString = await LoadConnectionStringAsync(options);

            // Deploying to the source runs the source engine's own operations;
            // every other target uses the target operations.
            var deploymentOperations = options.DeployTarget == DeployTarget.Source
                ? dbOperationsFactory.CreateSourceOperations(options.DatabaseType, connectionString, jobContext.CancellationToken).Deployment
                : dbOperationsFactory.CreateTargetOperations(connectionString, jobContext.CancellationToken).Deployment;

            return await DeployObjects(options, deploymentOperations, jobContext);
        }
        catch (Exception ex)
        {
            // Reporting first and then using a bare throw keeps the original exception and its
            // stack trace for the caller, while the job context still gets the message.
            jobContext.ReportFailure(ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Reads the connection string stored for the job's credentials.
    /// Throws <see cref="InvalidOperationException"/> when none is stored.
    /// </summary>
    private async Task<string> LoadConnectionStringAsync(CodeDeploymentOptions options)
    {
        var connectionString = await CredentialsManager.LoadConnectionStringAsync(new QualifiedCredentialsId
        {
            DbType = options.DatabaseType,
            Id = options.CredentialsId,
        });

        // Only null triggers the throw; an empty string is passed on to the operations factory.
        if (connectionString == null)
        {
            throw new InvalidOperationException(
                $"Connection string not found for credential '{options.CredentialsId}' ({options.DatabaseType}). " +
                "CLI resolution should have rejected this earlier; this indicates an internal contract violation.");
        }

        return connectionString;
    }

    /// <summary>
    /// Deploys the selected objects in deployment order: prepares containers, checks ETL
    /// helper-schema privileges, runs DROPs when replacing, then CREATEs, ETL objects and
    /// the optional dynamic SQL check.
    /// </summary>
    private async Task<CodeDeploymentResult> DeployObjects(
        CodeDeploymentOptions options,
        IDeploymentOperations deploymentOperations,
        JobContext<CodeDeploymentStateData> jobContext)
    {
        var result = InitializeDeploymentResult(options);

        // The ETL schema and the deployment location are resolved only for Snowflake. For any
        // other target, resolvedEtlSchema stays null and result.Location keeps whatever
        // InitializeDeploymentResult set.
        string? resolvedEtlSchema = null;
        if (options.DeployTarget == DeployTarget.Snowflake)
        {
            resolvedEtlSchema = ResolveSingleEtlSchema(options.EtlObjects);
            result.Location = await etlExecutor.ResolveDeploymentLocationAsync(
                options.CredentialsId,
                options.SelectedDatabase,
                resolvedEtlSchema);
        }

        // Collected only for this log message; the sort below applies the same int.MaxValue
        // fallback.
        var unorderedObjects = options.Objects
            .Where(o => !o.DeploymentOrder.HasValue)
            .Select(o => o.Name)
            .ToList();
        if (unorderedObjects.Count > 0)
        {
            Logger.LogInformation(
                "Objects without deploymentOrder will be placed last (int.MaxValue fallback). Count={Count}. Objects={Objects}",
                unorderedObjects.Count,
                string.Join(", ", unorderedObjects));
        }

        // Ties, including every object without an order, are broken by type priority. For example,
        // orders 2, null and 1 sort to 1, 2, null. OrderBy is stable, so objects with equal order
        // and equal priority keep their input order.
        var orderedObjects = options.Objects
            .OrderBy(o => o.DeploymentOrder ?? int.MaxValue)
            .ThenBy(o => GetTypeDeploymentPriority(o.Type))
            .ToList();

        // When bindings exist and the target is Snowflake, no single selected database is passed,
        // so grouping follows the bindings; the original selection still goes in as the last
        // argument.
        var selectedDatabase = options.DatabaseBindings is { Count: > 0 } && options.DeployTarget == DeployTarget.Snowflake
            ? null
            : options.SelectedDatabase;
        var groups = await DatabaseGroupResolver.ResolveAsync(
            orderedObjects,
            options.DeployTarget,
            options.DatabaseBindings,
            selectedDatabase,
            options.SelectedDatabase);
        var databaseBindings = DatabaseBindingSubstitutor.WithAimDatabase(
            options.DatabaseBindings,
            DatabaseGroupResolver.ResolveAimDatabase(options.DeployTarget, options.DatabaseBindings, options.SelectedDatabase));
        // Computed once and shared by container setup, the privilege check and ETL deployment, so
        // all three see the same placement.
        var etlPlacements = PlaceEtlPackages(options);

        var targetsSnowflake = options.DeployTarget == DeployTarget.Snowflake;
        // Containers are always prepared for Snowflake, but for the source only when its database
        // type pre-creates source schemas.
        if (targetsSnowflake
            || (options.DeployTarget == DeployTarget.Source && DatabaseCapabilities.PreCreatesSourceSchemas(options.DatabaseType)))
        {
            // A container failure ends the job only when ContinueOnError is false; otherwise
            // deployment goes on with whatever containers exist.
            if (!await EnsureContainersAsync(options, deploymentOperations, groups, etlPlacements, result, targetsSnowflake)
                && !options.ContinueOnError)
            {
                FinalizeDeploymentResult(result, JobStatus.Failed);
                return result;
            }
        }

        // Unlike container setup, a privilege failure always stops the job, whatever
        // ContinueOnError says.
        if (!await CheckEtlHelperSchemaPrivilegesAsync(options, deploymentOperations, etlPlacements, result, jobContext))
        {
            FinalizeDeploymentResult(result, JobStatus.Failed);
            return result;
        }

        // Stays null without Replace, so the annotation step below gets null skipped drops and the
        // failed-drop attribution is not run.
        DropPhaseResult? dropPhase = null;
        if (options.Replace)
        {
            dropPhase = await RunDropStatementsAsync(options, deploymentOperations, groups);
            // A FailedObject ends the job before any CREATE runs, with its error prefixed by
            // DropFailedPrefix.
            if (dropPhase.FailedObject != null)
            {
                AppendObjectError(result, dropPhase.FailedObject, DropFailedPrefix + dropPhase.Error, null);
                FinalizeDeploymentResult(result, JobStatus.Failed);
                return result;
            }
        }

        // Both annotation steps run after all CREATEs because they match create failures against
        // drops that were skipped or that failed and were continued past.
        await RunCreateStatementsAsync(options, deploymentOperations, jobContext, groups, databaseBindings, result);
        AnnotateFailuresAfterSkippedDrops(result, dropPhase?.SkippedDrops);
        if (dropPhase != null)
        {
            AttributeCreateFailuresToFailedDrops(result, dropPhase.ContinuedFailures);
        }

        // ETL objects and the dynamic SQL check come after the SQL objects. This method then
        // finalizes with Finished even if individual objects recorded errors.
        await DeployEtlObjectsAsync(options, jobContext, result, resolvedEtlSchema, etlPlacements);
        await CheckDeployedDynamicSqlAsync(options, deploymentOperations, groups, result, jobContext.CancellationToken);
        FinalizeDeploymentResult(result, JobStatus.Finished);
        return result;
    }

    /// <summary>
    /// Checks the dynamic SQL statements of every deployed procedure against the target,
    /// once per procedure, and records one result per statement.
    /// </summary>
    private async Task CheckDeployedDynamicSqlAsync(
        CodeDeploymentOptions options,
        IDeploymentOperations deploymentOperations,
        IReadOnlyList<DatabaseGroupResolver.Group> groups,
        CodeDeploymentResult result,
        CancellationToken cancellationToken)
    {
        // Runs only when the check is requested and the target is Snowflake.
        if (!options.CheckDynamicSql || options.DeployTarget != DeployTarget.Snowflake)
        {
            return;
        }

        // Keyed by name plus code unit id, so two procedures with the same name in different code
        // units are counted separately.
        var deployed = result.ObjectDeploymentResult
            .Where(r => r.Deployed && r.ObjectType == DeployObjectType.Procedure)
            .Select(r => (r.ObjectName, r.CodeUnitId))
            .ToHashSet();
        // A procedure that appears in more than one group or entry is checked once, because Add
        // returns false for a pair it already holds.
        var seen = new HashSet<(string, string)>();

        foreach (var group in groups)
        {
            foreach (var (obj, statementText) in group.Entries)
            {
                if (obj.Type != DeployObjectType.Procedure
                    || statementText == null
                    || !deployed.Contains((obj.Name, obj.CodeUnitId))
                    || !seen.Add((obj.Name, obj.CodeUnitId)))
                {
                    continue;
                }

                cancellationToken.ThrowIfCancellationRequested();
                // Bindings are applied before extraction, so the extractor reads the substituted
                // text rather than the raw statement.
                var sql = options.DatabaseBindings == null
                    ? statementText
                    : DatabaseBindingSubstitutor.Apply(statementText, options.DatabaseBindings, options.DeployTarget);

                ProcedureDynamicSql found;
                // A body that cannot be parsed is logged and skipped, and it adds no check result
                // at all.
                try
                {
                    found = ExtractDynamicSql(sql);
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(ex, "Dynamic SQL check skipped {Procedure}: its body could not be parsed.", obj.Name);
                    continue;
                }

                // The group's resolved target database is preferred; a blank or null target falls
                // back to the object's own database.
                var database = string.IsNullOrWhiteSpace(group.ResolvedTarget) ? obj.Database : group.ResolvedTarget;
                foreach (var statement in found.Statements)
                {
                    // Statements are checked one after another, each awaited, adding exactly one
                    // result per extracted statement.
                    result.DynamicSqlChecks.Add(
                        await CheckDynamicStatementAsync(deploymentOperations, obj, statement, found.CreatedObjects, database));
                }
            }
        }

        // The summary is logged only when at least one statement was checked.
        if (result.DynamicSqlChecks.Count > 0)
        {
            var summary = result.DynamicSqlSummary;
            Logger.LogInformation(
                "Dynamic SQL check: {Passed} passed, {Failed} failed, {NotChecked} not checked.",
                summary.Passed,
                summary.Failed,
                summary.NotChecked);
        }
    }

    /// <summary>
    /// Runs EXPLAIN on one rendered dynamic SQL statement. Statements that reference an
    /// object the procedure creates at run time are reported as not checked.
    /// </summary>
    private async Task<DynamicSqlCheckResult> CheckDynamicStatementAsync(
        IDeploymentOperations deploymentOperations,
        CodeDeploymentOptions.CodeDeploymentObject procedure,
        DynamicSqlStatement statement,
        IReadOnlySet<string> createdObjects,
        string database)
    {
        // A statement the extractor could not render is never sent to EXPLAIN, and the reason
        // recorded is the extractor's own.
        if (statement.Rendered == null)
        {
            return CreateCheckResult(procedure, statement, "notChecked", statement.NotCheckedReason);
        }

        var explain = await deploymentOperations.ExplainAsync(statement.Rendered, database, procedure.Schema);
        if (explain.Ok)
        {
            return CreateCheckResult(procedure, statement, "passed", null);
        }

        // Prefers Details, then Message, then an empty string, so the recorded error is never
        // null.
        var error = explain.Error?.Details ?? explain.Error?.Message ?? string.Empty;
        // Only code DEP0027 continues to the compile-failure path. Any other code, or a null
        // Error, is reported as notChecked.
        if (explain.Error?.Code != "DEP0027")
        {
            Logger.LogWarning(
                "Dynamic SQL statement {Index} in {Procedure} could not be checked: {Error}",
                statement.Index,
                procedure.Name,
                error);
            return CreateCheckResult(procedure, statement, "notChecked", "EXPLAIN could not run: " + error);
        }

        // If the error names an object the procedure itself creates when it runs, the statement
        // cannot compile before then, so it is reported as notChecked rather than failed.
        var missingObject = DynamicSqlCompileErrors.MissingObjectCreatedAtRunTime(error, createdObjects);
        if (missingObject != null)
        {
            return CreateCheckResult(
                procedure,
                statement,
                "notChecked",
                "it uses `" + missingObject + "`, which the procedure creates when it runs");
        }

        Logger.LogWarning(
            "Dynamic SQL statement {Index} in {Procedure} does not compile: {Error}",
            statement.Index,
            procedure.Name,
            error);
        // Reached only for DEP0027 errors that don't involve a run-time-created object, and the
        // error text becomes the failure reason.
        return CreateCheckResult(procedure, statement, "failed", error);
    }
}
