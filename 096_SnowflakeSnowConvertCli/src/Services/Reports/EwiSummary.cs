using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Represents the complete EWI summary from a conversion report.
/// Contains all EWI entries, NORVEVEX entries, Performance Issues, and out-of-scope queries.
/// </summary>
[ExcludeFromCodeCoverage]
public class EwiSummary
{
    /// <summary>
    /// Gets the list of Error/Warning Index (EWI) entries, sorted by severity, then instances descending.
    /// </summary>
    public IReadOnlyList<EwiSummaryEntry> Ewis { get; init; } = [];

    /// <summary>
    /// Gets the list of Functional Difference Message (NORVEVEX) entries, sorted by instances descending.
    /// </summary>
    public IReadOnlyList<EwiSummaryEntry> Fdms { get; init; } = [];

    /// <summary>
    /// Gets the list of Performance Issue (PRF) entries, sorted by severity, then instances descending.
    /// </summary>
    public IReadOnlyList<EwiSummaryEntry> Prfs { get; init; } = [];

    /// <summary>
    /// Gets the list of Out-of-Scope (OOSS) query entries, sorted by instances descending.
    /// </summary>
    public IReadOnlyList<EwiSummaryEntry> Ooss { get; init; } = [];

    /// <summary>
    /// The totals are cached on first read; the lists are init-only, so they cannot change after
    /// construction.
    /// </summary>
    private readonly Lazy<int> totalEwiInstances;
    private readonly Lazy<int> totalNorvevexInstances;
    private readonly Lazy<int> totalPrfInstances;
    private readonly Lazy<int> totalOosInstances;

    public EwiSummary()
    {
        // The lambdas read the properties when first evaluated, after object initializers have
        // run, so they sum the assigned lists, not the empty defaults.
        totalEwiInstances = new Lazy<int>(() => Ewis.Sum(e => e.Instances));
        totalNorvevexInstances = new Lazy<int>(() => Fdms.Sum(e => e.Instances));
        totalPrfInstances = new Lazy<int>(() => Prfs.Sum(e => e.Instances));
        // Sum is checked arithmetic and throws OverflowException if the instance counts exceed
        // int.MaxValue.
        totalOosInstances = new Lazy<int>(() => Ooss.Sum(e => e.Instances));
    }

    /// <summary>
    /// Gets whether the summary contains any entries.
    /// </summary>
    public bool HasEntries => Ewis.Count > 0 || Fdms.Count > 0 || Prfs.Count > 0 || Ooss.Count > 0;

    /// <summary>
    /// Gets the total number of EWI instances across all entries.
    /// </summary>
    public int TotalEwiInstances => totalEwiInstances.Value;

    /// <summary>
    /// Gets the total number of NORVEVEX instances across all entries.
    /// </summary>
    public int TotalNorvevexInstances => totalNorvevexInstances.Value;

    /// <summary>
    /// Gets the total number of performance issue instances across all entries.
    /// </summary>
    public int TotalPrfInstances => totalPrfInstances.Value;

    /// <summary>
    /// Gets the total number of out-of-scope queries across all entries.
    /// </summary>
    public int TotalOosInstances => totalOosInstances.Value;

    /// <summary>
    /// Gets the total number of issue instances (EWI + NORVEVEX + PRF + OOSS) across all entries.
    /// </summary>
    public int TotalInstances => TotalEwiInstances + TotalNorvevexInstances + TotalPrfInstances + TotalOosInstances;
}
