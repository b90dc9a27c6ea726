/*
 * Converts a BigQuery multiple-quoted string literal into a single-quoted NL string literal,
 * attaching an issue for each problem that the escaping helper reports.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQMultipleQuotesLiteralExprReplacer :
    SingleReplaceAstDelegate<BQMultipleQuotesLiteralExpr, SqlLiteralExpr, BQToSnowContext>
{
    private readonly IBQStringLiteralUtils BQStringLiteralUtils;

    [ImportingConstructor]
    public BQMultipleQuotesLiteralExprReplacer([Import(AllowDefault = true)] IBQStringLiteralUtils bqStringLiteralUtils)
    {
        BQStringLiteralUtils = bqStringLiteralUtils;
    }

    protected override SqlLiteralExpr NewNode(BQMultipleQuotesLiteralExpr node, BQToSnowContext ctx)
    {
        // Trim strips every leading and trailing double quote, so """abc""" becomes abc. The
        // helper's result must hold at least four entries, and the first one is the escaped text.
        var result = BQStringLiteralUtils.EscapeEspecialCharsSingleQuote(node.LiteralValue.Text.Trim('\"'));
        SqlNlString literalParam = Sql.NlString(result[0]);
        SqlLiteralExpr literalExpr = Sql.LiteralExpr(literalParam);
        AddEwis(ctx, literalExpr, result);
        return literalExpr;
    }

    /// <summary>
    /// Entries 1 and 2, when not empty, each add a CharNotEscapedRemoved issue that carries that
    /// text; a non-empty entry 3 adds the comments-not-supported issue. Every issue attaches to the
    /// new literal, not to the source node.
    /// </summary>
    private void AddEwis(BQToSnowContext ctx, SqlLiteralExpr result, string[] escapedSequences)
    {
        if (escapedSequences[1] != string.Empty)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, Snow.Issues.IssueName.CharNotEscapedRemoved, args: [escapedSequences[1]]);
        }
        if (escapedSequences[2] != string.Empty)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, Snow.Issues.IssueName.CharNotEscapedRemoved, args: [escapedSequences[2]]);
        }
        if (escapedSequences[3] != string.Empty)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, Snow.Issues.IssueName.BackwardAndOneLineCommentsNotSupported);
        }
    }
}
