using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints.JsonClasses;

/// <summary>
/// This class represents a checkpoint from the json file.
/// </summary>
public class Checkpoint
{
    /// <summary>
    /// Name of the checkpoint
    /// </summary>
    [JsonPropertyName("name")]
    public string Name { get; set; } = null!;
    
    /// <summary>
    /// Path to the file where the checkpoint is located
    /// </summary>
    [JsonPropertyName("file")]
    public string FilePath { get; set; }
    
    /// <summary>
    /// Name of the dataframe for which the checkpoint is created
    /// </summary>
    [JsonPropertyName("df")]
    public string DataFrameName { get; set; }
    
    /// <summary>
    /// Assignment number of the dataframe for which the checkpoint is created
    /// </summary>
    [JsonPropertyName("location")]
    public int AssignmentNumber { get; set; }
    
    /// <summary>
    /// Whether the checkpoint is enabled or not
    /// </summary>
    [JsonPropertyName("enabled")]
    public bool Enabled { get; set; } = false;
    
    /// <summary>
    /// Mode of the checkpoint
    /// </summary>
    [JsonPropertyName("mode")]
    public CheckpointMode Mode { get; set; }
    
    /// <summary>
    /// Sample size for the checkpoint
    /// </summary>
    [JsonPropertyName("sample")]
    [JsonConverter(typeof(JsonConverterFloatString))]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public float? Sample { get; set; }
}
