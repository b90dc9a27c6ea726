#nullable enable

namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// A calculator input row that keys to the rate card.
/// Rows priced as "banded" use the <see cref="BandRates"/>; other rows use
/// <see cref="FlatHours"/> or <see cref="UnitHours"/>.
/// </summary>
public sealed record CalculatorRowTemplate(
    string Key,
    string Component,
    string ObjectType,
    string QuantityRule,
    BandRates BandRates,
    double? FlatHours,
    string Comments,
    string Pricing = "banded",
    double? UnitHours = null,
    double? DynamicSqlUnitHours = null)
{
    /// <summary>
    /// True when the row has band rates and is priced as "banded".
    /// </summary>
    public bool IsBanded => BandRates is not null && Pricing == "banded";
}
