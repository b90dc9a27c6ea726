namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Proof status of a checksum argument.
/// </summary>
public enum TSqlChecksumArgumentKind
{
    /// <summary>
    /// Unsupported is the first member, so a default value means the argument is unsupported.
    /// </summary>
    Unsupported,
    Comparable,
    IgnoredByBinaryChecksum
}

/// <summary>
/// Whether CHECKSUM_AGG's argument is a scalar aggregate subquery the rewrite may consume.
/// </summary>
internal enum TSqlChecksumScalarAggregateKind
{
    /// <summary>
    /// NoSubqueryArgument is used when the argument is not a scalar aggregate subquery at all.
    /// </summary>
    NoSubqueryArgument,
    Unsupported,
    TargetIdentical
}

/// <summary>
/// Rewrite decision for one CHECKSUM_AGG argument.
/// </summary>
internal enum TSqlChecksumArgumentPlan
{
    Unsupported,
    Unchanged,
    UnchangedSourceScalarAggregate,
    /// <summary>
    /// The filtered plans cover explicit column lists and wildcard lists separately.
    /// </summary>
    FilteredExplicit,
    FilteredWildcard
}
