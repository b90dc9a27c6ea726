using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints.JsonClasses;

/// <summary>
/// This class represents a pipeline for the checkpoints json.
/// A pipeline is a collection of checkpoints, with a common entry point.
/// </summary>
/// <param name="entryPoint"></param>
public class Pipeline(string entryPoint)
{
    /// <summary>
    /// Entry point file for this pipeline
    /// </summary>
    [JsonPropertyName("entryPoint")]
    public string EntryPoint { get; set; } = entryPoint;

    /// <summary>
    /// Collection of checkpoints belonging to this pipeline
    /// </summary>
    [JsonPropertyName("checkpoints")]
    public ICollection<Checkpoint> Checkpoints { get; set; } = [];
}
