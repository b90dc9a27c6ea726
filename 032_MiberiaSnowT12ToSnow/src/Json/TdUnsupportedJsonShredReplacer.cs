/*
 * Handles TD_JSONSHRED calls that TdJsonShredReplacer cannot rewrite. IsApplicable picks the
 * calls, and NewNode keeps each one unchanged but adds a leading UNSUPPORTED_TABLE_FUNCTION issue
 * that names the operator.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Json;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdUnsupportedJsonShredReplacer : TdSingleReplaceAstDelegate<TdTableOperator, SqlFromElement, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdTableOperator node, T12ToSnowReplacerContext ctx)
        => TdJsonShredShape.IsBuiltin(node) && !TdJsonShredReplacer.CanRewrite(node, ctx.ItemInstance);
    protected override SqlFromElement NewNode(TdTableOperator node, T12ToSnowReplacerContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, Miberia.Snow.Issues.IssueName.UNSUPPORTED_TABLE_FUNCTION, CommentPos.Leading, TdJsonShredShape.OperatorName);
        // The original node is returned, so the call stays in the output with only the issue
        // comment added.
        return node;
    }
}
