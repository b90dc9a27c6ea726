using Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;
/// <summary>
/// AreCheckpointsEnabled only controls writing; identification still runs when it is false.
/// </summary>
public interface ICheckpointsWritingSettings
{
    /// <summary>
    /// Enables the writing of checkpoint code
    /// <br/>
    /// In cases where this is false.
    /// The identification of checkpoints will run but no checkpoint code gets written
    /// </summary>
    bool AreCheckpointsEnabled { get; set; }

    /// <summary>
    /// Instructs the writing of different kinds of checkpoint types
    /// </summary>
    CheckpointMode CheckpointMode { get; set; }

    /// <summary>
    /// Controls whether data samples are written in the checkpoint file
    /// </summary>
    float DataFrameSample { get; set; }
}
