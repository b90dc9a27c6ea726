namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

/// <summary>Per-attempt-batch / per-wave workload mode (see <see cref="WaveCoverageTargets"/>).</summary>
public static class WaveWorkloadModes
{
    /// <summary>The wave looks like earlier waves (below the large thresholds).</summary>
    public const string Standard = "standard";

    /// <summary>The wave's root count or physical object census crosses a large threshold.</summary>
    public const string Large = "large";
}

/// <summary>
/// Why an object is outside every converted use case (plan §5.8 taxonomy). The producer
/// fixes precedence as plumbingOnly → isolated → uncoveredFlow → dataOnly.
/// </summary>
public static class WavePendingReasons
{
    /// <summary>Every ML-classified member is plumbing.</summary>
    public const string PlumbingOnly = "plumbingOnly";

    /// <summary>No discovered objects flow involves it.</summary>
    public const string Isolated = "isolated";

    /// <summary>Flows through shared plumbing whose materialized neighborhood no use case covers.</summary>
    public const string UncoveredFlow = "uncoveredFlow";

    /// <summary>Pure data-movement object outside any use case.</summary>
    public const string DataOnly = "dataOnly";
}

/// <summary>Wave coverage thresholds and pending caps (plan §5.8), exposed for focused tests.</summary>
public static class WaveCoverageTargets
{
    /// <summary>The 90% coverage target, in the normalized <c>0.0</c>–<c>1.0</c> scale.</summary>
    public const double Coverage = 0.9;

    /// <summary>Pending-reason caps: plumbingOnly ≤ 90% of pending physical objects.</summary>
    public const double PendingPlumbingShare = 0.9;

    /// <summary>Large mode when a wave contains this many use-case roots.</summary>
    public const int LargeRoots = 3000;

    /// <summary>Large mode when a wave's used layout contains this many physical objects.</summary>
    public const int LargeObjects = 10000;
}
