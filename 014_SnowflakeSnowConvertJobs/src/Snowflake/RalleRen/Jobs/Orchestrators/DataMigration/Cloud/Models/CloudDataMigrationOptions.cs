/*
 * Carries the input of a cloud data migration run, read from camel-case JSON keys. The serializer
 * demands only the credentials id and the workflow configuration; the other keys fall back to null
 * or false when absent.
 */
using System;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;

[Serializable]
public class CloudDataMigrationOptions
{
    /// <summary>
    /// Required.Always makes deserialization fail when this key is missing or null.
    /// </summary>
    [JsonProperty(PropertyName = "credentialsId", Required = Required.Always)]
    public required string CredentialsId { get; set; }

    [JsonProperty(PropertyName = "startService")]
    public bool StartService { get; set; }

    [JsonProperty(PropertyName = "startOrchestrator")]
    public bool StartOrchestrator { get; set; }

    [JsonProperty(PropertyName = "computePool")]
    public string? ComputePool { get; set; }

    [JsonProperty(PropertyName = "warehouse")]
    public string? Warehouse { get; set; }

    [JsonProperty(PropertyName = "customImage")]
    public string? CustomImage { get; set; }

    /// <summary>
    /// This has no JsonProperty attribute, so Newtonsoft maps it under its own name,
    /// SourcePlatformId.
    /// </summary>
    public required string SourcePlatformId { get; set; }

    [JsonProperty(PropertyName = "workflowConfiguration", Required = Required.Always)]
    public required CloudDataMigrationConfigDto WorkflowConfiguration { get; set; }

    [JsonProperty(PropertyName = "watch")]
    public bool Watch { get; set; }

    [JsonProperty(PropertyName = "preCreatedWorkflowName")]
    public string? PreCreatedWorkflowName { get; set; }
}
