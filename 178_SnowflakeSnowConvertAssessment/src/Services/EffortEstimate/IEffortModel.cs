using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// One effort model: manual-rewrite costing (SQL M2) plus the two ROI cost
/// functions from the IAL — <see cref="PriceConversion"/> (Cconv) and
/// <see cref="PriceManualRewrite"/> (Cmanual). Formulas: docs/effort-estimation-models.md.
/// </summary>
internal interface IEffortModel
{
    string Name { get; }
    double Price(BandCounts counts, BandRates rates);
    /// <summary>
    /// Prices conversion (Cconv) from grouped EWI occurrences. Parameters may be null.
    /// </summary>
    Models.EffortEstimate.PricedRepetition PriceConversion(
        IReadOnlyList<EwiOccurrenceGroup> groups,
        BandRates rates,
        RepetitionParameters? parameters);
    /// <summary>
    /// Takes the same band counts and rates as Price but gives the Cmanual ROI cost.
    /// </summary>
    double PriceManualRewrite(BandCounts counts, BandRates rates);
}
