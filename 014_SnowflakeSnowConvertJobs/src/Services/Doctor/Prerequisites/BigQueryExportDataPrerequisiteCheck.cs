/*
 * Checks that an EXPORT DATA extraction has a concrete GCS bucket, and applies only when the
 * workflow requests export data. If the worker config is out of scope, the check is skipped.
 * Otherwise it takes the workflow's bucket, or the worker config's bucket only when the workflow
 * names none. It passes with the trimmed name and fails when neither source yields a concrete
 * value.
 */
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// A bare <c>extraction.exportData</c> extracts without naming a bucket, so extraction fails when it
/// builds the EXPORT DATA statement. Doctor should surface that up front rather than leave it to a
/// query that only runs on the SPCS worker.
/// </summary>
internal sealed class BigQueryExportDataPrerequisiteCheck : ISourcePrerequisiteCheck
{
    public const string Label = "BigQuery EXPORT DATA GCS";

    public const string Suggestion =
        "Set exportDataGcsBucket (and exportDataGcsPrefix) in the migration workflow, or "
        + "export_data_gcs_bucket under [connections.source.bigquery] in the worker config, and grant "
        + "the connection's service account write access to that bucket. Placeholder values such as "
        + "<BUCKET_NAME> do not count.";

    public bool Applies(SourcePrerequisiteContext context) =>
        WorkflowPrerequisiteFacts.RequestsExportData(context.ConfigContent);

    /// <summary>
    /// Reads only the workflow and worker config text, never the source.
    /// </summary>
    public bool QueriesSource => false;

    public Task<DoctorCheck> RunAsync(
        SourcePrerequisiteContext context,
        CancellationToken cancellationToken)
    {
        if (!context.WorkerConfigInScope)
        {
            // The worker runs in SPCS, not on this machine. A missing value here proves nothing about
            // the worker.
            return Task.FromResult(new DoctorCheck
            {
                Label = Label,
                Status = DoctorCheckStatus.Skipped,
                Detail = "Skipped — the worker runs in SPCS, so this machine's worker config does not "
                    + "describe the EXPORT DATA bucket. Set EXPORT_DATA_GCS_BUCKET on the service spec.",
                Suggestion = Suggestion,
                Section = "DEW",
            });
        }

        var workflowBucket = WorkflowPrerequisiteFacts.ExportDataGcsBucket(context.ConfigContent);
        // A workflow bucket shadows the worker config even when IsConcreteSecret rejects it. For
        // example, a rejected workflow value yields null here and the check fails without reading
        // the worker bucket.
        var bucket = workflowBucket is not null
            ? ConcreteOrNull(workflowBucket)
            : WorkerBucket(context.WorkerConfigContent);
        if (bucket is not null)
        {
            return Task.FromResult(new DoctorCheck
            {
                Label = Label,
                Status = DoctorCheckStatus.Pass,
                Detail = $"EXPORT DATA writes to gs://{bucket}. The service account must be able to write there.",
                Section = "DEW",
            });
        }

        return Task.FromResult(new DoctorCheck
        {
            Label = Label,
            Status = DoctorCheckStatus.Fail,
            Detail = "EXPORT DATA extraction requires a GCS bucket in the workflow or the worker config. "
                + "Without one the extraction task fails when it builds the EXPORT DATA statement.",
            Suggestion = Suggestion,
            Section = "DEW",
        });
    }

    /// <summary>
    /// A blank worker config gives null without calling the DEW config reader.
    /// </summary>
    private static string? WorkerBucket(string? workerConfigContent)
    {
        if (string.IsNullOrWhiteSpace(workerConfigContent))
        {
            return null;
        }

        return ConcreteOrNull(DewConfigReader.TryReadExportDataBucket(workerConfigContent));
    }

    private static string? ConcreteOrNull(string? value) =>
        CloudDirectSettings.IsConcreteSecret(value) ? value!.Trim() : null;
}
