namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// Classifies a DSX <c>DSRECORD</c> unit by the header's <c>Type</c> property.
/// Unknown types are intentionally treated as no-header during scan and therefore skipped.
/// </summary>
public enum DsxUnitKind
{
    /// <summary>
    /// An unrecognized Type maps to none of these and is skipped as no-header.
    /// </summary>
    ParallelJob,
    SequenceJob,
    ServerJob,
    SharedContainer,
    Routines,
    CompiledJob,
    QsRuleAssembly
}
