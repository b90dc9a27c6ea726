/*
 * Marks CHANGETABLE function calls found during T-SQL to Snow conversion with the
 * TSQLCHANGETABLE_UNSUPPORTED issue and returns the same node, so the call stays in the tree
 * unchanged, with the issue attached.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlChangeTableReplacer : TSqlSingleReplaceAstDelegate<TSqlChangeTableFunctionCall, TSqlChangeTableFunctionCall, TSqlToSnowContext>
    {
        protected override void BeforeChildren(
            TSqlChangeTableFunctionCall node,
            TSqlToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
            return;
        }

        protected override TSqlChangeTableFunctionCall NewNode(
            TSqlChangeTableFunctionCall node,
            TSqlToSnowContext ctx)
        {
            base.EwiProcessor.AddEwiDecoration(node, ctx, Miberia.Snow.Issues.IssueName.TSQLCHANGETABLE_UNSUPPORTED);

            // Returning the input node instead of a new one means nothing is replaced; the
            // decoration added above is the only change.
            return node;
        }
    }
}
