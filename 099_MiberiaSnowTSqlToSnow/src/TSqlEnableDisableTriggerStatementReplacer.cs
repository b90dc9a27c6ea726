/*
 * Comments out ENABLE/DISABLE TRIGGER statements for TSql->Snow and attaches a trigger issue
 * marker. The visitor skips the statement's children. NewNode decorates the node, comments it out,
 * flags it against the builder and returns the same instance.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlEnableDisableTriggerStatementReplacer : TSqlSingleReplaceAstDelegate<TSqlEnableDisableTriggerStatement, TSqlEnableDisableTriggerStatement, TSqlToSnowContext>
    {
        protected override void BeforeChildren(TSqlEnableDisableTriggerStatement node, TSqlToSnowContext ctx)
        {
            // Unlike the other replacers here, this method does not call the base BeforeChildren
            // first.
            ctx.Visitor.SkipChildren();
        }

        protected override TSqlEnableDisableTriggerStatement NewNode(TSqlEnableDisableTriggerStatement node, TSqlToSnowContext ctx)
        {
            // The raw text of the statement's actions is passed as the issue argument, so the
            // marker shows what was enabled or disabled.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TriggerCommentedOut, args: [node.Actions.Text]);
            PrettyPrinter.CommentOut(ctx.ItemInstance, node);
            node.SetHasCommentOutMarker(ctx.ItemInstance);
            return node;
        }
    }
}
