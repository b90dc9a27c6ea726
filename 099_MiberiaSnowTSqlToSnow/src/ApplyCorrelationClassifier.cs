using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Inspects the WHERE condition of an inner SELECT used by an OUTER APPLY and
/// classifies each top-level AND conjunct as either:
/// <list type="bullet">
///   <item><description>a <b>correlation</b> — an equality <c>inner.col = outer.x</c> (either order),</description></item>
///   <item><description>a <b>non-correlated filter</b> — references only inner aliases,</description></item>
///   <item><description>or a <b>blocker</b> (<c>false</c> result) — anything else, e.g. correlated <c>&lt;</c> or <c>OR</c>.</description></item>
/// </list>
/// </summary>
internal static class ApplyCorrelationClassifier
{
    /// <summary>
    /// Classifies all conjuncts of <paramref name="whereCondition"/>. Returns <c>true</c>
    /// only when the structure is fully tractable: at least one valid correlation, and
    /// every other conjunct references only inner aliases.
    /// </summary>
    public static bool TryClassify(
        SqlExpr whereCondition,
        ISet<string> innerAliases,
        out List<ApplyCorrelation> correlations,
        out List<SqlExpr> nonCorrelatedConjuncts)
    {
        // Both lists are created before any early return, so callers always get non-null lists,
        // even on failure.
        correlations = new List<ApplyCorrelation>();
        nonCorrelatedConjuncts = new List<SqlExpr>();

        if (whereCondition == null)
            return false;

        // Only top-level ANDs are split; a single OR conjunct that mixes scopes blocks the whole
        // classification.
        foreach (var conjunct in SplitTopLevelAnd(whereCondition))
        {
            // The correlation check comes first. A purely inner equality like "SRC.A = SRC.B" is
            // not a correlation, because its right side refers to an inner alias, so it falls
            // through to the filter case.
            if (TryExtractCorrelation(conjunct, innerAliases, out var correlation))
            {
                correlations.Add(correlation);
                continue;
            }

            if (ApplyAliasReferenceValidator.ReferencesOnlyAliases(conjunct, innerAliases))
            {
                nonCorrelatedConjuncts.Add(conjunct);
                continue;
            }

            return false;
        }

        // A WHERE that holds only inner filters is still rejected, since there is nothing to
        // correlate on.
        return correlations.Count > 0;
    }

    private static List<SqlExpr> SplitTopLevelAnd(SqlExpr expression)
    {
        var accumulator = new List<SqlExpr>();
        AppendConjuncts(expression, accumulator);
        return accumulator;
    }

    private static void AppendConjuncts(SqlExpr expression, List<SqlExpr> accumulator)
    {
        // Recursion flattens nested ANDs left to right. For example, "(a AND b) AND c" gives [a,
        // b, c].
        if (expression is SqlAnd andOperation)
        {
            AppendConjuncts(andOperation.Left, accumulator);
            AppendConjuncts(andOperation.Right, accumulator);
            return;
        }

        accumulator.Add(expression);
    }

    /// <summary>
    /// Recognises <c>innerAlias.col = outerExpr</c> in either order:
    ///   - Left is inner column, Right references only outer scope → correlation
    ///   - Left references only outer scope, Right is inner column → correlation
    /// Anything else returns <c>false</c> so the caller can fall back to other paths.
    /// </summary>
    private static bool TryExtractCorrelation(
        SqlExpr conjunct,
        ISet<string> innerAliases,
        out ApplyCorrelation correlation)
    {
        correlation = default;

        // Only plain equality qualifies. Other comparisons between inner and outer columns make
        // the caller return false.
        if (conjunct is not SqlEql eql)
            return false;

        var leftIsInner = ApplyAliasReferenceValidator.TryGetInnerColumnName(eql.Left, innerAliases, out var leftColumnName);
        var rightIsInner = ApplyAliasReferenceValidator.TryGetInnerColumnName(eql.Right, innerAliases, out var rightColumnName);
        var leftReferencesAlias = ApplyAliasReferenceValidator.ReferencesAnyAlias(eql.Left, innerAliases);
        var rightReferencesAlias = ApplyAliasReferenceValidator.ReferencesAnyAlias(eql.Right, innerAliases);

        // Shape A: Inner.col = Outer.x
        if (leftIsInner && !rightReferencesAlias)
        {
            correlation = new ApplyCorrelation(eql.Left, leftColumnName, eql.Right);
            return true;
        }

        // Shape B: Outer.x = Inner.col
        if (rightIsInner && !leftReferencesAlias)
        {
            correlation = new ApplyCorrelation(eql.Right, rightColumnName, eql.Left);
            return true;
        }

        return false;
    }
}
