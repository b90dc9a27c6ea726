namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// Counters reported by <see cref="DsxFileSplitter.Write"/> back to the per-source
/// entry point.
/// </summary>
public sealed record DsxFileSplitResult(
    IReadOnlyDictionary<DsxUnitKind, int> UnitsWritten,
    int UnitsNotWritten,
    int NameSubstitutions,
    int RequirementGapsCatalogueAbsent,
    int RequirementGapsNameNotFound);
