namespace Snowflake.SnowConvert.Testing.Coverage.Runtime;

/// <summary>
/// Stable classification for one coordinate inside a coverage mapping.
/// </summary>
public static class CoverageState
{
    /// <summary>Runtime observations map to one deterministic expected row.</summary>
    public const string Hit = "hit";

    /// <summary>Observations match more than one expected row and are not merged.</summary>
    public const string Ambiguous = "ambiguous";

    /// <summary>One expectation has some, but not all, of its declared obligations.</summary>
    public const string Partial = "partial";

    /// <summary>Mapping succeeded, but no runtime observation matched the expectation.</summary>
    public const string Uncovered = "uncovered";

    /// <summary>Mapping did not resolve the current identity to one candidate.</summary>
    public const string Unresolved = "unresolved";

    /// <summary>The compared artifacts do not define a meaningful coverage result.</summary>
    public const string NotMeasurable = "not_measurable";

    /// <summary>Paired fixes removed the current source identity from execution and denominator.</summary>
    public const string Removed = "removed";
}
