/*
 * Marks top-level GOTO statements in T-SQL batches with an issue decoration. IsApplicable keeps
 * only a GOTO that is the direct statement of its nearest TSqlsStat ancestor and that the context
 * does not treat as a forward skip jump. BeforeChildren stops descent into the GOTO. NewNode
 * returns the node itself, decorated.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlBatchGotoReplacer : TSqlSingleReplaceAstDelegate<SqlGoto, SqlGoto, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override bool IsApplicable(SqlGoto node, TSqlToSnowContext context)
        {
            // Only top-level GOTO statements are batch-terminating.
            // GOTO inside IF/BEGIN blocks are normal control flow.
            // A statement-level GOTO is wrapped in a TSqlsStat, whose "Statement" link holds it.
            var isTopLevelGoto = context.GetParents().FirstOfType<TSqlsStat>(context)?.Statement == node;
            if (!isTopLevelGoto)
                return false;

            // Even a top-level GOTO is left alone when the context classifies it as a forward skip
            // jump.
            return !context.IsForwardSkipJump(node);
        }

        protected override void BeforeChildren(SqlGoto node, TSqlToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            ctx.Visitor.SkipChildren();
        }

        protected override SqlGoto NewNode(SqlGoto node, TSqlToSnowContext ctx)
        {
            var gotoStmt = node;
            // Only the decoration is added here; this method neither comments out nor rebuilds the
            // node.
            EwiProcessor.AddEwiDecoration(gotoStmt, ctx, IssueName.BatchAbortingGotoCommentedOut);
            return gotoStmt;
        }
    }
}
