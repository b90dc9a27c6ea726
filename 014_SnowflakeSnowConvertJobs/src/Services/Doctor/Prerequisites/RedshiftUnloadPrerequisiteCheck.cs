/*
 * Decides whether Redshift UNLOAD extraction has the S3 bucket and IAM role it needs by reading
 * only the worker config bound to the workflow, never the source. The runner calls Applies first,
 * and RunAsync then picks one of three results: Skipped when the local worker config does not
 * describe the running worker, Pass when both settings are read and count as configured, and Fail
 * in every other case.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// When the workflow requests UNLOAD extraction, Redshift moves data through S3. That needs a
/// bucket and an IAM role in the worker config, and the role has to be assumable by the cluster.
/// </summary>
internal sealed class RedshiftUnloadPrerequisiteCheck : ISourcePrerequisiteCheck
{
    public const string Label = "Redshift UNLOAD S3";

    public const string Suggestion =
        "Set unload_s3_bucket and unload_iam_role_arn under [connections.source.redshift] in the worker " +
        "config, and allow the Redshift cluster to assume that role and write to the bucket. Placeholder " +
        "values such as <BUCKET_NAME> do not count.";

    public bool Applies(SourcePrerequisiteContext context) =>
        WorkflowPrerequisiteFacts.RequestsUnload(context.ConfigContent);

    /// <summary>
    /// False because the check only reads config text, so it never makes the runner's QueriesSource
    /// report that the source will be queried.
    /// </summary>
    public bool QueriesSource => false;

    public Task<DoctorCheck> RunAsync(SourcePrerequisiteContext context, CancellationToken cancellationToken)
    {
        // Scope is tested before content, so an SPCS worker is reported Skipped even when this
        // machine's worker config happens to hold valid UNLOAD settings.
        if (!context.WorkerConfigInScope)
        {
            return Task.FromResult(new DoctorCheck
            {
                Label = Label,
                Status = DoctorCheckStatus.Skipped,
                Detail =
                    "Skipped — the worker runs in SPCS, so this machine's worker config does not describe " +
                    "the UNLOAD bucket or IAM role. Set them on the service spec.",
                Suggestion = Suggestion,
                Section = "DEW"
            });
        }

        if (!string.IsNullOrWhiteSpace(context.WorkerConfigContent))
        {
            var configured = DewConfigReader.TryReadUnloadSettings(context.WorkerConfigContent);

            // Both values must pass IsConfiguredUnloadValue. A set bucket with a missing role, or
            // a null result from TryReadUnloadSettings, falls through to Fail.
            if (configured is { } unload
                && DewConfigReader.IsConfiguredUnloadValue(unload.Bucket)
                && DewConfigReader.IsConfiguredUnloadValue(unload.IamRoleArn))
            {
                return Task.FromResult(new DoctorCheck
                {
                    Label = Label,
                    Status = DoctorCheckStatus.Pass,
                    Detail = $"UNLOAD is configured for s3://{unload.Bucket} with role {unload.IamRoleArn}. " +
                             "The cluster must be able to assume that role.",
                    Section = "DEW"
                });
            }
        }

        // Reached when the worker config is null, empty or whitespace, when the UNLOAD settings
        // cannot be read, or when either value is not configured.
        return Task.FromResult(new DoctorCheck
        {
            Label = Label,
            Status = DoctorCheckStatus.Fail,
            Detail =
                "UNLOAD extraction requires unload_s3_bucket and unload_iam_role_arn in the worker config. " +
                "Without them the extraction task fails when it builds the UNLOAD statement.",
            Suggestion = Suggestion,
            Section = "DEW"
        });
    }
}
