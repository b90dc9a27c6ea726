/*
 * Translates TIMESTAMP_SECONDS(n) into DATEADD('seconds', n, '1970-01-01'), which adds the seconds
 * count to the epoch date literal. NewNode reads only the first argument, so any further arguments
 * are dropped.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTimestampSecondsFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        private const string SecondsLiteralValue = "seconds";
        private const string StartDate = "1970-01-01";

        protected override object SelectionKey => "TIMESTAMP_SECONDS";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var secondsLiteralArgument = Sql.Argument(Sql.LiteralExpr(SecondsLiteralValue));
            var startDateArgument = Sql.Argument(Sql.LiteralExpr(StartDate));
            // DATEADD takes the part, then the amount, then the start date, so
            // TIMESTAMP_SECONDS(60) becomes DATEADD('seconds', 60, '1970-01-01').
            var listArguments = new List<SqlArgumentBase>
            {
                secondsLiteralArgument,
                node.ArgumentList.Arguments.First,
                startDateArgument
            };
            return Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), Sql.ArgumentList(listArguments));
        }
    }
}
