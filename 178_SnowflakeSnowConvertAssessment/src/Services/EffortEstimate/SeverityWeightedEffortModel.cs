using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// The effort model. Given an effort-relevant EWI inventory it decides how many person-hours
/// the migration will take, so the customer can approve or revise it.
/// </summary>
/// <remarks>
/// Counts are priced per complexity band. Conversion groups are priced at the band rate for
/// the first occurrences and at a discounted rate for the repetitions beyond them, unless the
/// group is priced in full; a manual rewrite prices every count at the redesign rate.
/// </remarks>
internal sealed class SeverityWeightedEffortModel : IEffortModel
{
    public const string ModelName = "severity-weighted-v3";

    public string Name => ModelName;

    public double Price(BandCounts counts, BandRates rates)
    {
        ArgumentNullException.ThrowIfNull(counts);
        ArgumentNullException.ThrowIfNull(rates);

        double hours = 0;
        foreach (var band in ComplexityBands.All)
        {
            // Bands missing from ComplexityBands.All are never priced, whatever counts they hold.
            hours += counts[band] * rates[band];
        }
        return hours;
    }

    public PricedRepetition PriceConversion(
        IReadOnlyList<EwiOccurrenceGroup> groups,
        BandRates rates,
        RepetitionParameters parameters)
    {
        ArgumentNullException.ThrowIfNull(groups);
        ArgumentNullException.ThrowIfNull(rates);
        ArgumentNullException.ThrowIfNull(parameters);

        var priced = new List<RepetitionGroup>(groups.Count);
        foreach (var group in groups)
        {
            var rate = rates[group.Band];
            // With FirstFullPriceCount 3, DiscountFactor 0.5, rate 2 and count 7: 2 * (3 + 0.5 *
            // 4) = 10 hours; a count at or under 3 gets no discount.
            var hours = group.FullPrice
                ? group.Count * rate
                : rate * (Math.Min(group.Count, parameters.FirstFullPriceCount)
                    + parameters.DiscountFactor * Math.Max(0, group.Count - parameters.FirstFullPriceCount));
            priced.Add(new RepetitionGroup
            {
                Code = group.Code,
                Band = group.Band,
                Count = group.Count,
                FullPrice = group.FullPrice,
                Hours = Round2(hours),
            });
        }
        // The total is the sum of already-rounded group hours, so it matches the listed groups
        // exactly, then rounded again to clear floating-point residue.
        return new PricedRepetition(Round2(priced.Sum(group => group.Hours)), priced);
    }

    public double PriceManualRewrite(BandCounts counts, BandRates rates)
    {
        ArgumentNullException.ThrowIfNull(counts);
        ArgumentNullException.ThrowIfNull(rates);
        // Band does not matter here: every counted occurrence costs the same redesign rate.
        return counts.Total * rates.Redesign;
    }

    /// <summary>
    /// Banker's rounding: 2.125 becomes 2.12, not 2.13.
    /// </summary>
    private static double Round2(double value) => Math.Round(value, 2, MidpointRounding.ToEven);
}
