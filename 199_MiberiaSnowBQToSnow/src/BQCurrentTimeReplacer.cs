/*
 * Rewrites CURRENT_TIME through the shared niladic base, supplying the issue name and a TIME cast
 * over the converted current timestamp. The cast builder is internal static so the bare
 * CURRENT_TIME name replacer can reuse it with a 'UTC' literal and produce the same output as the
 * call form.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Replaces BigQuery's <c>CURRENT_TIME(timezone)</c> with
    /// Snowflake <c>CONVERT_TIMEZONE('UTC', timezone, CURRENT_TIMESTAMP())::TIME</c>.
    /// <c>CURRENT_TIME()</c> (no timezone) is lowered to the same expression anchored at UTC.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQCurrentTimeReplacer : BQCurrentNiladicTimeFunctionReplacerBase
    {
        protected override object SelectionKey { get { return "CURRENT_TIME"; } }
        /// <summary>
        /// The base class attaches this issue only when a timezone argument was given.
        /// </summary>
        protected override IssueName TimezoneIssueName => IssueName.BqCurrentTimeTimezoneNotConvertible;

        protected override SqlExpr BuildTypedCast(SqlExpr timezone)
        {
            return BuildConvertTimezoneCast(timezone);
        }

        /// <summary>
        /// Static so it can be called without a replacer instance, as
        /// BQCurrentTimeSingleNameExprReplacer does.
        /// </summary>
        internal static SqlExpr BuildConvertTimezoneCast(SqlExpr timezone)
        {
            // Time(null, null) builds the TIME type without arguments, so the cast takes
            // Snowflake's default TIME precision.
            return Sql.ExplicitCast(
                BQConvertTimezoneUtils.BuildConvertTimezoneToCurrentTimestamp(timezone),
                Sql.DateTimeType(Sql.Time(null, null)));
        }
    }
}
