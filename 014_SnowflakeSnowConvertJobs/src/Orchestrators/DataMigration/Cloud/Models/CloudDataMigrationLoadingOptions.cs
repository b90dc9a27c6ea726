using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;

/// <summary>
/// Loading options for cloud data migration when waiting for an existing workflow.
/// </summary>
[Serializable]
public class CloudDataMigrationLoadingOptions
{
    /// <summary>
    /// Credentials ID for authenticating with the cloud service.
    /// </summary>
    [JsonProperty("credentialsId")]
    public required string CredentialsId { get; set; }

    /// <summary>
    /// Name of the workflow to wait for.
    /// </summary>
    [JsonProperty("workflowName")]
    public required string WorkflowName { get; set; }
}
