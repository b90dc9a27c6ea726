/*
 * Keeps DB2 PERIOD definitions in the output but marks each one with a leading
 * Db2PeriodForSystemColumnsNotSupported warning instead of converting it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2PeriodDefinitionReplacer : SingleReplaceAstDelegate<Db2PeriodDefinition, Db2PeriodDefinition, Db2ToSnowContext>
{
    protected override void EnterNode(Db2PeriodDefinition node, Db2ToSnowContext ctx)
    {
        // Passing false lets the visitor go on into the definition's children instead of skipping
        // them.
        ctx.Visitor.SkipChildren(false);
    }

    protected override Db2PeriodDefinition NewNode(Db2PeriodDefinition node, Db2ToSnowContext ctx)
    {
        var result = node;
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.Db2PeriodForSystemColumnsNotSupported, CommentPos.Leading);
        return result;
    }
}
