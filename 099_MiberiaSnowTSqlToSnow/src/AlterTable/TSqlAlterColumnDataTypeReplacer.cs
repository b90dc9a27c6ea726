/*
 * Attaches a sparse-column-not-supported issue comment to ALTER COLUMN data-type changes that
 * carry SPARSE, for both the TSql and Sy exports, and leaves the node itself as it was.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AlterTable
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlAlterColumnDataTypeReplacer : TSqlSingleReplaceAstDelegate<TSqlAlterColumnDataType, TSqlAlterColumnDataType, TSqlToSnowContext>
    {

        protected override bool IsApplicable(TSqlAlterColumnDataType node, TSqlToSnowContext context)
        {
            // Only ALTER COLUMN nodes whose Sparse part is present are handled here.
            return node.Sparse.HasValue;
        }

        protected override void BeforeChildren(TSqlAlterColumnDataType node, TSqlToSnowContext ctx)
        {
            // Children of the matched node are not visited.
            ctx.Visitor.SkipChildren();
        }

        protected override TSqlAlterColumnDataType NewNode(TSqlAlterColumnDataType node, TSqlToSnowContext ctx)
        {
            var newNode = node;
            // The same node instance is returned, so the only change is the issue comment placed
            // to its right.
            this.EwiProcessor.AddEwiDecoration(newNode,
                ctx,
                IssueName.SpecifyingSparseColumnNotSupported,
                CommentPos.Right,
                "SPARSE COLUMN");

            return newNode;
        }
    }
}
