/*
 * Rewrites a one-argument Druid TIMESTAMP_TO_MILLIS call into DATE_PART, with EPOCH_MILLISECOND as
 * the first argument and the original expression as the second.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    ///     Replaces the Druid <c>TIMESTAMP_TO_MILLIS(expr)</c> function with
    ///     <c>DATE_PART(EPOCH_MILLISECOND, expr)</c>.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrTimestampToMillisReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        private const int ValuePosition = 0;
        private const string EpochMillisecondPart = "EPOCH_MILLISECOND";

        protected override object SelectionKey => "TIMESTAMP_TO_MILLIS";

        /// <summary>
        /// Calls with any other argument count are not rewritten here, which also keeps the index 0
        /// read in NewNode in range.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context)
            => node.ArgumentList.Arguments.Count == 1;

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            SqlExpr? argExpr = node.ArgumentList.Arguments[ValuePosition].GetExpression();
            if (argExpr is null)
            {
                // An argument without an expression leaves the original call in place.
                return node;
            }

            return DrFunctionCallBuilder.Call(
                "DATE_PART",
                Sql.Argument(Sql.LiteralExpr(EpochMillisecondPart)),
                Sql.Argument(argExpr));
        }
    }
}
