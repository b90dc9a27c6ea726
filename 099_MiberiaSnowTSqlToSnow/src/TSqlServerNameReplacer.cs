/*
 * Rewrites every @@SERVERNAME reference into a CONCAT call that joins the fixed AppSnowflake text
 * to the result of CURRENT_ACCOUNT(). The input is an at-name expression, and the output is a
 * function expression built entirely from constants, so nothing from the original node is carried
 * over.
 */
#nullable enable
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlServerNameReplacer :
        TSqlSingleReplaceAstDelegate<
            TSqlAtNameExpr,
            SqlFunctionExpr,
            TSqlToSnowContext
        >
    {
        private const string ServerName = "@@SERVERNAME";
        private const string Concat = "CONCAT";
        private const string AppSnowflake = "app.snowflake.com/";
        private const string CurrentAccount = "CURRENT_ACCOUNT";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(TSqlAtNameExpr node, TSqlToSnowContext context)
            => node.Name.Text.Equals(ServerName, System.StringComparison.OrdinalIgnoreCase);

        protected override SqlFunctionExpr NewNode(TSqlAtNameExpr node, TSqlToSnowContext ctx)
        {
            var concatFunctionName = Sql.SingleNameExpr(Concat);
            var currentAccountFunction = Sql.SingleNameExpr(CurrentAccount);
            // The argument order fixes the output: the literal prefix comes first, then the
            // account name. The null argument list makes CURRENT_ACCOUNT a call with no arguments.
            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(AppSnowflake)),
                Sql.Argument(Sql.FunctionExpr(currentAccountFunction, null))
            };

            var args = Sql.ArgumentList(arguments);
            var newNode = Sql.FunctionExpr(concatFunctionName, args);
            return newNode;
        }

    }
}
