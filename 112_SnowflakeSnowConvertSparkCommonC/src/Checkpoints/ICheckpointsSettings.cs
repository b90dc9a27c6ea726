using Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints;
/// <summary>
/// Defines the contract for checkpoints settings.
/// </summary>
public interface ICheckpointsSettings
{ 
    /// <summary>
    /// Gets the checkpoints writing settings.
    /// </summary>
    public ICheckpointsWritingSettings CheckpointsWritingSettings { get; }
}
