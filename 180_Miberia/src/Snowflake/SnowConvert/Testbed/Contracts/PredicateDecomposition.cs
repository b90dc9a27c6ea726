namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Decomposition of one side of a comparison into its own sub-tree, keyed by
/// the operand's raw source text.
/// </summary>
public sealed class PredicateDecomposition
{
    /// <summary>Creates a decomposition for a side's raw text and sub-tree.</summary>
    /// <param name="raw">Raw source text of the decomposed side.</param>
    /// <param name="root">Root predicate node of the sub-tree.</param>
    /// <param name="diagnostics">Diagnostics for shapes the decomposer could not fully model.</param>
    public PredicateDecomposition(string raw, PredicateNode root, IEnumerable<PredicateDiagnostic> diagnostics)
    {
        // The values are stored as given. A null Diagnostics means there is nothing to report, as
        // PredicateDecompositions.Of produces when no diagnostics were collected.
        Raw = raw;
        Root = root;
        Diagnostics = diagnostics;
    }

    /// <summary>Creates a decomposition with nothing to disclose (<see cref="Diagnostics"/> is null).</summary>
    public PredicateDecomposition(string raw, PredicateNode root)
        : this(raw, root, null)
    {
    }

    /// <summary>Raw source text of the decomposed side.</summary>
    public string Raw { get; }

    /// <summary>
    /// Root of the decomposed sub-tree.
    /// </summary>
    public PredicateNode Root { get; }

    /// <summary>
    /// Diagnostics for shapes the decomposer recognised but could not fully
    /// model. Null when there is nothing to disclose.
    /// </summary>
    public IEnumerable<PredicateDiagnostic> Diagnostics { get; }
}
