/*
 * Rewrites T-SQL SUSER_SNAME and SUSER_NAME calls into a Snowflake CURRENT_USER call with no
 * argument list, for both the Sy and TSql to Snow pipelines. Any arguments of the original call
 * are dropped, so in that case the new call gets a warning and the original function is marked as
 * pending migration.
 */
using System.ComponentModel.Composition;
using CommentPos = Zenletia.Common.AST.CommentPos;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSUserNameFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Both function names route to this replacer, and both give the same result.
        /// </summary>
        protected override object[] GetSelectionKeys() => ["SUSER_SNAME", "SUSER_NAME"];

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var nameExpr = Sql.SingleNameExpr("CURRENT_USER");
            // The null argument list gives a bare CURRENT_USER with no parentheses or arguments.
            var fun = Sql.FunctionExpr(nameExpr, null);

            // Only a call with arguments loses information. For example, SUSER_NAME(5) loses the
            // 5, while SUSER_NAME() needs no warning.
            if (node.ArgumentList.Arguments.Any())
            {
                EwiProcessor.AddEwiDecoration(fun, ctx, IssueName.SUserNameFunctionReplaced,
                    CommentPos.Below,
                    FunctionArgumentUtils.GetFunctionName(node));
                AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode,
                    ctx.ItemInstance,
                    Assessment.FunctionMigrationStatus.Pending);
            }

            return fun;
        }
    }
}
