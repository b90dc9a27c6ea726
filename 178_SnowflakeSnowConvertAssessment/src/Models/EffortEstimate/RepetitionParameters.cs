#nullable enable

using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// "First full-price, rest discounted" factors for code conversion.
/// </summary>
public sealed record RepetitionParameters(
    double DiscountFactor,
    int FirstFullPriceCount,
    IReadOnlySet<string> NonRepetitiveCodes);
