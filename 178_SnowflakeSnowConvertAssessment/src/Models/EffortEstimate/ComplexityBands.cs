namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
///     Display and iteration order for complexity bands. <see cref="All"/>
///     includes Redesign, which is not a sizing band — it is emitted only
///     in EWI / Code-Block sheet analytics to mark sites that must be
///     redesigned rather than auto-converted. <see cref="Classified"/> is
///     the four sizing bands the calculator's Codeblocks / Vars branches
///     classify against.
/// </summary>
public static class ComplexityBands
{
    /// <summary>
    /// The order here is the display order from most to least severe, and Redesign is last so that
    /// it can be left out of sizing.
    /// </summary>
    public static readonly IReadOnlyList<ComplexityBand> All = [
        ComplexityBand.Critical,
        ComplexityBand.High,
        ComplexityBand.Medium,
        ComplexityBand.Low,
        ComplexityBand.Redesign
    ];
    /// <summary>
    /// Same order as All without Redesign, because Redesign marks sites that need rework and is
    /// never a sizing band.
    /// </summary>
    public static readonly IReadOnlyList<ComplexityBand> Classified = [
        ComplexityBand.Critical,
        ComplexityBand.High,
        ComplexityBand.Medium,
        ComplexityBand.Low
    ];
}
