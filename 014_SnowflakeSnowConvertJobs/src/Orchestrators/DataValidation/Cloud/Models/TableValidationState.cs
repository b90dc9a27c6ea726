using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;

/// <summary>
/// Represents the validation state of a single table.
/// </summary>
[Serializable]
public class TableValidationState
{
    /// <summary>
    /// Whether schema validation passed for this table.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("schemaValidated")]
    public bool? SchemaValidated { get; set; }

    /// <summary>
    /// Whether metrics validation passed for this table.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("metricsValidated")]
    public bool? MetricsValidated { get; set; }

    /// <summary>
    /// Whether row validation passed for this table.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("rowsValidated")]
    public bool? RowsValidated { get; set; }

    /// <summary>
    /// Name of the table being validated.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("tableName")]
    public string TableName { get; set; } = string.Empty;

    /// <summary>
    /// Overall status of this table's validation.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("status")]
    public TableValidationStatus Status { get; set; }

    /// <summary>
    /// Error message if validation result could not be determined for this table.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("errorMessage")]
    public string? ErrorMessage { get; set; }
}
