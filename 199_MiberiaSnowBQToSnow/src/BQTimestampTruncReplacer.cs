/*
 * Rewrites TIMESTAMP_TRUNC into TRUNC with the timestamp first and the part second. In the
 * three-argument form, the timestamp is first wrapped by
 * BQConvertTimezoneUtils.BuildConvertTimezone using the given timezone. IsApplicable accepts every
 * two-argument call, but it accepts a three-argument call only when the part is a bare name from
 * VerbatimSafeParts.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    // TIMESTAMP_TRUNC(ts, part)                  ->  TRUNC(ts, 'PART')
    // TIMESTAMP_TRUNC(ts, part, 'timezone')      ->  TRUNC(CONVERT_TIMEZONE(from, 'timezone', ts), 'PART')
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTimestampTruncReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        private const int TimezoneArgCount = 3;
        /// <summary>
        /// Lookup ignores case. A part missing from this set, such as WEEK, leaves a three-argument
        /// call unrewritten.
        /// </summary>
        private static readonly HashSet<string> VerbatimSafeParts
            = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "MICROSECOND", "MILLISECOND", "SECOND", "MINUTE", "HOUR",
                "DAY", "MONTH", "QUARTER", "YEAR"
            };

        protected override object SelectionKey => "TIMESTAMP_TRUNC";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            var args = node.ArgumentList.Arguments;
            // Two-argument calls skip the part check entirely.
            return args.Count == 2 || (args.Count == 3 && IsVerbatimSafePart(args[1]));
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments;
            var snowPart = Sql.Argument(Sql.LiteralExpr(args[1].GetValue()));
            // BuildConvertTimezone receives the timezone argument first and the timestamp second.
            var ts = args.Count == 3
                ? Sql.Argument(BQConvertTimezoneUtils.BuildConvertTimezone(args[2], args[0]))
                : args[0];
            var argList = Sql.ArgumentList(new List<SqlArgumentBase> { ts, snowPart });
            return node.Copy(Sql.SingleNameExpr("TRUNC"), argList, ctx);
        }

        private static bool IsVerbatimSafePart(SqlArgumentBase partArgument)
        {
            // Only a plain SqlArgument holding a single-name expression can pass, so a quoted
            // string or any other expression given as the part returns false.
            return partArgument is SqlArgument a
                && a.Expr is SqlSingleNameExpr sn
                && VerbatimSafeParts.Contains(sn.GetName(NameFormat.CaseInsensitive));
        }
    }
}
