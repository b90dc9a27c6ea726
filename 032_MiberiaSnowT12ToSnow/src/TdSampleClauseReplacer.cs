/*
 * Rewrites a source SAMPLE clause inside a SELECT into a target sample clause, and is exported
 * under the "T12->SqlSnow" key for composition. IsApplicable skips the clause when the injected
 * ISampleClause reports that the enclosing SELECT already emits a LIMIT beside QUALIFY. Otherwise
 * NewNode converts literal sample values: fractions are summed into one whole-number percentage,
 * and an integer count is kept as a row count. It then attaches one issue decoration to the
 * result, chosen by QUALIFY presence and the clause's options.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Globalization;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSampleClauseReplacer : TdSingleReplaceAstDelegate<
    TdSampleClause,
    SqlSelectBodyClause,
    T12ToSnowReplacerContext>
{
    private readonly ISampleClause sampleClause;

    [ImportingConstructor]
    public TdSampleClauseReplacer(ISampleClause sampleClause)
    {
        this.sampleClause = sampleClause;
    }

    protected override bool IsApplicable(TdSampleClause node, T12ToSnowReplacerContext ctx)
    {
        // When the enclosing SELECT already emits LIMIT (beside QUALIFY),
        // this SAMPLE clause is not migrated.
        return !EnclosingSelectEmitsLimit(ctx);
    }

    protected override SqlSelectBodyClause NewNode(TdSampleClause node, T12ToSnowReplacerContext ctx)
    {
        // When no conversion applies below, this same node is what gets decorated and returned.
        var result = (SqlSelectBodyClause)node;
        // A dot in a literal marks a fraction; an integer count passes through as a row count. Several
        // fractions (SAMPLE .25, .5) are disjoint shares of the rows: one sample of their sum.
        if (node.SampleValue.Value is TdSampleSequence sampleSequence
            && sampleSequence.Expr.Count > 0
            && sampleSequence.Expr.All(expr => expr is SqlLiteralExpr)
            && (sampleSequence.Expr.Count == 1 || sampleSequence.Expr.All(expr => ((SqlLiteralExpr)expr).GetValue().Contains("."))))
        {
            // Only one literal of any kind, or several literals that each contain a dot, reach
            // this point; a list like 10, 20 keeps the original node.
            var literals = sampleSequence.Expr.Cast<SqlLiteralExpr>().ToList();
            bool isFloatValue = literals.All(literal => literal.GetValue().Contains("."));
            // For a single count such as 10, the second argument is true, marking the sequence as
            // a row count rather than a fraction.
            SfSampleSequence changedSampleSequence = isFloatValue
                ? ChangeRangeSequenceExpression(sampleSequence, literals)
                : Sf.SampleSequence(sampleSequence.Expr, isFloatValue is false, null);
            // WITH, REPLACEMENT, RANDOMIZED and ALLOCATION carry over only as presence flags;
            // every other slot is left null.
            result = Sf.SampleClause(
                null,
                node.With.HasValue,
                node.Replacement.HasValue,
                node.Randomized.HasValue,
                node.Allocation.HasValue,
                changedSampleSequence,
                null,
                null);
        }

        // This check reads the original node's literal text, so it applies whether or not a
        // conversion happened above.
        if (IsFractionalSampleBesideQualify(node, ctx))
        {
            EwiProcessor.AddEwiDecoration(
                result,
                ctx,
                IssueName.STRING_WITH_DEFAULT_VALUE_IN_FUNCTION,
                CommentPos.Trailing,
                "SAMPLE BESIDE QUALIFY WITH A FRACTIONAL COUNT");
        }
        else
        {
            AddIssuesForSamplingRows(ref result, node, ctx);
        }

        return result;
    }

    /// <summary>
    /// Any extra option, a second value (HasValue2), or a value count other than one selects the
    /// generic issue text; a plain single value is marked as the same function in the destination.
    /// </summary>
    private void AddIssuesForSamplingRows(ref SqlSelectBodyClause result, TdSampleClause node, T12ToSnowReplacerContext ctx)
    {
        // "not 1" matches both an empty sequence and lists such as .25, .5, while a value that is
        // not a sequence yields false.
        var hasMultipleSampleExpression = node.SampleValue.Value is TdSampleSequence { Expr.Count: not 1 };
        if (node.Allocation.HasValue || node.Randomized.HasValue || node.Replacement.HasValue || node.With.HasValue || node.SampleValue.HasValue2 || hasMultipleSampleExpression)
        {
            EwiProcessor.AddEwiDecoration(
                result,
                ctx,
                IssueName.STRING_WITH_DEFAULT_VALUE_IN_FUNCTION,
                CommentPos.Trailing,
                "SAMPLE_ID, WHEN-ELSE, ALLOCATION, RANDOMIZED OR REPLACEMENT");
        }
        else
        {
            EwiProcessor.AddEwiDecoration(
                result,
                ctx,
                IssueName.SAME_FUNCTION_AS_DESTINATION,
                CommentPos.Trailing);
        }
    }

    private SfSampleSequence ChangeRangeSequenceExpression(TdSampleSequence sampleSequence, IEnumerable<SqlLiteralExpr> literals)
    {
        // This fallback keeps the original expressions, and it is returned as soon as any literal
        // fails to parse, dropping any partial sum.
        var result = Sf.SampleSequence(sampleSequence.Expr, null);

        // A leading-dot literal like ".5" is padded to "0.5" before parsing; an unparsable text
        // keeps the original sequence. Several fractions are summed.
        double percentage = 0;
        foreach (var literal in literals)
        {
            if (!double.TryParse(GetVerifiedValueWithZero(literal.Literal.Text), NumberStyles.Float, CultureInfo.InvariantCulture, out double share))
            {
                return result;
            }

            percentage += share;
        }

        // For example, ".25" and ".5" give 0.75, which becomes 75; 0.125 gives 12.5, which
        // Math.Round's default to-even rounding turns into 12.
        double percentageSample = percentage * 100;
        var expr = new SequenceBuilder<SqlExpr, SqlComma>();
        expr.Add(Sql.SignedNumericLiteral((SqlLiteral)(int)(Math.Round(percentageSample))));
        result = Sf.SampleSequence(expr.Build(), null);
        return result;
    }

    /// <summary>
    /// True when the enclosing SELECT already emits a LIMIT (beside its QUALIFY).
    /// </summary>
    private bool EnclosingSelectEmitsLimit(T12ToSnowReplacerContext ctx)
    {
        var enclosingSelect = GetEnclosingSelect(ctx);
        return enclosingSelect is not null
            && sampleClause.TryLimitBesideQualify(enclosingSelect, out _);
    }

    /// <summary>
    /// True when the enclosing SELECT has a QUALIFY clause and this SAMPLE clause
    /// has a single fractional literal count.
    /// </summary>
    private static bool IsFractionalSampleBesideQualify(TdSampleClause node, T12ToSnowReplacerContext ctx)
    {
        var enclosingSelect = GetEnclosingSelect(ctx);
        if (enclosingSelect is null
            || !enclosingSelect.SelectBodyClauses.Any(clause => clause is SqlQualify)
            || node.SampleValue.Value is not TdSampleSequence { Expr: { } expr }
            || expr is not { Count: 1 }
            || expr.First is not SqlLiteralExpr literal)
        {
            return false;
        }

        // The raw text is tested, so ".5" and "0.5" count as fractional and "5" does not.
        return literal.Literal.Text.Contains('.');
    }

    /// <summary>
    /// The direct parent is checked first, then the nearest SqlSelectBody ancestor; a null result
    /// makes both callers return false.
    /// </summary>
    private static SqlSelectBody? GetEnclosingSelect(T12ToSnowReplacerContext ctx)
    {
        return ctx.Parent as SqlSelectBody
            ?? ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
    }

    private string GetVerifiedValueWithZero(string value)
    {
        // ".5" becomes "0.5", and "1.5" is returned unchanged.
        if (value[0] == '.')
        {
            return $"0{value}";
        }
        else
        {
            return value;
        }
    }
}
