namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Shared decomposition pipeline: build a
/// <see cref="PredicateDecompositionContext"/> from the rule's column resolver and
/// standard LIKE grammar, run
/// <see cref="IPredicateOperand.DecomposePredicateNode"/>, attach any accumulated
/// diagnostics.
/// </summary>
public static class PredicateDecompositions
{
    /// <summary>Decomposes <paramref name="operand"/> using <paramref name="resolveColumn"/>.</summary>
    public static PredicateDecomposition Of(
        IPredicateOperand operand,
        string raw,
        Func<string, string, string> resolveColumn)
    {
        // Each call gets a fresh context, so diagnostics never leak between decompositions.
        var context = new PredicateDecompositionContext(resolveColumn, LikePatternSyntax.Standard);
        var root = operand.DecomposePredicateNode(context);
        // No diagnostics is reported as null rather than an empty sequence, which matches the
        // contract on PredicateDecomposition.Diagnostics.
        var diagnostics = context.Diagnostics.Count > 0
            ? (IEnumerable<PredicateDiagnostic>)context.Diagnostics
            : null;
        return new PredicateDecomposition(raw, root, diagnostics);
    }
}
