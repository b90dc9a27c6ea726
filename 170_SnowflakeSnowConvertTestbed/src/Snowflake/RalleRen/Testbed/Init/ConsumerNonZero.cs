using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Excludes zero from a column's drawn range because a template consumer
/// divides by it.
/// </summary>
/// <remarks>
/// <para>
/// The mined load's reader knows which columns a consumer divides by. The
/// generator's store drew row columns from the declared range alone and could
/// draw zero into one of those. This excludes the value at the source: the
/// store draws through the column's range, so nothing such a consumer
/// divides by can be zero.
/// </para>
/// <para>
/// A range that holds only zero is kept as declared, with a diagnostic.
/// </para>
/// </remarks>
internal sealed class ConsumerNonZero
{
    internal (long? Low, long? High) Resolve(
        ArtifactColumn column,
        (long? Low, long? High) range,
        ICollection<string> diagnostics
    )
    {
        // Non-integer columns and columns with no dividing consumer pass the incoming range
        // through untouched.
        if (!column.IsInteger || string.IsNullOrWhiteSpace(column.NonZeroConsumer))
        {
            return range;
        }

        // Open bounds widen to the full long range, so null..null counts as containing zero.
        var declaredLow = range.Low ?? long.MinValue;
        var declaredHigh = range.High ?? long.MaxValue;

        // A range entirely above or below zero cannot draw zero and is returned as it came.
        if (declaredLow > 0L || declaredHigh < 0L)
        {
            return range;
        }

        (long Low, long High)? drawn = declaredHigh < 1L
            ? declaredLow > -1L
                ? null
                : (declaredLow, -1L)
            : (System.Math.Max(declaredLow, 1L), declaredHigh);

        // Positive values are preferred: -5..10 becomes 1..10, and only a range ending at or below
        // zero keeps its negative side, -5..0 becoming -5..-1; 0..0 leaves nothing.
        if (drawn is not { } kept)
        {
            diagnostics.Add(
                $"Column '{column.Name}' holds only 0, which '{column.NonZeroConsumer}' "
                    + "divides by; its range is kept."
            );
            return range;
        }

        diagnostics.Add(
            $"Column '{column.Name}' is drawn within {kept.Low}..{kept.High}: "
                + $"'{column.NonZeroConsumer}' divides by it."
        );
        return (kept.Low, kept.High);
    }
}
