namespace Miberia.Snow.T12ToSnow.Lineage;

/// <summary>
/// Classification of a RUN target.
/// </summary>
public enum TdsRunResolutionKind
{
    /// <summary>
    /// Runs with no target, an empty path, or an empty basename.
    /// </summary>
    Empty,

    SkipClause,

    LogonNotRequired,

    UnresolvableVariable,

    MissingFile,

    Resolved,

    /// <summary>
    /// Never produced by Classify; only TdsRunRefinement sets it.
    /// </summary>
    Checkpoint,
}

/// <summary>
/// Resolution stamped on a <c>TdsRun</c> node: its classification, the
/// target basename, the converted output basename and path, and whether
/// the target is itself a RUN caller.
/// </summary>
public readonly record struct TdsRunResolution(
    TdsRunResolutionKind Kind,
    string? Basename,
    string? OutputBasename = null,
    string? OutputPutPath = null,
    bool IsChained = false);
