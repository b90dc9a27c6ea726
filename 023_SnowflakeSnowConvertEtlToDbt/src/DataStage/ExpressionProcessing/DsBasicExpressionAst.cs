using System.Collections.Generic;
using System.Linq;
using Snowflake.Ds.DsBasicExpr.AST;
using Snowflake.Ds.DsBasicExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

/// <summary>
/// Parses a DataStage BASIC expression for the Transformer stage's pattern checks and reads the
/// identifiers it names. Written from its callers (the Transformer configurator, translator, link
/// scope, lagger and accumulator patterns); the first commit does not hold it.
/// </summary>
internal static class DsBasicExpressionAst
{
    /// <summary>The single expression of the text, or null when it is empty or does not parse as one expression.</summary>
    public static DsBasicExprExpression? TryParse(string? expression, DsBasicExprParser? parser = null)
    {
        if (string.IsNullOrWhiteSpace(expression))
        {
            return null;
        }

        try
        {
            var source = (parser ?? new DsBasicExprParser()).ParseExpr(expression);
            return source is { Errors.Count: 0, Root: DsBasicExprProg { Exprs.Count: 1 } prog } ? prog.Exprs[0] : null;
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    /// <summary>The text of every identifier reference in the expression, in tree order.</summary>
    public static IEnumerable<string> CollectIdentifierTexts(DsBasicExprExpression expression)
        => expression.Descendants(includeSelf: true).OfType<DsBasicExprIdentRef>().Select(identRef => identRef.Id.Text);

    /// <summary>Whether the expression reads an @-variable (such as @INROWNUM).</summary>
    public static bool ContainsAtVariable(DsBasicExprExpression expression)
        => expression.Descendants(includeSelf: true).OfType<DsBasicExprAtVariable>().Any();
}
