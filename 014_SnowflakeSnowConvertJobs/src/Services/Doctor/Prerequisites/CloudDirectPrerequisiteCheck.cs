using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// Checks the <c>cloud_direct</c> object store configuration that a workflow's <c>--cloud_direct</c>
/// flag will read from the app config.
///
/// On SPCS the worker container cannot fall back to an AWS profile or the GCP metadata server, so it
/// resolves its own credentials from the <c>[connections.target.s3]</c> or <c>[connections.target.gcs]</c>
/// app-config sections. <c>scai data worker setup</c> stores that material in a Snowflake secret and
/// opens egress to the bucket host.
/// </summary>
internal sealed class CloudDirectPrerequisiteCheck : ISourcePrerequisiteCheck
{
    public const string Label = "cloud_direct object store";

    public const string Suggestion =
        "On SPCS the container has no AWS profile and no GCP metadata server, so cloud_direct "
        + "credentials must be in the worker config. S3: set region_name, access_key_id, and "
        + "secret_access_key (optional session_token) under [connections.target.s3]. GCS: set "
        + "credential_file_path to a service-account JSON, or anonymous = true, under "
        + "[connections.target.gcs]. Then re-run scai data worker setup: it stores the credentials "
        + "in a Snowflake secret and opens egress to the bucket. Placeholders such as <REGION> do "
        + "not count.";

    public bool QueriesSource => false;

    /// <summary>
    /// Runs only for SPCS workers, and then when the workflow asks for cloud_direct or when no
    /// workflow is given and the detected setup shows a refusal, an S3 bucket or GCS egress.
    /// </summary>
    public bool Applies(SourcePrerequisiteContext context)
    {
        // Only SPCS workers need this: locally the SDKs resolve their own credential chain.
        if (!context.WorkerRunsInSpcs)
        {
            return false;
        }

        // Applies when the workflow requests cloud_direct, or, without a workflow, when the detected
        // setup has a refusal or a concrete bucket.
        return WorkflowPrerequisiteFacts.RequestsCloudDirect(context.ConfigContent)
            || string.IsNullOrWhiteSpace(context.ConfigContent)
            && context.CloudDirectSetup?.Value is { } detected
            && (detected.Refusal is not null || detected.S3?.BucketName is not null || detected.GcsEgress);
    }

    public Task<DoctorCheck> RunAsync(
        SourcePrerequisiteContext context,
        CancellationToken cancellationToken)
    {
        // A refusal is surfaced regardless of whether the workflow explicitly asks.
        if (context.CloudDirectSetup?.Value is { Refusal: { } refusal })
        {
            return Task.FromResult(Fail(refusal));
        }

        // True when there is no detected setup, or it has neither an S3 bucket nor GCS egress.
        if (context.CloudDirectSetup?.Value is not { S3.BucketName: not null } and not { GcsEgress: true })
        {
            // With nothing configured and nothing requested, nothing is required, so the check
            // passes.
            if (!WorkflowPrerequisiteFacts.RequestsCloudDirect(context.ConfigContent))
            {
                return Task.FromResult(new DoctorCheck
                {
                    Label = Label,
                    Status = DoctorCheckStatus.Pass,
                    Detail = "No concrete cloud_direct bucket is configured.",
                    Section = "DEW",
                });
            }

            // A requested cloud_direct fails only when the worker config is in scope; otherwise
            // this machine cannot tell, so it is skipped.
            return context.WorkerConfigInScope
                ? Task.FromResult(Fail("cloud_direct needs [connections.target.s3] or "
                    + "[connections.target.gcs] in the worker config."))
                : Task.FromResult(new DoctorCheck
                {
                    Label = Label,
                    Status = DoctorCheckStatus.Skipped,
                    Detail = "Skipped — this machine has no filled worker config to check. Confirm the SPCS "
                        + "service spec has the region and that the external access integration "
                        + "allows the bucket host.",
                    Suggestion = Suggestion,
                    Section = "DEW",
                });
        }

        // Safe to dereference: reaching this line requires a detected setup with an S3 bucket or
        // GCS egress.
        var direct = context.CloudDirectSetup!.Value;

        // Any object store other than "gcs" is reported as S3.
        var store = direct.ObjectStore == "gcs" ? "GCS" : "S3";
        var credentialDetail = direct.S3 is not null || direct.GcsCredentialJson is not null
            ? "stores credentials in a Snowflake secret and opens egress to the bucket"
            : "opens egress to the bucket";
        return Task.FromResult(new DoctorCheck
        {
            Label = Label,
            Status = DoctorCheckStatus.Pass,
            Detail = $"{store} cloud_direct settings are present. worker setup {credentialDetail}.",
            Section = "DEW",
        });
    }

    private static DoctorCheck Fail(string detail) => new()
    {
        Label = Label,
        Status = DoctorCheckStatus.Fail,
        Detail = detail,
        Suggestion = Suggestion,
        Section = "DEW",
    };
}
