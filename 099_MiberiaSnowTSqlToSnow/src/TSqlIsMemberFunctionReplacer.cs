using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replace IS_MEMBER Function
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlIsMemberFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        /// <summary>
        /// IS_MEMBER_UDF is the helper function that role-membership checks are routed to in the
        /// output.
        /// </summary>
        static readonly string ISMEMBER = "IS_MEMBER";
        static readonly string ISMEMBERUDF = "IS_MEMBER_UDF";

        protected override object SelectionKey => ISMEMBER;


        /// <summary>
        /// Checks if the node is a function with the name IS_MEMBER
        /// </summary>
        /// <param name="node">Node being replaced</param>
        /// <returns>True if the function name is IS_MEMBER</returns>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // The name test is case-insensitive, so is_member and IS_MEMBER both match.
            return node.GetFunctionName().Equals(ISMEMBER, System.StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The source arguments are passed through unchanged. If the context has no UdfManager,
            // this returns null.
            return ctx.UdfManager?.GetUdfInvocation(ISMEMBERUDF, node.ArgumentList, ctx);
        }
    }
}
