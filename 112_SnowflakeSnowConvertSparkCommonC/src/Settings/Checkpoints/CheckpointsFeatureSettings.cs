/*
 * Forms the checkpoints section of the settings JSON. It is active by default, and its nested
 * writing and identification sections are created up front, so they are not null unless the JSON
 * sets them to null.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;

public class CheckpointsFeatureSettings : ICheckpointsFeatureSettings
{
    [JsonPropertyName("isActive")]
    public bool IsActive { get; set; } = true;

    [JsonPropertyName("writing")]
    public CheckpointsWritingSettings Writing { get; set; } = new();

    [JsonPropertyName("identification")]
    public CheckpointsIdentificationSettings Identification { get; set; } = new();
}
