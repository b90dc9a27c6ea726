/*
 * Turns every TRUNC call selected here into PUBLIC.TRUNC_UDF with the same argument list.
 * TRUNC_UDF is registered with the context's UDF manager when one exists.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

namespace Miberia.TasksTests
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTruncFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private static readonly SqlEmit SqlEmit = SqlEmit.Instance;
        public TdTruncFunctionReplacer()
        {
        }

        public override PriorityLevel SCPriority => PriorityLevel.Avg;
        private const string FunctionName = "TRUNC_UDF";
        private const string PublicFunctionName = "PUBLIC.TRUNC_UDF";

        protected override object SelectionKey => "TRUNC";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Registration is skipped when there is no UDF manager, but the renamed call is
            // returned anyway.
            ctx.UdfManager?.AddUDF(FunctionName, ctx);

            return SqlEmit.FunctionExpr(
                SqlEmit.SingleNameExpr(PublicFunctionName), node.ArgumentList);
        }
    }
}
