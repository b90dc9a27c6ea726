using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;

/// <summary>
/// Options for starting a cloud data validation job using the workflow-based architecture.
/// </summary>
[SuppressMessage(
    "csharpsquid",
    "S3359:Default value of nullable parameter \"Warehouse\" should be defined explicitly",
    Justification = "False positive: Warehouse is not a nullable parameter. This rule should apply only to nullable parameters."
)]
[SuppressMessage(
    "csharpsquid",
    "S2292:Trivial properties should be auto-implemented",
    Justification = "This was auto-generated"
)]
[Serializable]
public class CloudDataValidationOptions
{
    /// <summary>
    /// Credentials ID for the migration project. REQUIRED.
    /// </summary>
    [JsonProperty(PropertyName = "credentialsId", Required = Required.Always)]
    public required string CredentialsId { get; set; }

    /// <summary>
    /// Whether to automatically START the INTEGRATION SERVICE if it's not running. Optional, defaults to false.
    /// </summary>
    [JsonProperty(PropertyName = "startService")]
    public bool StartService { get; set; } = false;

    /// <summary>
    /// Whether to automatically START the DMF orchestrator service. Optional, defaults to false.
    /// Use this if the DMF service is installed but not running.
    /// </summary>
    [JsonProperty(PropertyName = "startOrchestrator")]
    public bool StartOrchestrator { get; set; } = false;

    /// <summary>
    /// Compute pool name for the service. Optional.
    /// </summary>
    [JsonProperty(PropertyName = "computePool")]
    public string? ComputePool { get; set; } = null;

    /// <summary>
    /// Warehouse name for executing queries. Optional.
    /// </summary>
    [JsonProperty(PropertyName = "warehouse")]
    public string? Warehouse { get; set; } = null;

    /// <summary>
    /// Custom image for the service. Optional.
    /// </summary>
    [JsonProperty(PropertyName = "customImage")]
    public string? CustomImage { get; set; } = null;

    /// <summary>
    /// Workflow configuration to run. REQUIRED.
    /// </summary>
    [JsonProperty(PropertyName = "workflowConfiguration", Required = Required.Always)]
    public required CloudDataValidationConfigDto WorkflowConfiguration { get; set; }

    /// <summary>
    /// Defines if the job will await for the job to finish before return
    /// </summary>
    [JsonProperty(PropertyName = "watch")]
    public bool Watch { get; set; }

    /// <summary>
    /// Optional name of a pre-created workflow to execute. When provided,
    /// the orchestrator skips workflow creation and uses this name directly.
    /// </summary>
    [JsonProperty(PropertyName = "preCreatedWorkflowName")]
    public string? PreCreatedWorkflowName { get; set; }
}
