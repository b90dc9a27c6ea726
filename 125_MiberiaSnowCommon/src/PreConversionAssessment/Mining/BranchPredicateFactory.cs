using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Converts a legacy boolean predicate into a validation-IL <see cref="PredicateNode"/>,
/// reusing the SAME <see cref="SpliceInliner"/> + <see cref="SplicedVariableReader"/>
/// the mutually-exclusive-set and value-fork shapes use — there is ONE
/// predicate-normalization path, now serving the CFG. The AST knowledge lives in
/// <see cref="WhereClauseExtensions.DecomposePredicate"/>; this class resolves the
/// column identity it hands back.
/// </summary>
internal static class BranchPredicateFactory
{
    /// <summary>
    /// A single shared reader, since the factory is static.
    /// </summary>
    private static readonly SplicedVariableReader Splices = new();

    /// <summary>
    /// Builds the validation-IL predicate for a decision gate.
    /// <paramref name="resolvedColumns"/> is the parser's table-qualified
    /// column identity (NEVER null — the parser always attempts it; the
    /// assessment-side symbol-resolver fallback is retired).
    /// </summary>
    public static PredicateNode Build(
        SqlExpr condition,
        string predicateText,
        IReadOnlyList<ResolvedColumnRef> resolvedColumns,
        LikePatternSyntax likePatternSyntax)
        => Decompose(condition, predicateText, resolvedColumns, likePatternSyntax)?.Root;

    /// <summary>
    /// The decomposed form (root + and/or/not spine as graph edges) — the
    /// movement classifier consumes it to emit an OPERAND branch and its
    /// conditioned downstream flows.
    /// </summary>
    public static PredicateDecomposition Decompose(
        SqlExpr condition,
        string predicateText,
        IReadOnlyList<ResolvedColumnRef> resolvedColumns,
        LikePatternSyntax likePatternSyntax,
        IReadOnlyDictionary<string, ResolvedColumnRef> byQualifiedName = null)
    {
        // A null condition yields null, so Build also returns null rather than throwing.
        if (condition == null) return null;

        // A qualified-name match takes priority; the bare-name match is used only when no
        // qualified lookup applies.
        string Resolve(string bareName, string qualifiedName)
        {
            if (!string.IsNullOrEmpty(qualifiedName) &&
                byQualifiedName != null &&
                byQualifiedName.TryGetValue(qualifiedName, out var byQual))
            {
                // A qualified match with no table returns null; it does not fall back to the
                // bare-name match.
                return byQual.Table == null ? null : $"{byQual.Table}.{byQual.Column}";
            }
            var col = MatchColumn(bareName, resolvedColumns);
            // Yields "table.column", or null when the column has no table.
            return col?.Table == null ? null : $"{col.Table}.{col.Column}";
        }

        // The spanning decomposition (root + and/or/not spine as graph
        // edges) — the movement classifier consumes it to emit an OPERAND
        // branch and its conditioned downstream flows.
        return condition.DecomposePredicate(
            predicateText, Resolve, likePatternSyntax, q => Splices.Read(q));
    }

    /// <summary>
    /// Disambiguates a bare column name CASE-EXACTLY through the parser's
    /// replay-stamped variable edge (<see cref="ResolvedColumnRef.ViaVariable"/>
    /// — <c>SELECT &lt;table-column&gt; INTO @v</c> followed by <c>WHERE @v …</c>,
    /// replayed as a real read edge). A predicate operand mentions no
    /// qualifier, so without the stamp two settings columns sharing a base
    /// name would both collapse to one case-insensitive HashSet entry
    /// downstream — the interning collision this retires. Degrades to the
    /// case-insensitive name match (the pre-stamp behavior) when the
    /// producing SELECT never resolved a table column.
    /// </summary>
    private static ResolvedColumnRef MatchColumn(
        string rawName, IReadOnlyList<ResolvedColumnRef> cols)
    {
        // The predicate operand is normalized the same way the ViaVariable names are, so the two
        // spellings compare equal.
        var normalizedName = MiningResolution.NormalizeVariableName(rawName);
        foreach (var c in cols)
        {
            // First pass: a variable-stamped column takes precedence, so two columns with the same
            // base name reached through different variables stay distinct.
            if (c.ViaVariable != null && c.Table != null &&
                Eq(MiningResolution.NormalizeVariableName(c.ViaVariable), normalizedName))
                return c;
        }
        // Second pass: case-insensitive match on the column name; the first column with a table
        // wins.
        foreach (var c in cols)
        {
            if (c.Table != null && Eq(c.Column, normalizedName)) return c;
        }
        return null;
    }

    private static bool Eq(string a, string b)
        => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
}
