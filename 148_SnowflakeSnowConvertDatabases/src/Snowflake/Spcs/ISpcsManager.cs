using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Models;

namespace Snowflake.SnowConvert.Databases.Snowflake.Spcs;

/// <summary>
/// Interface for managing Snowpark Container Services (SPCS) operations.
/// </summary>
public interface ISpcsManager
{
    /// <summary>
    /// Creates a Snowpark Container Services service using a YAML specification,
    /// Snowflake parameterization, and an idempotency flag.
    /// Empty service names fall back to an internal "service_{guid}" default.
    /// </summary>
    /// <param name="computePoolName">Name of the Snowpark Container Services compute pool.</param>
    /// <param name="serviceName">Name of the service to create (wrapped in <see cref="SnowflakeIdentifier"/> for safety).</param>
    /// <param name="specification">YAML service specification (e.g., SPEC = $$.. YAML ..$$).</param>
    /// <param name="queryWarehouse">Warehouse to use while creating the service.</param>
    /// <param name="ifNotExists">Whether to add the IF NOT EXISTS clause.</param>
    /// <param name="externalAccessIntegrations">External access integration names to attach, or null/empty for none.</param>
    Task<SpcsOperationResult> CreateServiceFromSpecificationAsync(
        string computePoolName,
        SnowflakeIdentifier serviceName,
        string specification,
        string? queryWarehouse = null,
        bool ifNotExists = false,
        IReadOnlyList<string>? externalAccessIntegrations = null);

    /// <summary>
    /// Executes a job service asynchronously using a specification template with parameterization.
    /// This method supports both inline specification parameterization and EXECUTE JOB SERVICE parameters.
    /// </summary>
    /// <param name="computePoolName">Name of the Snowpark Container Services compute pool</param>
    /// <param name="jobName">Name of the job to execute</param>
    /// <param name="specificationTemplate">YAML specification template with placeholder parameters</param>
    /// <param name="specificationParameters">Parameters to substitute into the specification template</param>
    /// <param name="queryWarehouse">Warehouse to use for the job execution</param>
    /// <param name="isAsync">Whether to execute the job asynchronously</param>
    Task<SpcsOperationResult> ExecuteJobService(string computePoolName, SnowflakeIdentifier jobName, string specificationTemplate, Dictionary<string, object> specificationParameters, string? queryWarehouse = null, bool isAsync = true);

    /// <summary>
    /// Retrieves information about a service.
    /// </summary>
    Task<SpcsServiceInfo> GetServiceInfoAsync(SnowflakeIdentifier serviceName);

    /// <summary>
    /// Lists all service names in the specified database and schema.
    /// </summary>
    Task<IReadOnlyList<string>> ListServiceNamesAsync(string database, string schema);

    /// <summary>
    /// Gets container-level status inside a service.
    /// </summary>
    Task<IReadOnlyList<SpcsContainerStatus>> GetServiceContainersAsync(SnowflakeIdentifier serviceName);

    /// <summary>
    /// Gets the status of an SPCS service.
    /// </summary>
    Task<string> GetServiceStatus(SnowflakeIdentifier serviceName);

    /// <summary>
    /// Suspends an SPCS service.
    /// </summary>
    Task<SpcsOperationResult> SuspendService(SnowflakeIdentifier serviceName);

    /// <summary>
    /// Resumes an SPCS service.
    /// </summary>
    Task<SpcsOperationResult> ResumeService(SnowflakeIdentifier serviceName);

    /// <summary>
    /// Drops a service if it exists.
    /// </summary>
    Task<SpcsOperationResult> DropServiceIfExists(SnowflakeIdentifier serviceName);

    /// <summary>
    /// Gets the current state of a compute pool.
    /// </summary>
    Task<string> GetComputePoolState(string computePoolName);

    /// <summary>
    /// Gets whether the compute pool has <c>AUTO_RESUME = TRUE</c> set.
    ///
    /// Not a stable invariant across the app lifecycle:
    /// to handle resets and upgrades,
    /// it gets toggled OFF/ON during deprovision (throughput) and
    /// back ON at the end of provision (persisted preference), so readers
    /// must query at the right moment relative to those transitions.
    /// </summary>
    Task<bool?> GetComputePoolAutoResume(string computePoolName);

    /// <summary>
    /// Resumes a compute pool.
    /// </summary>
    Task<SpcsOperationResult> ResumeComputePool(string computePoolName);

    /// <summary>
    /// Waits until a service reports <c>RUNNING</c> status, polling at the supplied frequency.
    /// </summary>
    Task<bool> WaitUntilServiceIsRunning(SnowflakeIdentifier serviceName, TimeSpan frequency);
}
