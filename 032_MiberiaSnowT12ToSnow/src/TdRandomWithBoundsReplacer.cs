/*
 * Rewrites two-argument RANDOM calls as UNIFORM, adding a third argument that is a fresh RANDOM()
 * call.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdRandomWithBoundsReplacer :
        TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const int ArgsAmount = 2;

        protected override object SelectionKey => "RANDOM";

        /// <summary>
        /// Calls with any other argument count, including zero or one, are left unchanged.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
            => node.ArgumentList.Arguments.Count == ArgsAmount;

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // ToList builds a new list, so appending to it leaves the original node's arguments
            // untouched. For example, RANDOM(1, 10) becomes UNIFORM(1, 10, RANDOM()).
            var arguments = node.ArgumentList.Arguments.ToList();
            var diffExpr = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("RANDOM")), null);
            arguments.Add(Sql.Argument(diffExpr));

            return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("UNIFORM")), Sql.ArgumentList(arguments));
        }
    }
}
