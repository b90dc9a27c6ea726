using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;

/// <summary>
/// User defined knobs to control how SMA is going to treat checkpoints
/// </summary>
public interface ICheckpointsFeatureSettings
{
    /// <summary>
    /// Acts as a kill-switch for the checkpoints feature
    /// </summary>
    [JsonPropertyName("isActive")]
    bool IsActive { get; set; }

    /// <summary>
    /// Contains the settings of how checkpoints are going to be written
    /// </summary>
    [JsonPropertyName("writing")]
    CheckpointsWritingSettings Writing { get; set; }

    /// <summary>
    /// Contains settings to change how checkpoints are identified
    /// </summary>
    [JsonPropertyName("identification")]
    CheckpointsIdentificationSettings Identification { get; set; }
}
