/*
 * Converts UNIX_DATE(d) into DATEDIFF('DAY', '1970-01-01', d), which counts whole days from the
 * epoch literal to the date. Only single-argument calls qualify.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQUnixDateReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        private const string DayPart = "DAY";
        private const string EpochDate = "1970-01-01";

        protected override object SelectionKey => "UNIX_DATE";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The epoch goes before the input, so dates after it give positive counts; for
            // example, '1970-01-11' yields 10.
            var listArguments = new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(DayPart)),
                Sql.Argument(Sql.LiteralExpr(EpochDate)),
                node.ArgumentList.Arguments.First
            };
            // Built with node.Copy from the original node, passing ctx, rather than as a fresh
            // function expression.
            return node.Copy(Sql.SingleNameExpr("DATEDIFF"), Sql.ArgumentList(listArguments), ctx);
        }
    }
}
