using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// Objects counted per complexity band. The five band counts are what the workbook's band
/// columns and the JSON artifacts show; <see cref="Total"/> is their sum.
/// </summary>
public sealed record BandCounts
{
    /// <summary>No object in any band.</summary>
    public static BandCounts Empty { get; } = new();

    public int Critical { get; init; }
    public int High { get; init; }
    public int Medium { get; init; }
    public int Low { get; init; }
    public int Redesign { get; init; }

    /// <summary>Objects over all bands.</summary>
    [JsonIgnore]
    public int Total => Critical + High + Medium + Low + Redesign;

    /// <summary>The count of one band.</summary>
    public int this[ComplexityBand band] => band switch
    {
        ComplexityBand.Critical => Critical,
        ComplexityBand.High => High,
        ComplexityBand.Medium => Medium,
        ComplexityBand.Low => Low,
        ComplexityBand.Redesign => Redesign,
        _ => throw new ArgumentOutOfRangeException(nameof(band), band, "Unknown complexity band."),
    };

    /// <summary>Counts one object per band value given.</summary>
    public static BandCounts From(IEnumerable<ComplexityBand> bands)
    {
        ArgumentNullException.ThrowIfNull(bands);
        int critical = 0, high = 0, medium = 0, low = 0, redesign = 0;
        foreach (var band in bands)
        {
            switch (band)
            {
                case ComplexityBand.Critical: critical++; break;
                case ComplexityBand.High: high++; break;
                case ComplexityBand.Medium: medium++; break;
                case ComplexityBand.Low: low++; break;
                case ComplexityBand.Redesign: redesign++; break;
                default: throw new ArgumentOutOfRangeException(nameof(bands), band, "Unknown complexity band.");
            }
        }

        return new BandCounts
        {
            Critical = critical,
            High = high,
            Medium = medium,
            Low = low,
            Redesign = redesign,
        };
    }
}
