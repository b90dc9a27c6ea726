/*
 * Decides whether two evaluation results, or two segment lists, describe the same outcome. Results
 * compare by confidence, then by rendered text or by their branches in order, recursing. Segments
 * compare by kind, text, variable name, replacement and state. Origin ids are not compared.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

/// <summary>
/// Structural equality over evaluation results and their segment lists.
/// </summary>
public static class ExpressionEvalResultComparer
{
    public static bool AreEquivalent(IExpressionEvalResult a, IExpressionEvalResult b)
    {
        if (a.ConfidenceLevel != b.ConfidenceLevel)
            return false;
        // Certain results compare only by rendered text, so different segment lists that render
        // the same string count as equal.
        if (a.IsCertain())
            return string.Equals(a.ResolvedValue, b.ResolvedValue, StringComparison.Ordinal);
        // Any two unresolvable results are equal, whatever their origin ids.
        if (a.IsUnresolvable())
            return true;
        // Conditional (or any other state): branch results are the authority.
        if (a.BranchResults is null || b.BranchResults is null)
            return a.BranchResults is null && b.BranchResults is null;
        if (a.BranchResults.Count != b.BranchResults.Count)
            return false;
        // Branch order matters: the same branches in a different order are not equivalent.
        for (int i = 0; i < a.BranchResults.Count; i++)
        {
            if (!AreEquivalent(a.BranchResults[i], b.BranchResults[i]))
                return false;
        }
        return true;
    }

    public static bool SegmentListsEquivalent(
        IList<IDynamicSqlSegment> a,
        IList<IDynamicSqlSegment> b)
    {
        if (a.Count != b.Count)
            return false;
        for (int i = 0; i < a.Count; i++)
        {
            if (!SegmentEquivalent(a[i], b[i]))
                return false;
        }
        return true;
    }

    /// <summary>
    /// A literal never equals a variable reference, even when its text matches the reference's
    /// value; variable names match case-insensitively.
    /// </summary>
    private static bool SegmentEquivalent(IDynamicSqlSegment a, IDynamicSqlSegment b) => (a, b) switch
    {
        (LiteralSegment x, LiteralSegment y) => string.Equals(x.Text, y.Text, StringComparison.Ordinal),
        (VariableRefSegment x, VariableRefSegment y) =>
            string.Equals(x.VariableName, y.VariableName, StringComparison.OrdinalIgnoreCase) &&
            SameReplacement(x, y) &&
            AreEquivalent(x.State, y.State),
        _ => false,
    };

    /// <summary>
    /// A replaced reference matches only another replaced reference with the same search and
    /// replacement text, while two plain references always pass this check.
    /// </summary>
    private static bool SameReplacement(VariableRefSegment a, VariableRefSegment b) => (a, b) switch
    {
        (ReplacedVariableRefSegment x, ReplacedVariableRefSegment y) =>
            string.Equals(x.SearchText, y.SearchText, StringComparison.Ordinal) &&
            string.Equals(x.ReplacementText, y.ReplacementText, StringComparison.Ordinal),
        (VariableRefSegment, ReplacedVariableRefSegment) or (ReplacedVariableRefSegment, VariableRefSegment) => false,
        _ => true,
    };
}
