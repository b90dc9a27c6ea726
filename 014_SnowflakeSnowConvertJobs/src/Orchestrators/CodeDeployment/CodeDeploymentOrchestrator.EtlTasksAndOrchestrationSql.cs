/*
 * Runs the ETL-specific steps of a code deployment. Before anything is deployed, it checks that
 * the role can create each supporting-artifact kind in the UndeclaredEtlSchema of every target
 * database; if not, it marks every ETL object as failed. Other steps record supporting-artifact
 * outcomes, list the schemas file formats are indexed into, and activate or report tasks per
 * database. Orchestration SQL with bindings is bound through etlSqlFileBinder and deployed through
 * etlExecutor, and each bound file is restored in a finally block so a restoration failure is
 * folded into the deployment result.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SchemaObjectPrivilege = Snowflake.SnowConvert.Databases.Snowflake.Operations.SnowflakePrivilegeProber.SchemaObjectPrivilege;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

public partial class CodeDeploymentOrchestrator : JobOrchestratorBase<CodeDeploymentOptions, CodeDeploymentResult, CodeDeploymentStateData>, ICodeDeploymentOrchestrator
{
    /// <summary>
    /// Returns true to let deployment continue and false when privileges are missing; on false it
    /// has already written one failed EtlDeploymentResult per ETL object and bumped the error
    /// count.
    /// </summary>
    private async Task<bool> CheckEtlHelperSchemaPrivilegesAsync(
        CodeDeploymentOptions options,
        IDeploymentOperations deploymentOperations,
        IReadOnlyList<EtlPackagePlacement> etlPlacements,
        CodeDeploymentResult result,
        JobContext<CodeDeploymentStateData> jobContext)
    {
        // The check applies only to Snowflake targets with ETL objects and a selected database;
        // anything else passes without querying.
        if (options.DeployTarget != DeployTarget.Snowflake ||
            options.EtlObjects.Count == 0 ||
            string.IsNullOrEmpty(options.SelectedDatabase))
        {
            return true;
        }

        // Categories without a privilege map to null and are dropped by OfType, so they add no
        // requirement. For example, stage, table, stage and an unknown category yield one Stage
        // and one Table, sorted by enum value.
        var requiredPrivileges = options.EtlSupportingArtifacts
                                        .Select(artifact => HelperCreatePrivilege(artifact.Category))
                                        .OfType<SchemaObjectPrivilege>()
                                        .Distinct()
                                        .Order()
                                        .ToList();
        // Null databases are skipped, and the comparison ignores case so "DB" and "db" are probed
        // once.
        var deploymentDatabases = etlPlacements.Select(placement => placement.Database)
                                               .OfType<string>()
                                               .Distinct(StringComparer.OrdinalIgnoreCase)
                                               .ToList();

        if (requiredPrivileges.Count == 0 || deploymentDatabases.Count == 0)
        {
            return true;
        }

        var deniedSchemas = new List<(string Schema, IReadOnlyList<SchemaObjectPrivilege> MissingPrivileges)>();
        foreach (var database in deploymentDatabases)
        {
            // Cancellation is checked before each probe so a cancelled job stops between
            // databases, not after all of them.
            jobContext.CancellationToken.ThrowIfCancellationRequested();

            // Only the UndeclaredEtlSchema in each database is probed, using the same sorted
            // privilege list every time.
            var missingPrivileges = await deploymentOperations.FindMissingCreatePrivilegesAsync(database, UndeclaredEtlSchema, requiredPrivileges);
            if (missingPrivileges.Count > 0)
            {
                deniedSchemas.Add(($"{database}.{UndeclaredEtlSchema}", missingPrivileges));
            }
        }

        if (deniedSchemas.Count == 0)
        {
            return true;
        }

        // The role is looked up only once something is missing, and "<role>" stands in when it
        // comes back empty so the GRANT text still reads as a template.
        var effectiveRole = await deploymentOperations.GetCurrentRoleAsync();

        var roleForMessage = string.IsNullOrEmpty(effectiveRole) ? "<role>" : effectiveRole;
        // One message covers every database that lacks rights: collapsing them into one
        // error means a user with several unprivileged databases still sees — and can
        // act on — all the missing GRANTs in a single run instead of fixing one and
        // re-running to discover the next.
        var error = Result.CreateError(
            "DEP0039",
            ("Role", roleForMessage),
            ("Privileges", string.Join(", ", deniedSchemas.SelectMany(d => d.MissingPrivileges).Distinct().Select(SnowflakePrivilegeProber.GetDisplayName))),
            ("Schema", string.Join(", ", deniedSchemas.Select(d => d.Schema))),
            ("Grants", string.Join(" ", deniedSchemas.SelectMany(d => d.MissingPrivileges.Select(privilege => $"GRANT {SnowflakePrivilegeProber.GetDisplayName(privilege)} ON SCHEMA {d.Schema} TO ROLE {roleForMessage};")))));

        Logger.LogWarning("ETL deploy stopped before deploying anything: {Error}", error.Message);

        // Record each ETL code unit as Failed/skipped rather than leaving it empty, so a
        // reader of the results file sees an explanation instead of an orchestrated:false
        // row with no error attached. Supporting artifacts stay out: they were never run.
        foreach (var obj in options.EtlObjects.OrderBy(e => e.DeploymentOrder ?? int.MaxValue))
        {
            // Objects are ordered by DeploymentOrder, with unordered ones last (null becomes
            // int.MaxValue). Each counts as one error and sends one Failed progress update, so
            // progress totals still add up.
            result.EtlDeploymentResults.Add(new EtlDeploymentResult
            {
                CodeUnitId = obj.CodeUnitId,
                Name = obj.Name,
                Deployed = false,
                ErrorMessage = error.Message,
                ErrorCode = error.Code,
                Suggestion = error.Suggestion
            });
            result.Errors++;
            SendProgressUpdate(jobContext, ObjectOutcome.Failed);
        }

        return false;
    }

    /// <summary>
    /// Any category other than these four returns null, which the caller treats as needing no
    /// CREATE privilege.
    /// </summary>
    private static SchemaObjectPrivilege? HelperCreatePrivilege(string category)
        => category switch
        {
            "stage" => SchemaObjectPrivilege.Stage,
            "table" => SchemaObjectPrivilege.Table,
            "function" => SchemaObjectPrivilege.Function,
            "procedure" => SchemaObjectPrivilege.Procedure,
            _ => null
        };

    /// <summary>
    /// Every artifact gets a row with status "completed" or "failed", but only failures increment
    /// Errors and log a warning. A null schema is logged as SessionDefaultSchemaLabel.
    /// </summary>
    private void RecordSupportingArtifactResult(SupportingArtifact art, string database, string schema, Result r, CodeDeploymentResult result)
    {
        result.EtlSupportingArtifactResults.Add(new SupportingArtifactResult
        {
            Path = art.Path,
            Category = art.Category,
            Database = database,
            Schema = schema,
            Status = r.Ok ? "completed" : "failed",
            ErrorCode = r.Error?.Code,
            ErrorMessage = r.Error?.Message
        });
        if (!r.Ok)
        {
            result.Errors++;
            Logger.LogWarning("Supporting artifact failed: {Path} in database {Database}, schema {Schema} ({Error})", art.Path, database, schema ?? SessionDefaultSchemaLabel, r.Error?.Message);
        }
    }

    internal static IReadOnlyList<string> FileFormatSchemas(IReadOnlyList<EtlDeploymentObject> etlObjects)
    {
        // Schemas are trimmed, blanks are dropped, and duplicates are removed ignoring case,
        // keeping the first spelling. For example, "Sales", " sales " and null give just "Sales".
        var schemas = etlObjects.Select(etl => etl.Schema?.Trim())
            .Where(schema => !string.IsNullOrEmpty(schema))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        // Older packages left ETL Object.Schema empty while still
        // generating package-local file formats. Index those into PUBLIC.
        if ((schemas.Count == 0 || etlObjects.Any(etl => string.IsNullOrWhiteSpace(etl.Schema))) &&
            !schemas.Contains(UndeclaredEtlSchema, StringComparer.OrdinalIgnoreCase))
        {
            // Continuing the example, the null schema triggers this branch, so the result is
            // "Sales" plus UndeclaredEtlSchema; it is added only if not already listed.
            schemas.Add(UndeclaredEtlSchema);
        }

        return schemas;
    }

    /// <summary>
    /// Each database is handled independently, and a failed or null result is kept as an outcome
    /// carrying the intended mode and the error text rather than stopping the loop.
    /// </summary>
    private async Task ActivateOrReportEtlTasksAsync(CodeDeploymentOptions options, IReadOnlyList<string> taskDatabases, CodeDeploymentResult result, string? resolvedEtlSchema, System.Threading.CancellationToken cancellationToken)
    {
        var mode = options.Activate ? "activated" : "suspended";
        var outcomes = new List<(string Database, TaskActivationResult Activation)>();
        foreach (var database in taskDatabases)
        {
            var taskResult = await etlExecutor.ActivateOrReportTasksAsync(options.CredentialsId, database, resolvedEtlSchema, options.Activate, cancellationToken);
            if (taskResult?.Ok == true && taskResult.Data is { } activation)
            {
                outcomes.Add((database, activation));
                Logger.LogInformation("Task activation in {Database}: mode={Mode} resumed={Resumed} suspended={Suspended}", database, activation.Mode, activation.TasksResumed, activation.TasksSuspended);
            }
            else
            {
                outcomes.Add((database, new TaskActivationResult { Mode = mode, ErrorMessage = taskResult?.Error?.Message }));
                Logger.LogWarning("Task activation/report in {Database} failed (non-fatal): {Error}", database, taskResult?.Error?.Message);
            }
        }

        // With no databases, result.TaskActivation is left as it was.
        if (outcomes.Count == 0)
        {
            return;
        }

        // A single database's outcome is reported unchanged, including its own Mode.
        if (outcomes.Count == 1)
        {
            result.TaskActivation = outcomes[0].Activation;
            return;
        }

        // For several databases, counts are summed (3 resumed plus 2 resumed gives 5), and errors
        // are prefixed with their database and joined with "; ".
        var errors = outcomes.Where(o => !string.IsNullOrEmpty(o.Activation.ErrorMessage)).Select(o => $"{o.Database}: {o.Activation.ErrorMessage}").ToList();
        result.TaskActivation = new TaskActivationResult
        {
            Mode = mode,
            TasksResumed = outcomes.Sum(o => o.Activation.TasksResumed),
            TasksSuspended = outcomes.Sum(o => o.Activation.TasksSuspended),
            ErrorMessage = errors.Count > 0 ? string.Join("; ", errors) : null
        };
    }

    /// <summary>
    /// Without any bindings, the files go straight to the executor in one call. Otherwise results
    /// holds one slot per entry in filePaths, in the same order.
    /// </summary>
    private async Task<IReadOnlyList<Result>> DeployBoundOrchestrationSqlFilesAsync(string connection, string database, string aimDatabase, string schema, IReadOnlyList<string> filePaths, System.Threading.CancellationToken cancellationToken, string? warehouse, IReadOnlyDictionary<string, string>? databaseBindings, IReadOnlyDictionary<string, string>? identityBindings)
    {
        if (databaseBindings is null && (identityBindings is null || identityBindings.Count == 0))
        {
            return await etlExecutor.DeployOrchestrationSqlFilesAsync(connection, database, schema, filePaths, cancellationToken, warehouse);
        }

        var results = new Result[filePaths.Count];
        var prepared = new Dictionary<int, EtlSqlFileBinder.BoundFile>();
        var bound = new List<int>();

        try
        {
            for (var index = 0; index < filePaths.Count; index++)
            {
                // A file that fails to bind gets a failure in its slot and is neither deployed nor
                // restored, because it never enters prepared.
                var binding = await etlSqlFileBinder.BindAsync(filePaths[index], aimDatabase, databaseBindings, cancellationToken, identityBindings);
                if (!binding.TryRead(out var boundFile, out var error))
                {
                    results[index] = Result.Failure(error);
                    continue;
                }

                prepared[index] = boundFile;
                bound.Add(index);
            }

            if (bound.Count > 0)
            {
                // Only successfully bound files are deployed, in one call. The mapping assumes
                // next lists results in the order of the paths passed: if files 0 and 2 bound,
                // next[0] fills results[0] and next[1] fills results[2].
                var next = await etlExecutor.DeployOrchestrationSqlFilesAsync(connection, database, schema, bound.Select(index => filePaths[index]).ToList(), cancellationToken, warehouse);
                for (var index = 0; index < bound.Count; index++)
                {
                    results[bound[index]] = next[index];
                }
            }
        }
        finally
        {
            // Restoration runs even if binding or deployment threw. A slot still null there is
            // restored as unsuccessful and stays null, since only existing results get a
            // restoration failure folded in.
            foreach (var (index, boundFile) in prepared)
            {
                var restoration = await etlSqlFileBinder.RestoreAsync(boundFile, results[index]?.Ok == true);
                if (results[index] is { } deploymentResult)
                {
                    results[index] = etlSqlFileBinder.IncludeRestorationFailure(filePaths[index], deploymentResult, restoration);
                }
            }
        }

        return results;
    }

    /// <summary>
    /// Single-file form of the method above; it also passes dbt project renames through to the
    /// executor.
    /// </summary>
    private async Task<Result> DeployBoundOrchestrationSqlAsync(string connection, string database, string schema, string filePath, System.Threading.CancellationToken cancellationToken, string? dbtProjectRename, string? warehouse, IReadOnlyDictionary<string, string>? dbtProjectRenames, IReadOnlyDictionary<string, string>? databaseBindings, string? aimDatabase, IReadOnlyDictionary<string, string>? identityBindings)
    {
        if (databaseBindings is null && (identityBindings is null || identityBindings.Count == 0))
        {
            return await etlExecutor.DeployOrchestrationSqlAsync(connection, database, schema, filePath, cancellationToken, dbtProjectRename, warehouse, dbtProjectRenames);
        }

        var binding = await etlSqlFileBinder.BindAsync(filePath, aimDatabase, databaseBindings, cancellationToken, identityBindings);
        // Binding failure returns before the try, so there is nothing to restore.
        if (!binding.TryRead(out var file, out var error))
        {
            return Result.Failure(error);
        }

        // This placeholder is replaced by the deployment result; if deployment throws,
        // deploymentSucceeded stays false and the file is restored as failed.
        var result = Result.Success();
        var deploymentSucceeded = false;
        try
        {
            result = await etlExecutor.DeployOrchestrationSqlAsync(connection, database, schema, filePath, cancellationToken, dbtProjectRename, warehouse, dbtProjectRenames);
            deploymentSucceeded = result.Ok;
        }
        finally
        {
            var restoration = await etlSqlFileBinder.RestoreAsync(file, deploymentSucceeded);
            // A restoration problem is merged into the deployment result, so a successful deploy
            // can still report a failure here.
            result = etlSqlFileBinder.IncludeRestorationFailure(filePath, result, restoration);
        }

        return result;
    }
}
