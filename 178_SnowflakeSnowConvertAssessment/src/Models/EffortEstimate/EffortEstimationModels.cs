namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>Outcome histogram of conversion attempts on a unit and its target.</summary>
public enum ConversionOutcome
{
    Success,
    Partial,
    Unsupported,
    Pending
}

/// <summary>
/// Manual-rewrite complexity band. Exactly one per unit, by precedence:
/// <c>Redesign &gt; Critical &gt; High &gt; Medium &gt; Low</c> — see IAL
/// §3.4 (v1.5 footnote: <c>Redesign</c> promoted to a formally ranked band).
/// </summary>
public enum ComplexityBand
{
    /// <summary>
    /// Declaration order is not precedence: Redesign is declared last yet ranks highest, so band
    /// values must not be compared numerically.
    /// </summary>
    Critical,
    High,
    Medium,
    Low,
    Redesign
}

/// <summary>
/// ETL manual-migration pricing modes. These are report-side modes: discovery
/// extraction still produces one classified unit per object, and costing aggregates
/// the configured pool once per run using the governed constants per mode.
/// </summary>
public static class PricingModes
{
    public const string Banded = "banded";
    public const string Flat = "flat";
    public const string FlatTotal = "flat_total";
    public const string PerObject = "per_object";
    public const string CriticalSplit = "critical_split";
}
