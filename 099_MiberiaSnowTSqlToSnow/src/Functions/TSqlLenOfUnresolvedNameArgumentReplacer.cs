/*
 * Handles LEN calls whose argument is an unresolved name: the node is rebuilt through the shared
 * ReplaceWithLength helper, and the result is tagged with a TypeMultiplePossibilities issue in its
 * header. It declares Maximum priority and needs both the base LEN check and the helper's
 * unresolved-name test.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlLenOfUnresolvedNameArgumentReplacer : TSqlLenFunctionReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.Maximum;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            return base.IsApplicable(node, context) &&
                   TSqlLenFunctionReplacerHelper.IsUnresolvedName(node, context);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var result = TSqlLenFunctionReplacerHelper.ReplaceWithLength(node, ctx);

            // The decoration goes on the replacement node, not the input, so the issue travels
            // with the rewritten call.
            EwiProcessor.AddEwiDecoration(
                result,
                ctx,
                IssueName.TypeMultiplePossibilities,
                CommentPos.Header);

            return result;
        }
    }
}
