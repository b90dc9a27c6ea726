/*
 * Root settings object; its only section, checkpoints, is created by default so it is present even
 * when the JSON leaves it out.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings.TechnicalDiscovery;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings;
public class SmaSettings : ISmaSettings
{
    [JsonPropertyName("checkpointsFeature")]
    public CheckpointsFeatureSettings CheckpointsFeature { get; set; } = new();
}
