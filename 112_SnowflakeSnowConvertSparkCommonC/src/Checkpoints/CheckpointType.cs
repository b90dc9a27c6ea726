namespace Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints;

/// <summary>
/// Represents the type of checkpoint being used. Validation or Collection.
/// </summary>
public enum CheckpointType
{
    // The Collection checkpoint type.
    Collection = 0,

    // The Validation checkpoint type.
    Validation = 1

}
