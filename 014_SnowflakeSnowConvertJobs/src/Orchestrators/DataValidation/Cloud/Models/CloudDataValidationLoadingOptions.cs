namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;

/// <summary>
/// Options for loading/fetching validation state.
/// </summary>
[Serializable]
public class CloudDataValidationLoadingOptions
{
    /// <summary>
    /// Credentials ID for the migration project. REQUIRED.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("credentialsId")]
    public required string CredentialsId { get; set; }

    /// <summary>
    /// The validation workflow name. REQUIRED.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("workflowName")]
    public required string WorkflowName { get; set; }

    /// <summary>
    /// When <c>true</c>, also stream the (potentially large) per-row and per-cell
    /// validation result tables. Callers that only surface summary-level state on the
    /// wire should set this to <c>false</c> to avoid paying for data that will not be
    /// transmitted. Defaults to <c>true</c>.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("includeResultDetails")]
    public bool IncludeResultDetails { get; set; } = true;
}
