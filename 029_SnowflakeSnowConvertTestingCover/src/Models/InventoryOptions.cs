namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// Settings for one inventory build; the two required members must be set at construction.
/// </summary>
public class InventoryOptions
{
    /// <summary>
    /// Root of the project whose units are inventoried.
    /// </summary>
    public required string ProjectRoot { get; set; }
    public required SourceDialect SourceDialect { get; set; }
    /// <summary>
    /// Null when no output directory was given.
    /// </summary>
    public string? OutputDirectory { get; set; }
    public bool Verbose { get; set; }
    /// <summary>
    /// Null means no procedure filter was given, which is distinct from an empty collection.
    /// </summary>
    public IReadOnlyCollection<string>? ProcedureIds { get; set; }

    /// <summary>
    /// Procedures the run names by id (--where id = '...'), inventoried even when out of scope.
    /// </summary>
    public IReadOnlyCollection<string>? PinnedProcedureIds { get; set; }

    /// <summary>
    /// Companion analysis outputs keyed by expected artifact path.
    /// </summary>
    public IReadOnlyDictionary<string, string> Analyses { get; set; }
        = new Dictionary<string, string>();

    /// <summary>
    /// Units that failed SQL preparation and were never translated.
    /// </summary>
    public IReadOnlyCollection<string> UnpreparedUnits { get; set; }
        = Array.Empty<string>();

    /// <summary>
    /// Per-unit live-behavior evidence, keyed by unit.
    /// </summary>
    public IReadOnlyDictionary<string, LiveCodeDefinition> ExecutionBindings { get; set; }
        = new Dictionary<string, LiveCodeDefinition>();

    /// <summary>
    /// Whether source-span nodes are read from framework snapshots. On by default.
    /// </summary>
    public bool ReadSourceNodes { get; set; } = true;
}
