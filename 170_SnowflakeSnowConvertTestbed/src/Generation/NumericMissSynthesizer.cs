using System.Numerics;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The miss synthesizer for the numeric value types.
/// </summary>
internal sealed class NumericMissSynthesizer<T> : IMissSynthesizer
    where T : INumber<T>, IMinMaxValue<T>
{
    /// <summary>
    /// The bounds are typed as T, so a prepared miss stays tied to the one numeric type it was made
    /// for.
    /// </summary>
    private sealed record PreparedMiss(T Min, T Max) : IPreparedMiss
    {
        public bool TrySynthesize(Random rng, out object? miss, NumericKeyDomain? domain = null)
        {
            miss = null;
            if (domain is { } lawful)
            {
                return TrySynthesizeWithin(lawful, out miss);
            }

            // Random.Next excludes its upper bound, so the step is 1 to 29; stepping past Max is
            // preferred, and one below Min is the fallback when that would overflow.
            var step = T.CreateChecked(rng.Next(1, 30));
            if (Max <= T.MaxValue - step)
            {
                miss = Max + step;
                return true;
            }

            if (Min > T.MinValue)
            {
                miss = Min - T.One;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The first lawful value of the domain above Max, else the last one below Min; none when
        /// the observed range covers the whole domain.
        /// </summary>
        private bool TrySynthesizeWithin(NumericKeyDomain domain, out object? miss)
        {
            miss = null;
            if (domain.Low > domain.High)
            {
                return false;
            }

            var factor = NumericKeyDomain.DecimalScaleFactor(domain.Scale);
            var above = BigInteger.Max(Units(Max, factor, decimal.Floor) + 1, domain.Low);
            if (above <= domain.High)
            {
                miss = T.CreateChecked(NumericKeyDomain.UnitsToDecimal((long)above, domain.Scale));
                return true;
            }

            var below = BigInteger.Min(Units(Min, factor, decimal.Ceiling) - 1, domain.High);
            if (below >= domain.Low)
            {
                miss = T.CreateChecked(NumericKeyDomain.UnitsToDecimal((long)below, domain.Scale));
                return true;
            }

            return false;
        }

        /// <summary>
        /// The value in integer cell units, rounded by <paramref name="round"/>; a value too large for
        /// decimal lands past either end of any long domain.
        /// </summary>
        private static BigInteger Units(T value, decimal factor, Func<decimal, decimal> round)
        {
            try
            {
                return new BigInteger(round(decimal.CreateChecked(value) * factor));
            }
            catch (OverflowException)
            {
                return value > T.Zero ? (BigInteger)long.MaxValue + 1 : (BigInteger)long.MinValue - 1;
            }
        }
    }

    /// <summary>
    /// The range of the column's values of type T; null when the column holds none, since no range
    /// exists to step outside.
    /// </summary>
    public IPreparedMiss? Prepare(IReadOnlyList<object?> columnValues)
    {
        var seen = false;
        var min = T.MaxValue;
        var max = T.MinValue;
        foreach (var value in columnValues)
        {
            if (value is not T number || T.IsNaN(number))
            {
                continue;
            }

            seen = true;
            min = T.Min(min, number);
            max = T.Max(max, number);
        }

        return seen ? new PreparedMiss(min, max) : null;
    }
}
