/*
 * Rewrites CLOCK_TIMESTAMP calls as CURRENT_TIMESTAMP calls for the Pg, GP, Nz and RS to Snow
 * conversions, leaving a call alone when its parent is a column default option. When the original
 * call carries the clock-timestamp-on-select decoration for the current item instance, the new
 * call gets precision 3 as its argument; otherwise it gets no arguments.
 */
#nullable enable

using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgClockTimestampOnSelectReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
    {
        /// <summary>
        /// Passed as the sole argument, this yields CURRENT_TIMESTAMP(3) for decorated calls.
        /// </summary>
        private const int PgTimeStampPrecision = 3;

        protected override object SelectionKey => "CLOCK_TIMESTAMP";

        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context)
        {
            // Exclude column DEFAULT (CREATE TABLE ... COLUMN DEFAULT clock_timestamp()).
            if (context.Parent is SqlDefaultOptionExpression)
                return false;
            return true;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // Left empty when the decoration is absent, which produces CURRENT_TIMESTAMP() with an
            // empty argument list.
            List<SqlArgumentBase> arguments = new List<SqlArgumentBase>();
            if (Decorations.GetDecorationClockTimestampOnSelect(node, ctx.ItemInstance))
            {
                SqlArgument firstArg = Sql.Argument(Sql.LiteralExpr(PgTimeStampPrecision));
                arguments.Add(firstArg);
            }

            return Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_TIMESTAMP"), Sql.ArgumentList(arguments));
        }
    }    
}
