/*
 * Rewrites two-argument DATEPART and DATENAME calls whose first argument names a time zone offset
 * or a sub-second part into Snowflake expressions, for both the TSql and Sy pipelines. The
 * selection keys limit candidates to those two function names, IsApplicable checks the argument
 * count and the interval text, and NewNode picks a builder from the interval set and the function
 * name. Each builder gets a fresh copy of the timestamp argument from CloneTimestamp for every
 * place it appears, so no source node is shared across the new tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Transforms TSql DATEPART/DATENAME calls that request the time zone
    /// offset or a fractional second component into Snowflake equivalents:
    ///   DATEPART(tzoffset / tz, x)     -&gt; EXTRACT(TIMEZONE_HOUR FROM x) * 60
    ///                                     + EXTRACT(TIMEZONE_MINUTE FROM x)
    ///   DATENAME(tzoffset / tz, x)     -&gt; TO_CHAR(x, 'TZH:TZM')
    ///   DATEPART(millisecond / ms, x)  -&gt; MOD(MOD(DATE_PART('epoch_millisecond', x), 1000) + 1000, 1000)
    ///   DATEPART(microsecond / mcs, x) -&gt; MOD(MOD(DATE_PART('epoch_microsecond', x), 1000000) + 1000000, 1000000)
    ///   DATENAME of a fractional second part wraps that result in TO_CHAR.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlTzOffsetFunctionReplacer :
        TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private const string TimezoneHour = "TIMEZONE_HOUR";
        private const string TimezoneMinute = "TIMEZONE_MINUTE";
        private const string TzOffsetFormat = "TZH:TZM";
        private const int MinutesPerHour = 60;
        /// <summary>
        /// Matching ignores case, so "TZ", "Tz" and "tz" all select the offset path; the same holds
        /// for the two sets below.
        /// </summary>
        private static readonly HashSet<string> TzOffsetParts = new(StringComparer.OrdinalIgnoreCase)
        {
            "tzoffset",
            "tz"
        };

        private static readonly HashSet<string> MillisecondParts = new(StringComparer.OrdinalIgnoreCase)
        {
            "millisecond",
            "ms"
        };

        private static readonly HashSet<string> MicrosecondParts = new(StringComparer.OrdinalIgnoreCase)
        {
            "microsecond",
            "mcs"
        };

        private const string EpochMillisecond = "epoch_millisecond";
        private const string EpochMicrosecond = "epoch_microsecond";
        /// <summary>
        /// Each modulo equals the number of units in one second, so the final MOD keeps only the
        /// fraction of the current second.
        /// </summary>
        private const int MsModulo = 1000;
        private const int McsModulo = 1000000;

        /// <summary>
        /// Only calls named DATEPART or DATENAME are offered to IsApplicable.
        /// </summary>
        protected override object[] GetSelectionKeys() => ["DATEPART", "DATENAME"];

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Calls with any other argument count are left unchanged, which also guarantees that
            // index 1 exists in CloneTimestamp.
            if (node.ArgumentList.Arguments.Count != 2)
            {
                return false;
            }

            // An unreadable first argument yields an empty string, which is in no set, so the call
            // is not rewritten.
            var interval = GetIntervalText(node);
            return TzOffsetParts.Contains(interval)
                || MillisecondParts.Contains(interval)
                || MicrosecondParts.Contains(interval);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var interval = GetIntervalText(node);
            // The name is compared unquoted and without case; any name other than DATENAME takes
            // the numeric DATEPART form.
            var isDateName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.Unquoted)
                .Equals("DATENAME", StringComparison.OrdinalIgnoreCase);

            if (TzOffsetParts.Contains(interval))
            {
                return isDateName ? BuildDateNameOffset(node, ctx) : BuildDatePartOffsetMinutes(node, ctx);
            }

            // Only millisecond and microsecond intervals get past IsApplicable to this point, so
            // any interval not in MillisecondParts is treated as microsecond.
            var epochPart    = MillisecondParts.Contains(interval) ? EpochMillisecond : EpochMicrosecond;
            var modulo       = MillisecondParts.Contains(interval) ? MsModulo : McsModulo;
            var component    = BuildSubSecondComponent(node, ctx, epochPart, modulo);
            if (!isDateName)
            {
                return component;
            }

            var args = new List<SqlArgumentBase>
            {
                Sql.Argument(component)
            };
            // TO_CHAR gets only the numeric component, so DATENAME returns the text of the same
            // number that DATEPART would return.
            return node.Copy(Sql.SingleNameExpr("TO_CHAR"), Sql.ArgumentList(args), ctx);
        }

        private static SqlExpr BuildDatePartOffsetMinutes(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // For an offset of +05:30, this yields 5 * 60 + 30 = 330 minutes.
            var hoursExtract   = BuildExtract(TimezoneHour,   CloneTimestamp(node, ctx));
            var minutesExtract = BuildExtract(TimezoneMinute, CloneTimestamp(node, ctx));
            return Sql.Plus(Sql.Mult(hoursExtract, Sql.SignedNumericLiteral(MinutesPerHour)), minutesExtract);
        }

        private SqlExpr BuildDateNameOffset(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var timestamp = CloneTimestamp(node, ctx);
            var args = new List<SqlArgumentBase>
            {
                Sql.Argument(timestamp),
                Sql.Argument(Sql.LiteralExpr(TzOffsetFormat))
            };
            var call = node.Copy(Sql.SingleNameExpr("TO_CHAR"), Sql.ArgumentList(args), ctx);
            // The TO_CHAR call carries an EWI issue at the cursor position, so the output marks
            // this conversion for review.
            EwiProcessor.AddEwiDecoration(call, ctx, IssueName.TzOffsetWithSecondsBase,
                CommentPos.Cursor);
            return call;
        }

        private static SqlExpr BuildSubSecondComponent(
            SqlFunctionExpr node, TSqlToSnowContext ctx, string epochPart, int modulo)
        {
            // MOD(MOD(DATE_PART(epochPart, x), modulo) + modulo, modulo) keeps
            // the component non-negative for instants before the epoch.
            var epochArgs  = new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(epochPart)),
                Sql.Argument(CloneTimestamp(node, ctx))
            };
            // A worked value for milliseconds: an epoch value of -1500 gives MOD -500, plus 1000
            // gives 500, and the final MOD gives 500. A value of 2250 gives 250, then 1250, then
            // 250.
            var epoch      = Sql.FunctionExpr(Sql.SingleNameExpr("DATE_PART"), Sql.ArgumentList(epochArgs));
            var divisor    = Sql.SignedNumericLiteral(modulo);
            var remainder  = Sql.FunctionExpr(Sql.SingleNameExpr("MOD"), Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(epoch),
                Sql.Argument(divisor)
            }));
            // The shift and the second MOD turn a negative remainder into its positive counterpart
            // and leave a non-negative one unchanged.
            var shifted    = Sql.Plus(remainder, Sql.SignedNumericLiteral(modulo));
            return Sql.FunctionExpr(Sql.SingleNameExpr("MOD"), Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(shifted),
                Sql.Argument(Sql.SignedNumericLiteral(modulo))
            }));
        }

        private static SqlExpr CloneTimestamp(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The whole argument list is copied and then only the second argument is used, so each
            // caller gets its own timestamp expression.
            var clonedArgs = node.ArgumentList.Copy(null, ctx);
            return FunctionArgumentUtils.GetExpression(clonedArgs.Arguments[1]);
        }

        private static string GetIntervalText(SqlFunctionExpr node)
        {
            var firstArg = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0);
            // A missing first argument and a null text both become an empty string, so the set
            // lookups never see null.
            return (firstArg is null ? null : FunctionArgumentUtils.GetArgumentText(firstArg)) ?? string.Empty;
        }

        private static SqlFunctionExpr BuildExtract(string timezonePart, SqlExpr timestamp)
        {
            List<ISqlPostArgument> postArgs =
            [
                Sql.FromExprPostArgument(timestamp),
            ];

            // The part name is the main argument and FROM timestamp is a post-argument, which
            // gives the form EXTRACT(TIMEZONE_HOUR FROM x).
            var compositeArg = Sql.CompositeArgument(null,
                Sql.Argument(Sql.SingleNameExpr(timezonePart)),
                postArgs.ToSeq());

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("EXTRACT"),
                Sql.ArgumentList(new List<SqlArgumentBase> { compositeArg }));
        }
    }
}
