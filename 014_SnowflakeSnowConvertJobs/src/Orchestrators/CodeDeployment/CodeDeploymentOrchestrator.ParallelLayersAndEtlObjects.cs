/*
 * Deploys one dependency layer of converted objects concurrently and then deploys ETL packages to
 * Snowflake. The layer method runs up to the given parallelism of workers that write counters and
 * progress under one shared lock. It keeps each object's deferred retry in its batch position and
 * reports whether any object failed. The ETL path works on placements from PlaceEtlPackages, which
 * pair each package with a resolved database or an unplaced catalog name. It deploys supporting
 * artifacts first and stops if any fail; otherwise it prepares linked-task placeholders, deploys
 * the packages in DeploymentOrder, and then activates tasks in every database that got a completed
 * task part.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Results;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Orchestrates deployment of converted code to target databases.
/// Deploys objects from converted output in phases to respect dependencies.
/// </summary>
public partial class CodeDeploymentOrchestrator
    : JobOrchestratorBase<CodeDeploymentOptions, CodeDeploymentResult, CodeDeploymentStateData>,
      ICodeDeploymentOrchestrator
{
    /// <summary>
    /// Returns true when at least one object in the batch failed; deferred retries are appended to
    /// the caller's list in batch order, whatever order the workers finish in.
    /// </summary>
    private async System.Threading.Tasks.Task<bool> RunCreateLayerParallelAsync(
        CodeDeploymentOptions options,
        IDeploymentOperations deploymentOperations,
        JobContext<CodeDeploymentStateData> jobContext,
        IReadOnlyList<(CodeDeploymentOptions.CodeDeploymentObject Obj, string Sql)> batch,
        int effectiveParallelism,
        string resolvedTarget,
        IReadOnlyDictionary<string, string>? databaseBindings,
        CodeDeploymentResult result,
        List<DeferredRetry> deferredRetries,
        List<PendingAfterCreate> pendingAfterCreate)
    {
        // One result lock shared by every worker for everything that mutates
        // shared state: result counters AND the progress updates.
        var resultLock = new object();
        // Read only after Parallel.ForEachAsync has returned or thrown, so the final count
        // includes every worker that finished.
        var failureCount = 0;
        // One slot per batch position; a slot stays null for objects that return no retry or never
        // start because the layer was cancelled.
        var layerRetries = new DeferredRetry?[batch.Count];

        // Linked CTS lets us cancel unstarted work on the first failure when
        // ContinueOnError is false, while still honouring the outer cancellation token.
        using var layerCts = CancellationTokenSource.CreateLinkedTokenSource(jobContext.CancellationToken);

        try
        {
            var parallelOptions = new ParallelOptions
            {
                MaxDegreeOfParallelism = effectiveParallelism,
                CancellationToken = layerCts.Token
            };

            // The filter swallows only the layer's own cancellation; if the outer job token is
            // cancelled, or a worker throws anything else, the exception reaches the caller.
            try
            {
                // Each entry is paired with its batch index so that its retry lands in the
                // matching layerRetries slot.
                await Parallel.ForEachAsync(
                    batch.Select((entry, index) => (entry: entry, index: index)),
                    parallelOptions,
                    async (item, ct) =>
                {
                    var (entry, index) = item;
                    var (obj, sql) = entry;

                    // A worker scheduled after a failure has cancelled the layer stops here
                    // instead of deploying its object.
                    ct.ThrowIfCancellationRequested();

                    // The same resultLock is passed in, so any shared-state writes made inside
                    // ProcessSingleObjectAsync use the same lock as this loop.
                    var attempt = await ProcessSingleObjectAsync(
                        obj, sql, resolvedTarget, options.RetryAttempts,
                        deploymentOperations, result, options.DeployTarget, options.DatabaseType, databaseBindings, pendingAfterCreate, options.IdentityBindings, resultLock);

                    // Each index belongs to exactly one worker, so this write needs no lock.
                    layerRetries[index] = attempt.Retry;

                    // All shared-state mutations and progress updates live under one lock so
                    // we never have two threads writing concurrently.
                    lock (resultLock)
                    {
                        SendProgressUpdate(jobContext, attempt.Outcome);

                        if (attempt.Outcome == ObjectOutcome.Failed)
                        {
                            Interlocked.Increment(ref failureCount);
                            // With ContinueOnError true, every object in the layer is attempted
                            // and failures are only counted.
                            if (!options.ContinueOnError)
                            {
                                // Cancel unstarted sibling work for this layer. The linked CTS only
                                // observes the parent — cancelling it does not propagate upward.
                                layerCts.Cancel();
                            }
                        }
                    }
                });
            }
            catch (OperationCanceledException) when (layerCts.IsCancellationRequested && !jobContext.CancellationToken.IsCancellationRequested)
            {
                // Sibling tasks observed the layer-level cancellation triggered by the first failure;
                // the captured failureCount is the authoritative record so swallow this.
                Logger.LogDebug("Parallel deploy layer aborted after a failure; unstarted batch items were not attempted.");
            }

            // OfType drops the null slots, so only real retries are queued.
            deferredRetries.AddRange(layerRetries.OfType<DeferredRetry>());

            // Example: a batch of five with two failed objects and ContinueOnError true gives
            // failureCount 2, so this returns true.
            return failureCount > 0;
        }
        finally
        {
            layerCts?.Dispose();
        }
    }

    // ==================== ETL deployment ====================
    /// <summary>
    /// Deploys resolved ETL packages (Tasks / Streams / the ETL ".zip" repository) after their
    /// required supporting artifacts, then activates the deployed tasks.
    /// </summary>
    private async System.Threading.Tasks.Task DeployEtlObjectsAsync(
        CodeDeploymentOptions options,
        JobContext<CodeDeploymentStateData> jobContext,
        CodeDeploymentResult result,
        string resolvedEtlSchema,
        IReadOnlyList<EtlPackagePlacement> etlPlacements)
    {
        Logger.LogInformation(
            "ETL deploy gate: DeployTarget={Target}, EtlObjects.Count={Count}",
            options.DeployTarget, options.EtlObjects.Count);

        // ETL objects are Snowflake-only; other targets don't run them.
        if (options.DeployTarget != DeployTarget.Snowflake || options.EtlObjects.Count == 0)
        {
            return;
        }

        var snowflakeDatabase = options.SelectedDatabase;
        // The selected database is also passed as the AIM_DB default, so no package is deployed
        // without it.
        if (string.IsNullOrEmpty(snowflakeDatabase))
        {
            Logger.LogWarning("ETL deploy requires a target database (--database). Skipping {Count} ETL package(s).", options.EtlObjects.Count);
            return;
        }

        // Supporting artifacts record their outcomes in result.EtlSupportingArtifactResults, which
        // is read back just below.
        await DeploySupportingArtifactsAsync(options, snowflakeDatabase, etlPlacements, result, jobContext.CancellationToken);

        // A null schema is shown with SessionDefaultSchemaLabel so the message still names where
        // the artifact was sent.
        var failedArtifacts = result.EtlSupportingArtifactResults
            .Where(a => a.Status == "failed")
            .Select(a => $"{a.Path} (database {a.Database}, schema {a.Schema ?? SessionDefaultSchemaLabel})")
            .ToArray();

        // One failed artifact fails every package: each one gets the same reason, an error count
        // and a Failed progress update, and neither placeholders nor task activation run.
        if (failedArtifacts.Length > 0)
        {
            var reason = "Required ETL supporting artifact(s) failed to deploy: " + string.Join(", ", failedArtifacts);
            // This loop walks options.EtlObjects rather than the placements; a null
            // DeploymentOrder sorts last through int.MaxValue.
            foreach (var etl in options.EtlObjects.OrderBy(e => e.DeploymentOrder ?? int.MaxValue))
            {
                result.EtlDeploymentResults.Add(new EtlDeploymentResult
                {
                    CodeUnitId = etl.CodeUnitId,
                    Name = etl.Name,
                    Deployed = false,
                    ErrorMessage = reason
                });
                result.Errors++;
                SendProgressUpdate(jobContext, ObjectOutcome.Failed);
            }
            return;
        }
        // A null result means placeholder preparation failed, and the blocker check below then
        // lets every package through.
        var linkedPredecessors = await DeployLinkedTaskPlaceholdersAsync(options, etlPlacements, snowflakeDatabase, jobContext.CancellationToken);

        Logger.LogInformation(
            "Beginning ETL deploy loop for {Count} package(s); AIM_DB defaults to {Db}",
            options.EtlObjects.Count, snowflakeDatabase);

        // Holds each database at most once, compared without regard to case, so activation runs
        // once per database.
        var taskDatabases = new List<string>();

        // Example: orders 2, null and 1 are deployed as 1, 2, then the package with no order.
        foreach (var (etl, packageDatabase, unplaced) in etlPlacements.OrderBy(p => p.Etl.DeploymentOrder ?? int.MaxValue))
        {
            // An unplaced catalog gets a bindings hint; with no catalog, more than one candidate
            // gives the EtlPackageDatabase.Unplaced message, code and suggestion, and zero or one
            // candidate gives the generic text.
            if (packageDatabase is null)
            {
                // No database to qualify this package against.
                var fallback = unplaced == null && etl.DatabaseCandidates.Count > 1
                    ? new EtlPackageDatabase().Unplaced(etl)
                    : null;
                var reason = fallback?.Message ?? (unplaced == null
                    ? $"Package '{etl.Name}' has no single database binding. -d defaults AIM_DB and does not choose the package database."
                    : $"Package '{etl.Name}' names catalog '{unplaced}', which --database-bindings has no entry for. Add '{unplaced}: <database>' to the bindings file.");

                Logger.LogWarning("Skipping ETL package {Name}: {Reason}", etl.Name, reason);
                result.EtlDeploymentResults.Add(new EtlDeploymentResult
                {
                    CodeUnitId = etl.CodeUnitId,
                    Name = etl.Name,
                    Deployed = false,
                    ErrorMessage = reason,
                    ErrorCode = fallback?.Code,
                    Suggestion = fallback?.Suggestion
                });
                result.Errors++;
                SendProgressUpdate(jobContext, ObjectOutcome.Failed);
                continue;
            }

            // A blocker stops a package before any of its parts are deployed; it is recorded as
            // failed with the package database.
            var blocker = linkedPredecessors?.Blocker(etl);
            if (blocker is not null)
            {
                Logger.LogWarning("Not deploying ETL package {Name}: {Reason}", etl.Name, blocker.Message);
                result.EtlDeploymentResults.Add(new EtlDeploymentResult
                {
                    CodeUnitId = etl.CodeUnitId,
                    Name = etl.Name,
                    Deployed = false,
                    ErrorMessage = blocker.Message,
                    ErrorCode = blocker.Code,
                    Suggestion = blocker.Suggestion,
                    Database = packageDatabase
                });
                result.Errors++;
                SendProgressUpdate(jobContext, ObjectOutcome.Failed);
                continue;
            }

            Logger.LogInformation(
                "Deploying ETL package {Name} (id={Id}) with {Parts} part(s) into {Db}",
                etl.Name, etl.CodeUnitId, etl.Parts.Count, packageDatabase);

            // Both the package's own database and the AIM_DB default are passed, along with the
            // raw bindings, so the package can be qualified against either.
            var r = await DeployEtlPackageAsync(
                etl,
                options.CredentialsId,
                packageDatabase,
                snowflakeDatabase,
                etl.Schema,
                options.EtlWarehouse,
                options.DatabaseBindings,
                options.IdentityBindings,
                jobContext.CancellationToken);
            // The database is set after the call so every package result in the report names where
            // it went.
            r.Database = packageDatabase;
            result.EtlDeploymentResults.Add(r);
            if (!r.Deployed)
            {
                result.Errors++;
            }
            else
            {
                // Only fully deployed packages are reported to the linked-predecessor tracker.
                linkedPredecessors?.Deployed(etl);
            }

            // This checks parts rather than r.Deployed, so a package that failed overall but has a
            // completed task part still adds its database for activation.
            if (r.Parts.Any(IsDeployedTaskPart)
                && !taskDatabases.Contains(packageDatabase, StringComparer.OrdinalIgnoreCase))
            {
                // Only deployed tasks need activation; a task that failed
                // to deploy has nothing to activate.
                taskDatabases.Add(packageDatabase);
            }

            SendProgressUpdate(jobContext, r.Deployed ? ObjectOutcome.Deployed : ObjectOutcome.Failed);
        }

        // Activation runs after every package has been attempted, including when some failed.
        await ActivateOrReportEtlTasksAsync(options, taskDatabases, result, resolvedEtlSchema, jobContext.CancellationToken);
    }

    /// <summary>
    /// Only IO, access and argument exceptions are turned into a warning and null; the packages
    /// then deploy without placeholders, and any other exception reaches the caller.
    /// </summary>
    private async Task<EtlLinkedPredecessors?> DeployLinkedTaskPlaceholdersAsync(
        CodeDeploymentOptions options,
        IReadOnlyList<EtlPackagePlacement> etlPlacements,
        string aimDatabase,
        CancellationToken cancellationToken)
    {
        try
        {
            return await CreateTaskPlaceholdersAsync(
                options,
                etlPlacements,
                aimDatabase,
                cancellationToken);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException)
        {
            Logger.LogWarning(
                ex,
                "Could not prepare placeholder tasks for ETL graphs linked across packages; deploying the packages without them");
            return null;
        }
    }

    /// <summary>
    /// Collects the existing snowflakeSQL files of placed packages, keyed by path; TryAdd keeps the
    /// first package that claims a path, and packages with no database are skipped.
    /// </summary>
    private void AddOrchestrationFiles(
        Dictionary<string, (EtlDeploymentObject Package, string PackageDatabase)> files,
        IEnumerable<EtlPackagePlacement> etlPlacements)
    {
        foreach (var (etl, packageDatabase, _) in etlPlacements)
        {
            if (packageDatabase is null)
            {
                continue;
            }

            foreach (var part in etl.Parts.Where(p => string.Equals(p.Format, "snowflakeSQL", StringComparison.OrdinalIgnoreCase)))
            {
                var path = part.Path;
                if (!string.IsNullOrEmpty(path) && fileSystem.File.Exists(path))
                {
                    files.TryAdd(path, (etl, packageDatabase));
                }
            }
        }
    }

    /// <summary>
    /// Resolves the AIM database for Snowflake, adds it to the bindings, and then resolves the
    /// schema's binding against that combined set.
    /// </summary>
    private static string ResolvePackageSchema(
        string schema,
        IReadOnlyDictionary<string, string>? databaseBindings,
        string aimDatabase)
    {
        var bindings = DatabaseBindingSubstitutor.WithAimDatabase(
            databaseBindings,
            DatabaseGroupResolver.ResolveAimDatabase(
                DeployTarget.Snowflake,
                databaseBindings,
                aimDatabase));

        return EtlSqlIdentifier.ResolveBinding(schema, bindings);
    }

    /// <summary>
    /// A part counts only if its format is snowflakeSQL, in any case, and its status is exactly
    /// "completed".
    /// </summary>
    private static bool IsDeployedTaskPart(EtlPartDeploymentResult part)
        => string.Equals(part.Format, "snowflakeSQL", StringComparison.OrdinalIgnoreCase)
            && part.Status == "completed";

    private static IReadOnlyList<EtlPackagePlacement> PlaceEtlPackages(CodeDeploymentOptions options)
        => PlaceEtlPackages(options.EtlObjects, options);

    /// <summary>
    /// Each package yields exactly one placement, either with a deploy database and no catalog or
    /// with no database and the unplaced catalog; ToList makes resolution run once per call.
    /// </summary>
    private static IReadOnlyList<EtlPackagePlacement> PlaceEtlPackages(
        IEnumerable<EtlDeploymentObject> etlObjects,
        CodeDeploymentOptions options)
    {
        var packageDatabase = new EtlPackageDatabase();

        return etlObjects.Select(etl =>
            packageDatabase.TryResolveDeployDatabase(
                    etl.Database,
                    etl.DatabaseCandidates,
                    options.DatabaseBindings,
                    options.SelectedDatabase,
                    out var deployDatabase,
                    out var unplacedCatalog)
                ? new EtlPackagePlacement(etl, deployDatabase, null)
                : new EtlPackagePlacement(etl, null, unplacedCatalog))
        .ToList();
    }
}
