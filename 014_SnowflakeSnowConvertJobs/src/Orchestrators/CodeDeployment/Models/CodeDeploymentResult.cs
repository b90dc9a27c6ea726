using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// Snapshot of counters managed by a CodeDeploymentStateManager, at some point in time.
/// </summary>
public class CodeDeploymentStateData : Infrastructure.Common.Interfaces.ICloneable<CodeDeploymentStateData>
{
    /// <summary>
    /// Gets or sets the number of objects that have been successfully deployed so far.
    /// </summary>
    [JsonProperty("deployedObjects")]
    public required int DeployedObjects { get; set; }

    /// <summary>
    /// Gets or sets the number of objects that have failed to deploy so far.
    /// </summary>
    [JsonProperty("failedObjects")]
    public required int FailedObjects { get; set; }

    /// <summary>
    /// Gets or sets the number of objects that have been skipped so far.
    /// </summary>
    [JsonProperty("skippedObjects")]
    public int SkippedObjects { get; set; }

    /// <summary>
    /// Gets or sets the total number of objects to be deployed.
    /// </summary>
    [JsonProperty("totalObjects")]
    public required int TotalObjects { get; set; }
    /// <inheritdoc/>
    public CodeDeploymentStateData Clone()
    {
        // Copies the four counters into a new instance so the snapshot no longer follows later
        // changes to this one.
        return new CodeDeploymentStateData
        {
            DeployedObjects = DeployedObjects,
            FailedObjects = FailedObjects,
            SkippedObjects = SkippedObjects,
            TotalObjects = TotalObjects
        };
    }
}

/// <summary>
/// Result of creating an ETL container before the deploy loop ran.
/// </summary>
public class ContainerCreationResult
{
    /// <summary>
    /// Gets the container's name.
    /// </summary>
    [JsonProperty(PropertyName = "name", Required = Required.Always)]
    public required string Name { get; set; }

    /// <summary>
    /// Gets the container's object type (SCHEMA or DATABASE).
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty(PropertyName = "objectType", Required = Required.Always)]
    public required Databases.Abstractions.Models.TopLevelObjectType ObjectType { get; set; }

    /// <summary>
    /// Gets whether the container was actually created.
    /// </summary>
    [JsonProperty(PropertyName = "created", Required = Required.Always)]
    public required bool Created { get; set; }

    /// <summary>
    /// Gets the container creation result's error message, if any (null when
    /// created successfully).
    /// </summary>
    [JsonProperty(PropertyName = "errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string ErrorMessage { get; set; }
}

/// <summary>
/// Execution result for the code deploy job.
/// </summary>
public class CodeDeploymentResult : JobExecutionResultBase
{
    /// <summary>
    /// The task activations attempted and what each produced. Null when
    /// activation was not requested.
    /// </summary>
    [JsonProperty(PropertyName = "taskActivation", NullValueHandling = NullValueHandling.Ignore)]
    public TaskActivationResult TaskActivation { get; set; }

    /// <summary>
    /// Gets the object deployment result.
    /// </summary>
    [JsonProperty(PropertyName = "objectDeploymentResult")]
    public List<ObjectDeploymentResult> ObjectDeploymentResult { get; set; } = new();

    /// <summary>
    /// Gets the outcome of each ETL package.
    /// </summary>
    [JsonProperty(PropertyName = "etlDeploymentResults")]
    public List<EtlDeploymentResult> EtlDeploymentResults { get; set; } = new();

    /// <summary>
    /// Gets the outcome of each supporting artifact.
    /// </summary>
    [JsonProperty(PropertyName = "supportingArtifactResults")]
    public List<SupportingArtifactResult> EtlSupportingArtifactResults { get; set; } = new();

    /// <summary>
    /// Gets the containers the executor handled before the deploy loop.
    /// </summary>
    [JsonProperty(PropertyName = "createdContainers")]
    public List<ContainerCreationResult> CreatedContainers { get; set; } = new();

    /// <summary>
    /// Summary of the dynamic SQL checker results for this deployment.
    /// </summary>
    [JsonIgnore]
    public DynamicSqlCheckSummary DynamicSqlSummary => DynamicSqlCheckSummary.Of(DynamicSqlChecks);

    /// <summary>
    /// Gets the dynamic SQL checker results, one per checked object.
    /// </summary>
    [JsonProperty(PropertyName = "dynamicSqlChecks")]
    public List<DynamicSqlCheckResult> DynamicSqlChecks { get; set; } = new();

    /// <summary>
    /// Gets the database the container was deployed into, when one was picked.
    /// </summary>
    [JsonProperty(PropertyName = "selectedDatabase", NullValueHandling = NullValueHandling.Ignore)]
    public string SelectedDatabase { get; set; }

    /// <summary>
    /// Gets the objects deploy never touched, each with the reason.
    /// </summary>
    [JsonProperty(PropertyName = "skippedObjects")]
    public List<SkippedDeploymentObject> SkippedObjects { get; set; } = new();

    /// <summary>
    /// Gets or sets the deployment location, if any.
    /// </summary>
    [JsonProperty(PropertyName = "location", NullValueHandling = NullValueHandling.Ignore)]
    public DeploymentLocation Location { get; set; }

    /// <summary>
    /// Gets or sets the deploy target actually executed.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty(PropertyName = "target", NullValueHandling = NullValueHandling.Ignore)]
    public DeployTarget? Target { get; set; }

    /// <summary>
    /// Number of deploy units that actually deployed.
    /// </summary>
    [JsonIgnore]
    public int DeployedUnitCount =>
        ObjectDeploymentResult.Count(r => r.Deployed) +
        EtlDeploymentResults.Count(r => r.Deployed);

    /// <summary>
    /// Gets the number of skipped deployment units.
    /// </summary>
    [JsonIgnore]
    public int SkippedUnitCount =>
        ObjectDeploymentResult.Count(r => r.Skipped);

    /// <summary>
    /// Gets the number of failed deployment units.
    /// </summary>
    [JsonIgnore]
    public int FailedUnitCount =>
        ObjectDeploymentResult.Count(r => r.Failed) +
        EtlDeploymentResults.Count(r => !r.Deployed) +
        EtlSupportingArtifactResults.Count(a => a.Status != "completed") +
        CreatedContainers.Count(c => !c.Created);

    /// <summary>
    /// True when deploy units exist but none deployed.
    /// </summary>
    [JsonIgnore]
    public bool NothingDeployed => Units > 0 && DeployedUnitCount == 0;
}
