/*
 * Handles EXTRACT calls whose argument the helper matches as a date minus a day interval.
 * IsApplicable skips error nodes and lets the helper fill the match record. NewNode passes that
 * record unchanged to the same DATEADD emitter used by the date-arithmetic replacer. Unlike that
 * replacer, it has no integer-offset check and never falls back to a review comment.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

#nullable enable

namespace Miberia.Snow.T12ToSnow.Functions
{
    /// <summary>
    /// Replaces <c>EXTRACT(part FROM (date - INTERVAL 'n' DAY))</c> with
    /// an EXTRACT over a DATEADD of the date in Snowflake.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExtractFromDateMinusDayIntervalReplacer
        : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr,
            T12ToSnowReplacerContext, TdExtractFromDateArithmeticMatch>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object SelectionKey => "EXTRACT";

        protected override bool IsApplicable(
            SqlFunctionExpr node,
            T12ToSnowReplacerContext context,
            out TdExtractFromDateArithmeticMatch localCtx)
        {
            localCtx = default;
            if (node.IsError)
                return false;

            // Unlike the date-arithmetic match, this helper call takes no replacer context.
            return TdExtractFromDateArithmeticHelper.TryMatchDateMinusDayInterval(node, out localCtx);
        }

        protected override SqlFunctionExpr NewNode(
            SqlFunctionExpr node,
            T12ToSnowReplacerContext ctx,
            ref TdExtractFromDateArithmeticMatch localCtx)
        {
            return TdExtractFromDateArithmeticHelper.EmitDateAddExtract(node, localCtx, ctx);
        }
    }
}
