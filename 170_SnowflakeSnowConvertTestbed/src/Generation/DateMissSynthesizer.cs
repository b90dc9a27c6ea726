/*
 * Scans a column for its earliest and latest DateOnly values and later produces a date outside
 * that range. It first tries 1 to 29 days after the maximum; if that would pass DateOnly.MaxValue,
 * it falls back to the day before the minimum. Values that are not DateOnly are ignored, and a
 * column with none yields no prepared miss. The range is kept in a MessagePack record keyed 0 and
 * 1.
 */
using System;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>Synthesizes a date just outside the range a column holds.</summary>
internal sealed class DateMissSynthesizer : IMissSynthesizer
{
    public IPreparedMiss? Prepare(System.Collections.Generic.IReadOnlyList<object> columnValues)
    {
        bool seen = false;
        var min = DateOnly.MaxValue;
        var max = DateOnly.MinValue;
        foreach (var value in columnValues)
        {
            if (value is DateOnly date)
            {
                seen = true;
                if (date > max)
                {
                    max = date;
                }

                if (date < min)
                {
                    min = date;
                }
            }
        }

        return seen ? new PreparedMiss(min, max) : null;
    }

    [MessagePackObject]
    private sealed record PreparedMiss([property: Key(0)] DateOnly Min, [property: Key(1)] DateOnly Max)
        : IPreparedMiss
    {
        public bool TrySynthesize(Random rng, out object? miss, NumericKeyDomain? domain = null)
        {
            miss = null;
            // Random.Next excludes its upper bound, so step is 1 to 29 days.
            int step = rng.Next(1, 30);
            // Subtracting from MaxValue avoids the overflow that adding step to Max could cause.
            // With Max at MaxValue minus 10 days and step 20, the test fails and the minimum side
            // is tried.
            if (Max <= DateOnly.MaxValue.AddDays(-step))
            {
                miss = Max.AddDays(step);
                return true;
            }

            if (Min > DateOnly.MinValue)
            {
                miss = Min.AddDays(-1);
                return true;
            }

            // Fails only when the range touches both ends of DateOnly.
            return false;
        }
    }
}
