namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Where the keys of a join come from.
/// </summary>
public enum EtlJoinKeyOrigins
{
    /// <summary>
    /// Declared keys come from the join definition. Walked keys are found by tracing the flow.
    /// </summary>
    Declared,
    Walked
}
