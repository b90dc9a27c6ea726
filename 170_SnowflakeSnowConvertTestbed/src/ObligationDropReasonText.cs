using System;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>The stable reason tokens for an obligation the analyzer found without constructing.</summary>
internal static class ObligationDropReasonText
{
    /// <summary>The condition gates the target and names nothing the predicate vocabulary reads.</summary>
    internal const string NoStructuredPredicate = "no_structured_predicate";

    /// <summary>The condition names a column that is not a destination column of the target table.</summary>
    internal const string ColumnNotOnTable = "column_not_on_table";

    /// <summary>The structured predicate allows no value in the column domain.</summary>
    internal const string DomainUnsatisfiable = "domain_unsatisfiable";

    /// <summary>
    /// The arm's defining column is declared unique on the target, and another target row already
    /// exhibits the arm's satisfaction. A second such row could collide with the constructed row on
    /// that unique key, so the arm is dropped whole rather than built.
    /// </summary>
    internal const string UniqueColumnSuppressed = "unique_column_suppressed";

    /// <summary>
    /// The arm's satisfaction is one the constructed elements already exhibit on this target, so no
    /// synthetic row is added for the arm.
    /// </summary>
    internal const string SolvedByConstruction = "solved_by_construction";

    /// <summary>The target contributed no contract rows, so nothing could be planned for it.</summary>
    internal const string EmptyTable = "empty_table";

    /// <summary>The reason's stable token.</summary>
    internal static string ToToken(ObligationDropReason reason) =>
        reason switch
        {
            ObligationDropReason.NoStructuredPredicate => NoStructuredPredicate,
            ObligationDropReason.ColumnNotOnTable => ColumnNotOnTable,
            ObligationDropReason.DomainUnsatisfiable => DomainUnsatisfiable,
            ObligationDropReason.UniqueColumnSuppressed => UniqueColumnSuppressed,
            ObligationDropReason.SolvedByConstruction => SolvedByConstruction,
            ObligationDropReason.EmptyTable => EmptyTable,
            _ => throw new ArgumentOutOfRangeException(nameof(reason)),
        };
}
