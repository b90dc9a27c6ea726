using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Orchestrator for deploying converted database objects to the deployment target.
/// </summary>
public partial class CodeDeploymentOrchestrator
    : JobOrchestratorBase<
        CodeDeploymentOptions,
        CodeDeploymentResult,
        CodeDeploymentStateData
    >,
        ICodeDeploymentOrchestrator
{
    /// <summary>
    /// Initializes a new deployment result with initial values.
    /// </summary>
    /// <param name="options">The deployment options.</param>
    /// <returns>The initialized deployment result.</returns>
    private static CodeDeploymentResult InitializeDeploymentResult(
        CodeDeploymentOptions options
    ) =>
        new()
        {
            StartTime = DateTime.UtcNow,
            Units = options.Objects.Count + options.EtlObjects.Count,
            Errors = 0,
            Status = JobStatus.InProgress,
            SelectedDatabase = options.SelectedDatabase,
            Target = options.DeployTarget,
        };

    /// <summary>
    /// Every outcome other than Deployed or Skipped counts as failed, so a new outcome value lands
    /// in FailedObjects unless it gets its own case here.
    /// </summary>
    private static void SendProgressUpdate(
        JobContext<CodeDeploymentStateData> jobContext,
        ObjectOutcome outcome
    )
    {
        // The update works on a clone of the previous state and returns it rather than changing
        // the state in place.
        jobContext.ReportProgress(prevState =>
        {
            var nextState = prevState.Clone();
            switch (outcome)
            {
                case ObjectOutcome.Deployed:
                    nextState.Data.DeployedObjects++;
                    break;
                case ObjectOutcome.Skipped:
                    nextState.Data.SkippedObjects++;
                    break;
                default:
                    nextState.Data.FailedObjects++;
                    break;
            }
            return nextState;
        });
    }

    /// <summary>
    /// Moves an object that the later retry phase deployed from Failed to Deployed on the live progress bar.
    /// </summary>
    private static void ReportDeferredRetrySuccess(JobContext<CodeDeploymentStateData> jobContext)
    {
        jobContext.ReportProgress(prevState =>
        {
            var nextState = prevState.Clone();
            // This only balances if the object was counted once as failed by SendProgressUpdate;
            // the total of deployed plus failed stays the same.
            nextState.Data.FailedObjects--;
            nextState.Data.DeployedObjects++;
            return nextState;
        });
    }

    /// <summary>
    /// Returns the failure message for an unresolved converter-issue marker in the content, or
    /// <c>null</c> when there is none or the target is not Snowflake.
    /// </summary>
    private static string FindUnresolvedEwiFailure(string content, DeployTarget target)
    {
        // Only Snowflake deployments are scanned for the markers.
        if (target != DeployTarget.Snowflake)
        {
            // Returning null means there is nothing to report, so a non-Snowflake target is never
            // failed for markers.
            return null;
        }

        return UnresolvedEwiMarkers.DescribeFailure(content);
    }

    /// <summary>
    /// <c>true</c> when every statement in the object's converted output is a comment: nothing to
    /// deploy, so the converter's work is complete. Returns <c>false</c> for a missing or blank body.
    /// </summary>
    private static bool IsCommentOnlyDefinition(string content, DeployTarget target)
    {
        // A blank body is not comment-only, so the caller reports it as an empty definition
        // instead of skipping it.
        if (string.IsNullOrWhiteSpace(content))
            return false;

        // The same batch-separator stripping the deploy path applies is used here, so this check
        // and ProcessSingleObjectAsync agree on what is comment-only.
        var body =
            target == DeployTarget.Source
                ? SourceDeployPreambleStripper.StripBatchSeparators(content)
                : content;

        // Stripping can leave nothing, and an emptied body is likewise not treated as
        // comment-only.
        return !string.IsNullOrWhiteSpace(body) && CommentOnlySqlDetector.IsCommentOnly(body);
    }

    /// <summary>
    /// Processes a single object for deployment with retry logic.
    /// </summary>
    /// <param name="obj">The deployment object to process.</param>
    /// <param name="content">The file content of the object.</param>
    /// <param name="selectedDatabase">The optional selected database name, or null if not specified.</param>
    /// <param name="retryAttempts">The number of retry attempts for deployment.</param>
    /// <param name="deploymentOperations">The deployment operations to use.</param>
    /// <param name="result">The deployment result to update.</param>
    /// <param name="target">The deployment target.</param>
    /// <param name="databaseType">The source system <paramref name="selectedDatabase"/> belongs to.</param>
    /// <param name="databaseBindings">Reference-site substitution onto the object names; null when no substitution applies.</param>
    /// <returns>The per-object attempt outcome. On <see cref="ObjectOutcome.Failed"/>, the carried deferral lets the retry phase redeploy the object.</returns>
    private async Task<ObjectAttempt> ProcessSingleObjectAsync(
        CodeDeploymentOptions.CodeDeploymentObject obj,
        string content,
        string selectedDatabase,
        int? retryAttempts,
        IDeploymentOperations deploymentOperations,
        CodeDeploymentResult result,
        DeployTarget target,
        DbType databaseType,
        IReadOnlyDictionary<string, string> databaseBindings,
        List<PendingAfterCreate> pendingAfterCreate,
        IReadOnlyDictionary<string, string> identityBindings,
        object resultLock = null
    )
    {
        // The deployed name is resolved before the definition is validated, so a failed or
        // skipped object is reported under the same name as a deployed one.
        var deployedAs = DescribeDeployedObject(
            obj,
            selectedDatabase,
            target,
            databaseType,
            databaseBindings
        );

        // Null content means the file could not be read; it is reported apart from a file that
        // exists but is blank.
        if (content == null)
        {
            RecordObjectError(result, obj, $"File not found: {obj.FilePath}", resultLock, deployedAs);
            return new(ObjectOutcome.Failed);
        }

        if (string.IsNullOrWhiteSpace(content))
        {
            RecordObjectError(result, obj, "Empty object definition", resultLock, deployedAs);
            return new(ObjectOutcome.Failed);
        }

        var objectDefinition = content;

        // A source-system target cannot run the batch separators; strip them before deploying.
        if (target == DeployTarget.Source)
        {
            objectDefinition = SourceDeployPreambleStripper.StripBatchSeparators(
                objectDefinition
            );

            // A file holding only batch separators becomes empty after stripping and fails like a
            // blank file.
            if (string.IsNullOrWhiteSpace(objectDefinition))
            {
                RecordObjectError(result, obj, "Empty object definition", resultLock, deployedAs);
                return new(ObjectOutcome.Failed);
            }
        }

        // This runs before the marker scan, so a comment-only file is skipped even if its comments
        // contain an unresolved-issue marker.
        if (CommentOnlySqlDetector.IsCommentOnly(objectDefinition))
        {
            RecordObjectSkipped(
                result,
                obj,
                CommentOnlySkipReason,
                resultLock,
                deployedAs
            );
            return new(ObjectOutcome.Skipped);
        }

        // The converter left an unresolved issue in this file; report it instead of deploying
        // the partial conversion.
        var unresolvedFailure = FindUnresolvedEwiFailure(content, target);
        // The scan runs on the raw content, not on the stripped or renamed definition.
        if (unresolvedFailure != null)
        {
            RecordObjectError(result, obj, unresolvedFailure, resultLock, deployedAs);
            return new(ObjectOutcome.Failed);
        }

        // Every database reference must have a binding before it is renamed; an unbound
        // reference fails the object. Without a binding table, the identity bindings apply.
        if (databaseBindings != null)
        {
            // Unbound references are checked before any renaming, so a partly bound definition is
            // never deployed.
            var unbound = DatabaseBindingSubstitutor.FindUnboundTokens(
                objectDefinition,
                databaseBindings,
                target
            );
            if (unbound.Count > 0)
            {
                RecordObjectError(
                    result,
                    obj,
                    DatabaseBindingSubstitutor.FormatUnboundTokens(unbound),
                    resultLock,
                    deployedAs
                );
                return new(ObjectOutcome.Failed);
            }
            objectDefinition = DatabaseBindingSubstitutor.Apply(
                objectDefinition,
                databaseBindings,
                target
            );
        }
        else if (identityBindings != null && identityBindings.Count > 0)
        {
            // Identity bindings apply only when there is no binding table; a binding table, even
            // an empty one, takes precedence.
            objectDefinition = DatabaseBindingSubstitutor.Apply(
                objectDefinition,
                identityBindings,
                target);
        }

        // Only FK-cycle tables deployed to Snowflake are split. If the split finds no foreign
        // keys, the definition stays unchanged and nothing is deferred.
        ForeignKeyDeferral.Split deferred = null;
        if (
            target == DeployTarget.Snowflake
            && obj.IsForeignKeyCycleMember
            && obj.Type == TopLevelObjectType.Table
        )
        {
            var split = ForeignKeyDeferral.SplitForeignKeys(objectDefinition);
            if (split.ForeignKeys.Count > 0)
            {
                Logger.LogInformation(
                    "Creating FK-cycle table {ObjectName} without its {Count} foreign key(s); they are added after every table is created.",
                    obj.Name,
                    split.ForeignKeys.Count);
                deferred = split;
                objectDefinition = split.CreateSql;
            }
        }

        // A table's ENABLE/DISABLE TRIGGER statements are split off on a source target and
        // run once every object has been created.
        SourceTriggerStateDeferral.Split triggerStates = null;
        if (
            target == DeployTarget.Source
            && databaseType == DbType.SqlServer
            && obj.Type == TopLevelObjectType.Table
        )
        {
            // The flag is true when a database was selected, so the split knows the statements
            // will run in that database.
            var split = SourceTriggerStateDeferral.SplitTriggerStates(
                objectDefinition,
                !string.IsNullOrEmpty(selectedDatabase)
            );
            if (split.TriggerStates.Count > 0)
            {
                Logger.LogInformation(
                    "Creating table {ObjectName} without its {Count} ENABLE/DISABLE TRIGGER statement(s); they run after every object is created.",
                    obj.Name,
                    split.TriggerStates.Count);
                triggerStates = split;
                objectDefinition = split.CreateSql;
            }
        }

        // A null retry count means a single attempt.
        var attempts = retryAttempts ?? 1;
        for (var attempt = 0; attempt < attempts; attempt++)
        {
            try
            {
                await deploymentOperations.DeployObjectAsync(
                    obj.Type,
                    objectDefinition,
                    selectedDatabase
                );
                var deploymentResult = RecordObjectSuccess(result, obj, resultLock, deployedAs);
                if (deferred != null || triggerStates != null)
                {
                    // When no shared lock is given, the list itself serves as the lock, so
                    // concurrent and sequential callers both guard the add.
                    lock (resultLock ?? pendingAfterCreate)
                    {
                        // The recorded success entry goes along with the deferred work, so the
                        // later phase can update that same report entry.
                        pendingAfterCreate.Add(
                            new PendingAfterCreate(
                                obj,
                                deferred,
                                triggerStates,
                                selectedDatabase,
                                deploymentResult
                            )
                        );
                    }
                }

                return new(ObjectOutcome.Deployed);
            }
            catch (Exception ex)
            {
                // Only the last failed attempt is recorded as an error; earlier failures are just
                // logged and retried.
                if (attempt == attempts - 1)
                {
                    var failedResult = RecordObjectError(
                        result,
                        obj,
                        ex.Message,
                        resultLock,
                        deployedAs
                    );
                    // The retry carries the definition after stripping, renaming and splitting,
                    // and the same deferrals, so a later redeploy does not redo those steps.
                    return new(
                        ObjectOutcome.Failed,
                        new DeferredRetry(
                            obj,
                            objectDefinition,
                            selectedDatabase,
                            failedResult,
                            deferred,
                            triggerStates
                        )
                    );
                }

                Logger.LogWarning(
                    "Deployment attempt {CurrentAttempt} of {MaxAttempts} failed for object {ObjectPath}. Error: {ErrorMessage}. Retrying...",
                    attempt + 1,
                    attempts,
                    obj.Name,
                    ex.Message
                );
            }
        }

        // Reached only when the loop runs no attempts. The object is returned as failed, but no
        // error is recorded and no retry is carried.
        return new(ObjectOutcome.Failed);
    }

    /// <summary>
    /// Resolves the name and database an object has after an attempted deploy, which may
    /// differ from the exported ones.
    /// </summary>
    private static DeployedAs DescribeDeployedObject(
        CodeDeploymentOptions.CodeDeploymentObject obj,
        string selectedDatabase,
        DeployTarget target,
        DbType databaseType,
        IReadOnlyDictionary<string, string> databaseBindings)
    {
        // Database objects never carry a deployed database, and a blank selection counts as none.
        var database = obj.Type == TopLevelObjectType.Database
                       || string.IsNullOrWhiteSpace(selectedDatabase)
            ? null
            : selectedDatabase;
        var sourceName = target == DeployTarget.Source
            ? DescribeSourceDeployedName(obj, database, databaseType)
            : null;
        // The reference-site rename the definition went through is applied to the surfaced name too.
        var deployedName = databaseBindings != null
            ? DatabaseBindingSubstitutor.Apply(sourceName?.Name ?? obj.Name, databaseBindings, target)
            : sourceName?.Name;
        return new DeployedAs(
            deployedName,
            sourceName?.Database ?? database,
            sourceName?.Placement);
    }

    /// <summary>
    /// The name, database and placement an object gets on the source system: its database, its
    /// schema (when the source has schemas and the object is not itself a schema) and its source
    /// name, joined with dots. Returns <c>null</c> for databases and for objects without a source name.
    /// </summary>
    private static DeployedAs DescribeSourceDeployedName(
        CodeDeploymentOptions.CodeDeploymentObject obj,
        string deployedDatabase,
        DbType databaseType)
    {
        if (obj.Type == TopLevelObjectType.Database || string.IsNullOrWhiteSpace(obj.SourceName))
            return null;

        bool hasSchemaLevelObjects = DatabaseCapabilities.HasSourceSchemas(databaseType);
        // On a source without schemas, the object's schema field stands in for the database. For
        // example, with no selected or exported database and Schema "S", the database becomes "S".
        var database = deployedDatabase ?? obj.Database ?? (hasSchemaLevelObjects ? null : obj.Schema);
        // A whitespace database is normalised to null, so it is dropped from the joined name and
        // the report.
        if (string.IsNullOrWhiteSpace(database))
            database = null;
        var schema = hasSchemaLevelObjects && obj.Type != TopLevelObjectType.Schema
            ? obj.Schema
            : null;
        // Blank parts are left out. Database "D", schema "S" and source name "T" give "D.S.T";
        // with no schema the result is "D.T".
        var name = string.Join(".", new[] { database, schema, obj.SourceName }
            .Where(part => !string.IsNullOrWhiteSpace(part)));
        var self = database ?? string.Empty;
        // A schema is placed under its own source name, and other objects under their schema or an
        // empty string.
        var target = obj.Type != TopLevelObjectType.Schema
            ? schema ?? string.Empty
            : obj.SourceName;
        var placement = new DeployedPlacement(self, target);
        return new DeployedAs(name, database, placement);
    }

    /// <summary>
    /// Records a successful deployment result, respecting locks if provided, and returns the
    /// recorded entry.
    /// </summary>
    private static ObjectDeploymentResult RecordObjectSuccess(
        CodeDeploymentResult result,
        CodeDeploymentOptions.CodeDeploymentObject obj,
        object resultLock,
        DeployedAs deployedAs = null)
    {
        // A null lock means the caller records results from one thread.
        if (resultLock == null)
            return AppendObjectSuccess(result, obj, deployedAs);

        lock (resultLock)
        {
            return AppendObjectSuccess(result, obj, deployedAs);
        }
    }

    /// <summary>
    /// Records a failed deployment result, respecting locks if provided.
    /// </summary>
    private static ObjectDeploymentResult RecordObjectError(
        CodeDeploymentResult result,
        CodeDeploymentOptions.CodeDeploymentObject obj,
        string error,
        object resultLock,
        DeployedAs deployedAs = null)
    {
        if (resultLock == null)
            return AppendObjectError(result, obj, error, deployedAs);

        lock (resultLock)
        {
            return AppendObjectError(result, obj, error, deployedAs);
        }
    }

    /// <summary>
    /// Records an object that was intentionally not deployed (e.g. a comment-only converted
    /// definition), respecting locks if provided. The reason is visible in the report.
    /// </summary>
    private static void RecordObjectSkipped(
        CodeDeploymentResult result,
        CodeDeploymentOptions.CodeDeploymentObject obj,
        string reason,
        object resultLock,
        DeployedAs deployedAs)
    {
        // A skipped object does not add to the error count and has no error message; only the skip
        // reason tells it apart.
        var skippedResult = new ObjectDeploymentResult
        {
            ObjectName = obj.Name,
            Deployed = false,
            SkipReason = reason,
            ObjectType = obj.Type,
            CodeUnitId = obj.CodeUnitId,
            DeployedName = deployedAs.Name,
            DeployedDatabase = deployedAs.Database,
            SourcePlacement = deployedAs.Placement,
        };

        if (resultLock == null)
        {
            result.ObjectDeploymentResult.Add(skippedResult);
        }
        else
        {
            lock (resultLock)
            {
                result.ObjectDeploymentResult.Add(skippedResult);
            }
        }
    }

    /// <summary>
    /// Appends a successful deployed-object entry and returns it.
    /// </summary>
    private static ObjectDeploymentResult AppendObjectSuccess(
        CodeDeploymentResult result,
        CodeDeploymentOptions.CodeDeploymentObject obj,
        DeployedAs deployedAs = null)
    {
        var objectResult = new ObjectDeploymentResult
        {
            ObjectName = obj.Name,
            Deployed = true,
            ErrorMessage = null,
            ObjectType = obj.Type,
            CodeUnitId = obj.CodeUnitId,
            DeployedName = deployedAs?.Name,
            DeployedDatabase = deployedAs?.Database,
            SourcePlacement = deployedAs?.Placement,
        };
        result.ObjectDeploymentResult.Add(objectResult);
        return objectResult;
    }

    /// <summary>
    /// Appends a failed deployed-object entry (incrementing the error count).
    /// </summary>
    private static ObjectDeploymentResult AppendObjectError(
        CodeDeploymentResult result,
        CodeDeploymentOptions.CodeDeploymentObject obj,
        string error,
        DeployedAs deployedAs = null)
    {
        // Errors counts failed entries only, not successes or skips.
        result.Errors++;
        var objectResult = new ObjectDeploymentResult
        {
            ObjectName = obj.Name,
            Deployed = false,
            ErrorMessage = error,
            ObjectType = obj.Type,
            CodeUnitId = obj.CodeUnitId,
            DeployedName = deployedAs?.Name,
            DeployedDatabase = deployedAs?.Database,
            SourcePlacement = deployedAs?.Placement,
        };
        result.ObjectDeploymentResult.Add(objectResult);
        return objectResult;
    }

    /// <summary>
    /// Type-level deployment priority: databases first, schemas second, everything else last.
    /// Used as the secondary key for ordering within a deployment layer.
    /// </summary>
    private static int GetTypeDeploymentPriority(TopLevelObjectType type)
    {
        // Databases come first, then schemas, so the containers exist before the objects placed in
        // them.
        return type switch
        {
            TopLevelObjectType.Database => 0,
            TopLevelObjectType.Schema => 1,
            _ => 2,
        };
    }

    /// <summary>
    /// Finalizes the deployment result with end time, duration, and status.
    /// </summary>
    /// <param name="result">The deployment result to finalize.</param>
    /// <param name="status">The final job status, defaults to Finished.</param>
    private static void FinalizeDeploymentResult(
        CodeDeploymentResult result,
        JobStatus status = JobStatus.Finished
    )
    {
        result.EndTime = DateTime.UtcNow;
        result.Status = status;
        // The cast to int truncates fractions of a millisecond.
        result.ExecutionTimeInMilliseconds = (int)result
            .EndTime.Subtract(result.StartTime)
            .TotalMilliseconds;
    }

    /// <inheritdoc />
    public override CodeDeploymentStateData CreateInitialState(CodeDeploymentOptions options) =>
        new()
        {
            FailedObjects = 0,
            DeployedObjects = 0,
            TotalObjects = options.Objects.Count + options.EtlObjects.Count,
        };

    /// <summary>
    /// Builds the check result for a dynamic SQL statement that was not run.
    /// </summary>
    private static DynamicSqlCheckResult CreateCheckResult(
        CodeDeploymentOptions.CodeDeploymentObject procedure,
        DynamicSqlStatement statement,
        string status,
        string message)
        => new()
        {
            ObjectName = procedure.Name,
            CodeUnitId = procedure.CodeUnitId,
            StatementIndex = statement.Index,
            Status = status,
            Source = statement.Source,
            Statement = statement.Rendered,
            Message = message,
        };

    private void LogCallOrderingArtifactUnavailable(string artifactPath, Exception exception)
    {
        // Logged at debug level only; the artifact is still handled, just without ordering by its
        // calls.
        Logger.LogDebug(exception, "Could not read {SupportingArtifact} to order it by its calls.", artifactPath);
    }

    /// <summary>
    /// Outcome of the drop phase: the object whose drop stopped the phase with its error, the
    /// failures the phase continued past, and the drops it skipped.
    /// </summary>
    private record DropPhaseResult(
        CodeDeploymentOptions.CodeDeploymentObject FailedObject,
        string Error,
        IReadOnlyDictionary<CodeDeploymentOptions.CodeDeploymentObject, string> ContinuedFailures,
        IReadOnlyDictionary<CodeDeploymentOptions.CodeDeploymentObject, string> SkippedDrops = null);

    /// <summary>
    /// Ordering key of an object: its deployment layer, then its type priority.
    /// </summary>
    private readonly partial record struct DeploymentLayerKey(int Order, int TypePriority);
}
