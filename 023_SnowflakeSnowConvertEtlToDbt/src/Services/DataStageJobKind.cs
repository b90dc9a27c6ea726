namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// DataStage job kinds handled by the converters.
/// </summary>
public enum DataStageJobKind
{
    Sequence,
    Parallel,
    SharedContainer
}
