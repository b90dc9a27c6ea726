/*
 * Scans a column for its earliest and latest DateTime values and later produces a timestamp
 * outside that range. It first tries 1 to 29 seconds after the maximum; if that would pass
 * DateTime.MaxValue, it falls back to one second before the minimum. Values that are not DateTime
 * are ignored, and a column with none yields no prepared miss. The range is kept in a MessagePack
 * record keyed 0 and 1.
 */
using System;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>Synthesizes a timestamp just outside the range a column holds.</summary>
internal sealed class DateTimeMissSynthesizer : IMissSynthesizer
{
    public IPreparedMiss? Prepare(System.Collections.Generic.IReadOnlyList<object> columnValues)
    {
        bool seen = false;
        var min = DateTime.MaxValue;
        var max = DateTime.MinValue;
        foreach (var value in columnValues)
        {
            if (value is DateTime time)
            {
                seen = true;
                if (time > max)
                {
                    max = time;
                }

                if (time < min)
                {
                    min = time;
                }
            }
        }

        return seen ? new PreparedMiss(min, max) : null;
    }

    [MessagePackObject]
    private sealed record PreparedMiss([property: Key(0)] DateTime Min, [property: Key(1)] DateTime Max)
        : IPreparedMiss
    {
        public bool TrySynthesize(Random rng, out object? miss, NumericKeyDomain? domain = null)
        {
            miss = null;
            // Random.Next excludes its upper bound, so step is 1 to 29 seconds.
            int step = rng.Next(1, 30);
            // Comparing against MaxValue minus step avoids the overflow that Max.AddSeconds(step)
            // could cause near the end of the range.
            if (Max <= DateTime.MaxValue.AddSeconds(-step))
            {
                miss = Max.AddSeconds(step);
                return true;
            }

            if (Min > DateTime.MinValue)
            {
                miss = Min.AddSeconds(-1);
                return true;
            }

            // Fails only when the range reaches both ends of DateTime.
            return false;
        }
    }
}
