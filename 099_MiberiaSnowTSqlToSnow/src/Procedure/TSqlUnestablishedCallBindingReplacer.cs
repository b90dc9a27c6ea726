/*
 * Leaves calls to routines whose binding was not established unchanged in shape, but attaches a
 * RoutineClusterNotFound issue comment naming the routine on the call's line.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlUnestablishedCallBindingReplacer : SingleReplaceAstDelegate<SqlCall, SqlCall, TSqlToSnowContext>
    {
        protected override bool IsApplicable(SqlCall node, TSqlToSnowContext context) =>
            !string.IsNullOrEmpty(TSqlDecorations.GetCallBindingUnestablishedRoutine(node, context.ItemInstance));

        protected override SqlCall NewNode(SqlCall node, TSqlToSnowContext ctx)
        {
            // The routine name is read from the original call, though applicability was tested on
            // the current node.
            var routineName = TSqlDecorations.GetCallBindingUnestablishedRoutine((SqlCall)ctx.OriginalNode, ctx.ItemInstance);
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.RoutineClusterNotFound, CommentPos.Line, routineName);

            return node;
        }
    }
}
