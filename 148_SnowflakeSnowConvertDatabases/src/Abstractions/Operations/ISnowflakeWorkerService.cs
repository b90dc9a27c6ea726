using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Specialization of <see cref="ISpcsService"/> for the data-migration worker pool —
/// the long-running service that handles the actual extraction/load jobs against the
/// customer's source database. Adds the workflow-aware readiness check and the
/// service-name configuration that only the data-migration worker needs.
/// </summary>
public interface ISnowflakeWorkerService : ISpcsService
{
    /// <summary>
    /// Blocks until the worker's logs contain the
    /// "Health Checks for Data Pipeline Service completed" sentinel that signals
    /// the worker is ready to receive a workflow.
    /// </summary>
    Task WaitUntilReadyAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Records the worker service name so subsequent <see cref="ISpcsService"/> calls
    /// target the customer's instance. Callers should invoke this once when the
    /// workspace is constructed (e.g. from <c>PrepareWorkflowExecutionAsync</c>).
    /// </summary>
    void ConfigureServiceName(string serviceName);

    /// <summary>
    /// Lists <em>all</em> worker services deployed in the target pool, regardless
    /// of whether each still has its <c>workflow</c> label set. Used by
    /// reset/cleanup flows to discover both labeled and unlabeled orphans — every
    /// service in the pool is a chain the next reset is expected to drop.
    /// </summary>
    Task<IReadOnlyList<DeployedSpcsService>> ListDeployedServicesAsync();

    /// <summary>
    /// Reads the deployed worker's spec via <c>SYSTEM$GET_SERVICE_SPEC(name)</c> and
    /// returns the raw image-tag string (without the <c>{{IMAGE_REPOSITORY}}:</c>
    /// prefix). Used by <c>upgrade</c> to detect when the customer's running image
    /// has drifted from the version this customer-artifacts resolver pins.
    /// Returns <c>null</c> if there is no service configured yet, the spec is
    /// unparseable, or no <c>spcs-service</c> container declares an image.
    /// </summary>
    Task<string?> GetDeployedSpecAsync();
}
