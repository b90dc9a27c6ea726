using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// The one place the <c>integer-range</c> consumer narrows the drawn range
/// of an element. The store narrows a column-backed parameter on <see cref="ArtifactColumn.IntegerLow"/>
/// itself because the declaration owns the width; this narrows the same range
/// for what the store cannot reach: a subscript over elements of an assembled
/// string, which is a string to the table it is drawn by, and a consumed
/// output, which no row feeds.
/// </summary>
internal static class ConsumerIntegerRange
{
    /// <summary>
    /// The resolved range, or the declared one when no consumer narrows it:
    /// the declared range when no consumer caps it, the tighter of both when
    /// one does, and the declared range with a diagnostic when the two do
    /// not meet.
    /// </summary>
    internal static (long? Low, long? High) Resolve(
        ArtifactColumn column,
        ICollection<string> diagnostics)
    {
        // A non-integer column, or a consumer that leaves either bound open, keeps the declared
        // range untouched.
        if (
            !column.IsInteger
            || column.ConsumerType is not { IntegerLow: { } consumerLow, IntegerHigh: { } consumerHigh } consumer
        )
        {
            return (column.IntegerLow, column.IntegerHigh);
        }

        // An open declared bound widens to the full long range, so the consumer bound alone
        // decides that side: declared null..100 with consumer 0..255 gives 0..100.
        var declaredLow = column.IntegerLow ?? long.MinValue;
        var declaredHigh = column.IntegerHigh ?? long.MaxValue;
        var low = System.Math.Max(declaredLow, consumerLow);
        var high = System.Math.Min(declaredHigh, consumerHigh);

        // Disjoint ranges, say declared 300..400 against consumer 0..255, cannot be met; the
        // declared range wins and a diagnostic says why.
        if (low > high)
        {
            diagnostics.Add(
                $"Column '{column.Name}' is read as {consumer.SourceType} by '{consumer.Consumer}', "
                    + "which holds none of its declared values; the declared range is kept."
            );
            return (column.IntegerLow, column.IntegerHigh);
        }

        // When the consumer adds nothing, the declared values, nulls included, go back unchanged,
        // so no open bound is turned into long.MinValue or long.MaxValue.
        if (low == declaredLow && high == declaredHigh)
        {
            return (column.IntegerLow, column.IntegerHigh);
        }

        diagnostics.Add(
            $"Column '{column.Name}' is drawn within {low}..{high}: "
                + $"'{consumer.Consumer}' reads it as {consumer.SourceType}."
        );
        return (low, high);
    }
}
