/*
 * Handles a SELECT INTO whose target needs a write-back step, and does so only when the output is
 * a Snowflake Scripting target. If earlier analysis marked the rewrite complete, the statement is
 * returned together with its stored write-back statement. If that analysis did not complete but
 * the source SELECT still has a non-bindable INTO target, the statement is kept and marked with an
 * unsupported-statement issue. Every other case returns null.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow;

internal static class OraSelectIntoWriteBackRewriter
{
    private const string IncompleteRewrite =
        "SELECT INTO A COLLECTION ELEMENT OR PACKAGE VARIABLE WHOSE SCRATCH REWRITE COULD NOT BE COMPLETED";

    private static OraEmit Ora => OraEmit.Instance;

    internal static OraStat[]? Rewrite(
        OraStat node,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor)
    {
        if (!ctx.IsSnowScriptTarget())
        {
            return null;
        }

        var analyzed = node.GetStatement();
        // Both the completion flag and the write-back statement come from decorations keyed by the
        // analyzed statement and the current item instance.
        if (analyzed is not null && Decorations.IsSelectIntoRewriteCompleted(analyzed, ctx.ItemInstance))
        {
            var rewrittenBody = Decorations.GetSelectIntoWriteBackStatement(analyzed, ctx.ItemInstance);
            return rewrittenBody is not null
                ? [node, Ora.Stat(rewrittenBody, true)]
                : [node];
        }

        // Only whether a non-bindable target exists matters here, so both out values are
        // discarded.
        if (ctx.OriginalNode is not OraStat originalStat ||
            originalStat.GetStatement() is not Miberia.AnsiSql.AST.SqlSelect originalSelect ||
            originalSelect.SelectBody?.IntoClause is null ||
            !OraSelectIntoTarget.TryGetNonBindable(
                originalSelect,
                ctx.SymbolResolver,
                ctx.ItemInstance,
                out _,
                out _))
        {
            return null;
        }

        ewiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedStatement, CommentPos.Above, IncompleteRewrite);
        return [node];
    }
}
