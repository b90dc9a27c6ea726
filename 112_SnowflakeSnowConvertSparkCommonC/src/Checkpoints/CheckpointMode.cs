namespace Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints;

/// <summary>
/// Represents the mode in which checkpoint is being used.
/// </summary>
public enum CheckpointMode
{
    /// <summary>
    /// The schema checkpoint mode.
    /// </summary>
    Schema = 1,

    /// <summary>
    /// The DataFrame mode checkpoint mode.
    /// </summary>
    DataFrame = 2

}
