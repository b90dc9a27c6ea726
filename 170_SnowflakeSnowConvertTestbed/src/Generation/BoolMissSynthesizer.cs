namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The miss for a BOOLEAN column: a boolean value the column does not hold — <c>true</c> when no true value
/// was observed, otherwise <c>false</c> when no false value was observed. Null when both were observed.
/// </summary>
internal sealed class BoolMissSynthesizer : IMissSynthesizer
{
    public IPreparedMiss? Prepare(IReadOnlyList<object> columnValues)
    {
        var trueObserved = false;
        var falseObserved = false;

        foreach (var value in columnValues)
        {
            if (value is not bool boolean)
                continue;

            // Non-boolean values such as nulls are skipped, so an empty or all-null column yields
            // true.
            trueObserved |= boolean;
            falseObserved |= !boolean;
        }

        if (!trueObserved)
            return new FixedPreparedMiss(true);

        // True is preferred; false is returned only when true already appears and false does not.
        return falseObserved is false ? new FixedPreparedMiss(false) : null;
    }
}
