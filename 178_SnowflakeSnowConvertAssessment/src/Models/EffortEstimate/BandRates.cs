namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// Hours per object for each complexity band, read from one banded row of the base estimates CSV.
/// </summary>
public sealed record BandRates
{
    public double Critical { get; init; }
    public double High { get; init; }
    public double Medium { get; init; }
    public double Low { get; init; }
    public double Redesign { get; init; }

    /// <summary>The hour rate of one band.</summary>
    public double this[ComplexityBand band] => band switch
    {
        ComplexityBand.Critical => Critical,
        ComplexityBand.High => High,
        ComplexityBand.Medium => Medium,
        ComplexityBand.Low => Low,
        ComplexityBand.Redesign => Redesign,
        _ => throw new ArgumentOutOfRangeException(nameof(band), band, "Unknown complexity band."),
    };
}
