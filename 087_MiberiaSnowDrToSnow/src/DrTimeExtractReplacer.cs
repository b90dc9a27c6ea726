/*
 * Rewrites two-argument TIME_EXTRACT calls whose unit is a literal into DATE_PART calls.
 * IsApplicable filters on argument count and literal unit. NewNode then reads the value and unit,
 * maps the week-related units through a lookup table, and builds the call with the arguments
 * reversed.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// <c>TIME_EXTRACT(ts, 'DAY')</c> -> <c>DATE_PART('DAY', ts)</c>. Druid's arguments are
    /// (value, unit); Snowflake's are (part, value), so they're reordered. The unit is a literal,
    /// so <c>'DOW'</c> and <c>'WEEK'</c> are remapped to the ISO variants
    /// (Monday=1 ... Sunday=7, ISO week).
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrTimeExtractReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        private const int ValuePosition = 0;
        private const int UnitPosition = 1;

        /// <summary>
        /// The case-insensitive comparer makes 'dow' and 'Dow' map to DAYOFWEEKISO too.
        /// </summary>
        private static readonly Dictionary<string, string> IsoUnitParts =
            new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
            {
                { "DOW", "DAYOFWEEKISO" },
                { "WEEK", "WEEKISO" }
            };

        protected override object SelectionKey => "TIME_EXTRACT";

        protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context)
        {
            // A unit coming from a column or expression is left untouched, because the DATE_PART
            // part must be known when converting.
            return node.ArgumentList.Arguments.Count == 2
                && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[UnitPosition]) is SqlLiteralExpr;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            var value = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[ValuePosition]);
            // If no expression can be read from the value argument, the call is kept as it is.
            if (value is null)
            {
                return node;
            }

            var unit = FunctionArgumentUtils.ExtractLiteralArgument(node, UnitPosition);
            // Units not in the table pass through as written, so 'DAY' gives DATE_PART('DAY', ts),
            // while 'WEEK' gives DATE_PART('WEEKISO', ts).
            var part = IsoUnitParts.TryGetValue(unit, out var isoPart) ? isoPart : unit;

            return DrFunctionCallBuilder.Call(
                "DATE_PART",
                Sql.Argument(Sql.LiteralExpr(part)),
                Sql.Argument(value));
        }
    }
}
