/*
 * Rewrites single-name expressions through BQVariableNamesBinder: RequiresBinding decides which
 * names are rewritten, and BindVariableName builds the replacement node from the same context.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.BQToSnow.Utils;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQSingleNameExprBindingReplacer :
        SingleReplaceAstDelegate<SqlSingleNameExpr, SqlSingleNameExpr, BQToSnowContext>
    {
        /// <summary>
        /// The override places this delegate at the MoreThanVeryHigh level instead of the default
        /// priority.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        /// <summary>
        /// Whether binding applies depends on the context as well as the node, so the same name can
        /// be kept in one place and rewritten in another.
        /// </summary>
        protected override bool IsApplicable(SqlSingleNameExpr node, BQToSnowContext context)
        {
            return BQVariableNamesBinder.RequiresBinding(node, context);
        }

        protected override SqlSingleNameExpr NewNode(SqlSingleNameExpr node, BQToSnowContext ctx)
        {
            return BQVariableNamesBinder.BindVariableName(node, ctx);
        }
    }
}
