/*
 * Handles T-SQL connection constraints only while TSqlAlterTableReplacer has IsInsideAlterTable
 * set; the node is kept as it is, and before its children are visited the visitor's SkipChildren
 * is called with false.
 */
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlConnectionConstraintReplacer : TSqlSingleReplaceAstDelegate<TSqlConnectionConstraint, TSqlConnectionConstraint, TSqlToSnowContext>
    {
        protected override void BeforeChildren(TSqlConnectionConstraint node, TSqlToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool IsApplicable(TSqlConnectionConstraint node, TSqlToSnowContext context)
        {
            return context.IsInsideAlterTable;
        }
    }
}
