/*
 * Exposes the checkpoints feature settings as the only member of this settings contract.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings;

public interface ISmaSettings
{
    CheckpointsFeatureSettings CheckpointsFeature { get; set; }
}
