namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// What a value comes from.
/// </summary>
public enum EtlValueOriginKind
{
    /// <summary>
    /// Unresolved is used when no origin could be traced.
    /// </summary>
    SourceColumn,
    LookupColumn,
    Literal,
    Parameter,
    Computed,
    Unresolved
}
