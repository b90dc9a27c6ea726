/*
 * Flattens a code deployment result into one JSON object and sets it on the shared envelope
 * writer. WriteResults derives run and success counts for database objects and ETL units and lists
 * object outcomes by state. It also maps ETL commands with their parts, supporting artifacts,
 * created containers, task activation, target location and dynamic SQL checks into snake_case
 * fields. Options are ignored, and no progress output is produced.
 */
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results.Extensions;
using System.Linq;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json
{
    public sealed class JsonCodeDeploymentWriter
        : IResultWriter<CodeDeploymentOptions, CodeDeploymentResult>
    {
        private readonly IJsonEnvelopeWriter _envelope;

        public string JobTitle => "Code Deployment";
        public bool SupportsProgressBar => false;

        public JsonCodeDeploymentWriter(IJsonEnvelopeWriter envelope)
        {
            _envelope = envelope;
        }

        /// <summary>
        /// Options are not used; the JSON is built from the result alone.
        /// </summary>
        public void WriteOptions(CodeDeploymentOptions options)
        {
        }

        public void WriteResults(CodeDeploymentResult result)
        {
            // The run count covers every object result and every ETL result, and the success count
            // covers those marked Deployed. For example, 3 object results with 2 deployed plus 1
            // deployed ETL result give units_deployed 4 and units_succeeded 3.
            var objectsRan = result.ObjectDeploymentResult.Count;
            var objectsSucceeded = result.ObjectDeploymentResult.Count(r => r.Deployed);
            var etlRan = result.EtlDeploymentResults.Count;
            var etlSucceeded = result.EtlDeploymentResults.Count(r => r.Deployed);
            var totalRan = objectsRan + etlRan;
            var totalSucceeded = objectsSucceeded + etlSucceeded;
            // The failure total comes from the result's own count rather than from the lists
            // above, so units_failed need not equal units_deployed minus units_succeeded.
            var failed = result.FailedUnitCount;
            var elapsed = (result.EndTime - result.StartTime).TotalSeconds;

            // Lists each object that is marked Deployed and not marked Failed, by display name.
            var deployedWithWarnings = result.ObjectDeploymentResult
                .Where(r => r.Deployed && !r.Failed)
                .Select(r => r.DisplayName);
            var failures = result.ObjectDeploymentResult
                .Where(r => r.Failed)
                .Select(r => new { object_name = r.DisplayName, error = r.ErrorMessage });

            // Both shapes are cast to object so the two anonymous types can be concatenated.
            // Objects skipped during deployment come first, each with a name and reason. They are
            // followed by the result's SkippedObjects, which also carry an id.
            var skipped = result.ObjectDeploymentResult
                .Where(r => r.Skipped)
                .Select(r => (object)new { name = r.ObjectName, reason = r.SkipReason })
                .Concat(result.SkippedObjects
                    .Select(s => (object)new { id = s.Id, name = s.Name, reason = s.Reason }));

            // Each ETL result becomes a command entry, with the status of each of its parts nested
            // beneath it.
            var commands = result.EtlDeploymentResults.Select(p => new
            {
                name = p.Name,
                deployed = p.Deployed,
                database = p.Database,
                error_code = p.ErrorCode,
                error_message = p.ErrorMessage,
                suggestion = p.Suggestion,
                parts = p.Parts.Select(pt => new
                {
                    part_id = pt.PartId,
                    format = pt.Format,
                    status = pt.Status,
                    path = pt.Path,
                    error_code = pt.ErrorCode,
                    error_message = pt.ErrorMessage,
                    suggestion = pt.Suggestion
                })
            });

            var supporting = result.EtlSupportingArtifactResults.Select(a => new
            {
                path = a.Path,
                category = a.Category,
                database = a.Database,
                status = a.Status,
                error_code = a.ErrorCode,
                error_message = a.ErrorMessage
            });

            var containers = result.CreatedContainers.Select(c => new
            {
                name = c.Name,
                type = c.ObjectType.ToString(),
                created = c.Created,
                error = c.ErrorMessage
            });

            // Task activation and location are written as null, not as empty objects, when the
            // result has none.
            var taskActivation = result.TaskActivation == null ? null : new
            {
                mode = result.TaskActivation.Mode,
                resumed = result.TaskActivation.TasksResumed,
                suspended = result.TaskActivation.TasksSuspended,
                error = result.TaskActivation.ErrorMessage
            };

            var target = result.Location == null ? null : new
            {
                account = result.Location.Account,
                host = result.Location.Host,
                database = result.Location.Database,
                schema = result.Location.Schema,
                snowsight_url = result.Location.SnowsightUrl
            };

            // The single Message field is split by status: it fills error only for "failed" and
            // not_checked_reason only for "notChecked". Any other status leaves both null.
            var dynamicSql = result.DynamicSqlChecks.Select(c => new
            {
                object_name = c.ObjectName,
                code_unit_id = c.CodeUnitId,
                statement_index = c.StatementIndex,
                status = c.Status,
                source = c.Source,
                statement = c.Statement,
                error = c.Status == "failed" ? c.Message : null,
                not_checked_reason = c.Status == "notChecked" ? c.Message : null,
            });

            var verification = result.DynamicSqlSummary;

            // units_skipped and units_not_supported come from different sources: the result's
            // skipped unit count and the number of SkippedObjects. The list values here are
            // deferred LINQ queries, so they run only when enumerated.
            _envelope.SetResult(new
            {
                deployment = new
                {
                    units_deployed = totalRan,
                    units_succeeded = totalSucceeded,
                    units_failed = failed,
                    units_skipped = result.SkippedUnitCount,
                    units_not_supported = result.SkippedObjects.Count,
                    nothing_deployed = result.NothingDeployed,
                    objects = new
                    {
                        ran = objectsRan,
                        succeeded = objectsSucceeded
                    },
                    etl = new
                    {
                        ran = etlRan,
                        succeeded = etlSucceeded
                    },
                    verification = new
                    {
                        passed = verification.Passed,
                        failed = verification.Failed,
                        not_checked = verification.NotChecked
                    }
                },
                location = target,
                deployed_with_warnings = deployedWithWarnings,
                failed_deployments = failures,
                skipped_objects = skipped,
                commands,
                supporting_artifacts = supporting,
                containers,
                task_activation = taskActivation,
                dynamic_sql = dynamicSql,
                execution_seconds = elapsed
            });
        }

        /// <summary>
        /// Always empty, consistent with SupportsProgressBar being false.
        /// </summary>
        public string WriteProgressStatus(string currentAction) => string.Empty;
    }
}
