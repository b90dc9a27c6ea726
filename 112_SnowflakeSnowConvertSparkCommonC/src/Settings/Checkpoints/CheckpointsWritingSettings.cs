/*
 * Sets how checkpoints are written. By default they are enabled, use Schema mode and have a sample
 * value of 1.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;

public class CheckpointsWritingSettings : ICheckpointsWritingSettings
{
    [JsonPropertyName("areCheckpointsEnabled")]
    public bool AreCheckpointsEnabled { get; set; } = true;

    [JsonPropertyName("checkpointMode")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public CheckpointMode CheckpointMode { get; set; } = CheckpointMode.Schema;

    [JsonPropertyName("dataFrameSample")]
    public float DataFrameSample { get; set; } = 1;
}
