using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Orchestrator for deploying code objects to a target platform.
/// Deploys functions, procedures, views, and other database objects
/// in dependency-aware order.
/// </summary>
public partial class CodeDeploymentOrchestrator : JobOrchestratorBase<
    CodeDeploymentOptions,
    CodeDeploymentResult,
    CodeDeploymentStateData>, ICodeDeploymentOrchestrator
{
    /// <summary>
    /// Folds each CREATE failure whose object also had a <c>DROP</c> that failed into the drop
    /// failure, in place, by prefixing its error message with <see cref="DropFailedPrefix"/>.
    /// </summary>
    private static void AttributeCreateFailuresToFailedDrops(
        CodeDeploymentResult result,
        IReadOnlyDictionary<CodeDeploymentOptions.CodeDeploymentObject, string> failedDrops)
    {
        if (failedDrops.Count == 0)
        {
            return;
        }

        foreach (var (failedDrop, dropError) in failedDrops)
        {
            // The match uses both name and code unit, compared ordinally, and only looks at
            // undeployed results. A drop whose CREATE later succeeded leaves nothing to annotate,
            // and only the first matching result gets the prefix.
            var createAttempt = result.ObjectDeploymentResult.FirstOrDefault(r =>
                !r.Deployed
                && string.Equals(r.ObjectName, failedDrop.Name, StringComparison.Ordinal)
                && string.Equals(r.CodeUnitId, failedDrop.CodeUnitId, StringComparison.Ordinal));
            if (createAttempt != null)
            {
                createAttempt.ErrorMessage = DropFailedPrefix + dropError
                    + "; the CREATE then failed: " + createAttempt.ErrorMessage;
            }
        }
    }

    /// <summary>
    /// Picks the source database to drop from: the group's resolved target when there is
    /// one, otherwise the object's source schema, unless that schema is a canonical binding name.
    /// </summary>
    private static string? ResolveSourceDropDatabase(
        DatabaseGroupResolver.Group group,
        CodeDeploymentOptions.CodeDeploymentObject obj)
    {
        if (!string.IsNullOrWhiteSpace(group.ResolvedTarget))
        {
            return group.ResolvedTarget;
        }
        // A schema that is a canonical binding name is not a real database, so it yields null
        // instead of a database to drop from.
        return string.IsNullOrWhiteSpace(obj.Schema)
            || TargetDatabaseBindingResolver.TryGetCanonical(obj.Schema, out _)
            ? null
            : obj.Schema;
    }

    private async Task RunCreateStatementsAsync(
        CodeDeploymentOptions options,
        IDeploymentOperations deploymentOperations,
        JobContext<CodeDeploymentStateData> jobContext,
        IReadOnlyList<DatabaseGroupResolver.Group> groups,
        IReadOnlyDictionary<string, string> databaseBindings,
        CodeDeploymentResult result)
    {
        // Layers are keyed by (DeploymentOrder, type priority); an object with no DeploymentOrder
        // gets int.MaxValue, so it lands after every ordered object. Within one order, type
        // priority breaks ties, so functions and tables at order 3 still run before anything at
        // order 4.
        var plan = groups
            .SelectMany(g => g.Entries.Select(e => (Group: g, Entry: e)))
            .GroupBy(x => new DeploymentLayerKey(
                x.Entry.Object.DeploymentOrder ?? int.MaxValue,
                GetTypeDeploymentPriority(x.Entry.Object.Type)))
            .OrderBy(g => g.Key.Order)
            .ThenBy(g => g.Key.TypePriority)
            .ToList();

        // Platforms that cannot switch databases mid-session need an explicit switch before DDL
        // aimed at another database.
        var needsExplicitSwitch = !DatabaseCapabilities.SupportsMidSessionDatabaseSwitch(options.DatabaseType);

        // Whichever database we last SwitchActiveDatabase'd into, so consecutive DDL
        // for that database skips the redundant round trip.
        string? activeDatabase = null;

        // Holds objects that failed in their layer, for the retry pass after every layer has
        // deployed.
        var deferredRetries = new List<DeferredRetry>();

        // Every created object with the statements held back until all layers have run.
        var pendingAfterCreate = new List<PendingAfterCreate>();

        // Stops the outer loop when a group fails and errors should halt the run. Later layers
        // would otherwise run against missing dependencies.
        var aborted = false;

        foreach (var layer in plan)
        {
            // Each target-database group in a layer is deployed in turn.
            foreach (var groupedByTarget in layer.GroupBy(x => x.Group))
            {
                var group = groupedByTarget.Key;
                var batch = groupedByTarget.Select(x => x.Entry).ToList();
                if (batch.Count == 0)
                {
                    continue;
                }

                // Switch before the parallel fan-out, not inside it: switching is connection state,
                // so running it on each parallel task would have them switching a shared connection
                // out from under one another.
                if (needsExplicitSwitch
                    && !string.IsNullOrEmpty(group.ResolvedTarget)
                    && !string.Equals(group.ResolvedTarget, activeDatabase, StringComparison.OrdinalIgnoreCase)
                    // Only switch when the batch holds an object of a known type.
                    && batch.Any(e => e.Object.Type != TopLevelObjectType.Unknown))
                {
                    await deploymentOperations.SwitchActiveDatabaseAsync(group.ResolvedTarget!);
                    activeDatabase = group.ResolvedTarget;
                }

                // This is worked out per group. A parallelism of 1 or less, for example from a
                // batch of one object, takes the sequential path.
                var layerParallelism = CodeDeploymentParallelism.ResolveEffectiveParallelism(
                    options.Parallelism, batch.Count);
                Logger.LogDebug(
                    "Deploy layer order={Order} typePriority={TypePriority} group={Group}: {Count} object(s), effectiveParallelism={Parallelism}",
                    layer.Key.Order,
                    layer.Key.TypePriority,
                    group.GroupKey,
                    batch.Count,
                    layerParallelism);

                // Both paths return whether any object in the batch failed. They fill
                // deferredRetries and pendingAfterCreate as they go.
                var layerFailed = layerParallelism <= 1
                    ? await RunCreateLayerSequentialAsync(
                        options,
                        deploymentOperations,
                        jobContext,
                        batch,
                        group.ResolvedTarget,
                        databaseBindings,
                        result,
                        deferredRetries,
                        pendingAfterCreate)
                    : await RunCreateLayerParallelAsync(
                        options,
                        deploymentOperations,
                        jobContext,
                        batch,
                        layerParallelism,
                        group.ResolvedTarget,
                        databaseBindings,
                        result,
                        deferredRetries,
                        pendingAfterCreate);

                // When ContinueOnError is off, the first failing group ends all layers. Retries
                // are then skipped, but the foreign keys and trigger states of objects already
                // created still run.
                if (layerFailed && !options.ContinueOnError)
                {
                    aborted = true;
                    break;
                }
            }

            if (aborted)
            {
                break;
            }
        }

        // An object that failed in its layer may have failed only because something it depends on
        // had not deployed yet. By now every layer has, so give deferred objects another pass.
        if (!aborted && deferredRetries.Count > 0 && options.ContinueOnError && (options.RetryAttempts ?? 1) > 1)
        {
            // The retries may switch databases, so the returned value becomes the active database.
            // The trigger-state pass then relies on it to skip redundant switches.
            activeDatabase = await RunDeferredRetriesAsync(
                deferredRetries,
                deploymentOperations,
                jobContext,
                result,
                needsExplicitSwitch,
                activeDatabase,
                pendingAfterCreate);
        }

        // Deferred foreign keys run last, with the same per-object retry count as everything else.
        await AddDeferredForeignKeysAsync(options, deploymentOperations, pendingAfterCreate, result);

        // Trigger states are applied after the foreign keys.
        await ApplyDeferredTriggerStatesAsync(
            options, deploymentOperations, pendingAfterCreate, result, needsExplicitSwitch, activeDatabase);
    }

    /// <summary>
    /// Attempts every foreign key each created object held back, after everything else has been
    /// deployed. A failed foreign key records an error on that object rather than being
    /// reported as success.
    /// </summary>
    private async Task AddDeferredForeignKeysAsync(
        CodeDeploymentOptions options,
        IDeploymentOperations deploymentOperations,
        IReadOnlyList<PendingAfterCreate> pendingAfterCreate,
        CodeDeploymentResult result)
    {
        // A RetryAttempts value of zero or less still gives one attempt; null is also read as one
        // attempt.
        var maxAttempts = Math.Max(options.RetryAttempts ?? 1, 1);
        foreach (var pending in pendingAfterCreate)
        {
            var split = pending.ForeignKeys;
            if (split == null)
            {
                continue;
            }
            var failures = new List<string>();
            foreach (var foreignKey in split.ForeignKeys)
            {
                // The bool tells AlterStatement whether a target database was selected for this
                // table. Without one, the statement is built from the split alone.
                var statement = split.AlterStatement(foreignKey, !string.IsNullOrEmpty(pending.SelectedDatabase));
                var error = await RunAfterCreateStatementAsync(
                    deploymentOperations,
                    statement,
                    pending.SelectedDatabase,
                    maxAttempts,
                    (ex, attempt) => Logger.LogWarning(
                        ex,
                        "Adding deferred foreign key {Constraint} to table {ObjectName} failed (attempt {Attempt} of {MaxAttempts}).",
                        foreignKey.Description,
                        pending.Object.Name,
                        attempt,
                        maxAttempts));
                if (error is not null)
                {
                    failures.Add($"{foreignKey.Description}: {error}");
                }
            }
            // A failed foreign key does not set Deployed back to false. It only replaces the
            // entry's error message and adds one to Errors per table, however many keys failed.
            if (failures.Count > 0)
            {
                pending.Entry.ErrorMessage =
                    $"Table created, but {failures.Count} foreign key(s) could not be added: {string.Join("; ", failures)}";
                result.Errors++;
            }
        }
    }

    /// <summary>
    /// Runs the source table's deferred trigger-state statements, switching the active database
    /// first where the platform requires it.
    /// </summary>
    private async Task ApplyDeferredTriggerStatesAsync(
        CodeDeploymentOptions options,
        IDeploymentOperations deploymentOperations,
        IReadOnlyList<PendingAfterCreate> pendingAfterCreate,
        CodeDeploymentResult result,
        bool needsExplicitSwitch,
        string? activeDatabase)
    {
        var maxAttempts = Math.Max(options.RetryAttempts ?? 1, 1);
        foreach (var pending in pendingAfterCreate)
        {
            var split = pending.TriggerStates;
            if (split == null)
            {
                continue;
            }
            // The switch check runs once per table, before its statements. Consecutive tables in
            // the same database share a single switch.
            if (needsExplicitSwitch
                && !string.IsNullOrEmpty(pending.SelectedDatabase)
                && !string.Equals(pending.SelectedDatabase, activeDatabase, StringComparison.OrdinalIgnoreCase))
            {
                await deploymentOperations.SwitchActiveDatabaseAsync(pending.SelectedDatabase!);
                activeDatabase = pending.SelectedDatabase;
            }
            var failures = new List<string>();
            foreach (var state in split.TriggerStates)
            {
                var error = await RunAfterCreateStatementAsync(
                    deploymentOperations,
                    state.Statement,
                    pending.SelectedDatabase,
                    maxAttempts,
                    (ex, attempt) => Logger.LogWarning(
                        ex,
                        "Running deferred '{Statement}' for table {ObjectName} failed (attempt {Attempt} of {MaxAttempts}).",
                        state.Description,
                        pending.Object.Name,
                        attempt,
                        maxAttempts));
                if (error is not null)
                {
                    failures.Add($"{state.Description}: {error}");
                }
            }
            if (failures.Count > 0)
            {
                // This assignment replaces any message the foreign-key pass wrote for the same
                // table. Only the trigger failures survive, while Errors still counts both passes.
                pending.Entry.ErrorMessage =
                    $"Table created, but {failures.Count} trigger statement(s) failed: {string.Join("; ", failures)}";
                result.Errors++;
            }
        }
    }

    /// <summary>
    /// Runs one deferred post-CREATE statement, retrying it like any other statement, and returns the
    /// last failure message (null on success).
    /// </summary>
    private static async Task<string?> RunAfterCreateStatementAsync(
        IDeploymentOperations deploymentOperations,
        string statement,
        string? database,
        int maxAttempts,
        Action<Exception, int> logFailedAttempt)
    {
        string? lastFailure = null;
        for (var attempt = 1; attempt <= maxAttempts; attempt++)
        {
            try
            {
                await deploymentOperations.DeployObjectAsync(TopLevelObjectType.Script, statement, database);
                return null;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                logFailedAttempt(ex, attempt);
                lastFailure = ex.Message;
            }
        }
        // When every attempt fails, only the message from the final attempt is returned.
        return lastFailure;
    }

    /// <summary>
    /// Runs deferred retry rounds until every object has deployed or a round deploys none, and
    /// returns whichever database is still active afterwards.
    /// </summary>
    private async Task<string?> RunDeferredRetriesAsync(
        IReadOnlyList<DeferredRetry> failed,
        IDeploymentOperations deploymentOperations,
        JobContext<CodeDeploymentStateData> jobContext,
        CodeDeploymentResult result,
        bool needsExplicitSwitch,
        string? activeDatabase,
        List<PendingAfterCreate> pendingAfterCreate)
    {
        Logger.LogInformation(
            "Retrying {Count} object(s) that failed in their rank layer, now that every layer has deployed.",
            failed.Count);

        var pending = failed;
        // Every round that deploys at least one object runs again over what is left. Objects still
        // failing keep the error message from their last attempt.
        for (var round = 1; pending.Count > 0; round++)
        {
            var stillFailing = new List<DeferredRetry>();
            foreach (var retry in pending)
            {
                jobContext.CancellationToken.ThrowIfCancellationRequested();

                if (needsExplicitSwitch
                    && !string.IsNullOrEmpty(retry.ResolvedTarget)
                    && !string.Equals(retry.ResolvedTarget, activeDatabase, StringComparison.OrdinalIgnoreCase)
                    && retry.Object.Type != TopLevelObjectType.Unknown)
                {
                    await deploymentOperations.SwitchActiveDatabaseAsync(retry.ResolvedTarget!);
                    activeDatabase = retry.ResolvedTarget;
                }

                try
                {
                    await deploymentOperations.DeployObjectAsync(retry.Object.Type, retry.Definition, retry.ResolvedTarget);
                    retry.Result.Deployed = true;
                    retry.Result.ErrorMessage = null;
                    // The first failure of this object already counted in result.Errors, so a late
                    // success takes that count back out. Retried objects are never counted twice.
                    result.Errors--;
                    // Held-back foreign keys and trigger states are queued only once the CREATE
                    // succeeds. Because this runs before the foreign-key and trigger passes,
                    // objects rescued here still get those statements.
                    if (retry.HoldsBackStatements)
                    {
                        pendingAfterCreate.Add(new PendingAfterCreate(
                            retry.Object,
                            retry.HeldBackForeignKeys,
                            retry.HeldBackTriggerStates,
                            retry.ResolvedTarget,
                            retry.Result));
                    }
                    ReportDeferredRetrySuccess(jobContext);
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    retry.Result.ErrorMessage = ex.Message;
                    stillFailing.Add(retry);
                }
            }

            Logger.LogInformation(
                "Deferred retry round {Round}: {Deployed} of {Attempted} object(s) deployed.",
                round,
                pending.Count - stillFailing.Count,
                pending.Count);

            // A round that resolved nothing is not worth repeating.
            if (stillFailing.Count == pending.Count)
            {
                break;
            }
            pending = stillFailing;
        }

        return activeDatabase;
    }

    /// <summary>
    /// Deploys the batch one object at a time, reporting progress after each object. Returns true
    /// if any object failed.
    /// </summary>
    private async Task<bool> RunCreateLayerSequentialAsync(
        CodeDeploymentOptions options,
        IDeploymentOperations deploymentOperations,
        JobContext<CodeDeploymentStateData> jobContext,
        IReadOnlyList<(CodeDeploymentOptions.CodeDeploymentObject Object, string Definition)> batch,
        string? resolvedTarget,
        IReadOnlyDictionary<string, string> databaseBindings,
        CodeDeploymentResult result,
        List<DeferredRetry> deferredRetries,
        List<PendingAfterCreate> pendingAfterCreate)
    {
        var layerHadFailure = false;
        foreach (var (obj, definition) in batch)
        {
            var attempt = await ProcessSingleObjectAsync(
                obj,
                definition,
                resolvedTarget,
                options.RetryAttempts,
                deploymentOperations,
                result,
                options.DeployTarget,
                options.DatabaseType,
                databaseBindings,
                pendingAfterCreate,
                options.IdentityBindings,
                null);
            SendProgressUpdate(jobContext, attempt.Outcome);
            // Retry is set independently of Outcome. A deferred object is queued here even when
            // the layer goes on to abort.
            if (attempt.Retry is not null)
            {
                deferredRetries.Add(attempt.Retry);
            }

            if (attempt.Outcome == ObjectOutcome.Failed)
            {
                layerHadFailure = true;
                if (!options.ContinueOnError)
                {
                    // This stops the rest of the batch, so objects after the failure are never
                    // attempted or reported.
                    break;
                }
            }
        }
        return layerHadFailure;
    }
}
