using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using static Miberia.Snow.BQToSnow.BQDateWeekUtils;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Replaces BigQuery <c>DATE_DIFF(end, start, part)</c> with SQL expressions.
    /// </summary>
    /// <remarks>
    /// Supports:
    /// <list type="bullet">
    /// <item>Date parts with compatible Snowflake <c>DATEDIFF</c>.</item>
    /// <item>Named parts (<c>ISOWEEK</c>/<c>ISOYEAR</c>).</item>
    /// <item>Weekday anchored <c>WEEK(weekday)</c> parts.</item>
    /// </list>
    /// </remarks>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQDateDiffReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// Matches every <c>DATE_DIFF</c> invocation; <see cref="IsApplicable"/> filters the calls.
        /// </summary>
        protected override object SelectionKey => "DATE_DIFF";

        /// <summary>
        /// Accepts only <c>DATE_DIFF(end, start, part)</c> calls with 3 arguments
        /// whose part is a supported named part or a <c>WEEK(weekday)</c> expression.
        /// Anything else is left unchanged.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            // The end, start and part positions below are fixed, so any other arity is left for
            // other rewriters.
            if (node.ArgumentList.Arguments.Count != 3)
                return false;

            SqlArgumentBase lastArg = node.ArgumentList.Arguments.Last;
            // A part that is not a plain argument yields null, which matches neither branch and
            // rejects the call.
            SqlExpr part = lastArg is SqlArgument sa ? sa.Expr : null;
            if (part is SqlSingleNameExpr singleName)
                return SupportedNamedParts.Contains(singleName.GetName(NameFormat.Simple));
            // Only WEEK(weekday) forms that TryGetWeekdayOffset can resolve are accepted, so
            // NewNode never sees an unresolved function part.
            return part is SqlFunctionExpr fn && TryGetWeekdayOffset(fn, out _);
        }

        /// <summary>
        /// Emits the named-part synthesis, the <c>WEEK(weekday)</c> synthesis, or a plain
        /// <c>DATEDIFF</c> copy. Records the original node under
        /// <see cref="FunctionMigrationStatus.Renamed"/> so assessment token/function counts match
        /// the migrated body.
        /// </summary>
        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Status goes on the original node, not the working copy, so assessment counts refer
            // to source tokens.
            if (ctx.OriginalNode is SqlFunctionExpr original)
                AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Transformation);

            Sequence<SqlArgumentBase, SqlComma> args = node.ArgumentList.Arguments;
            // BigQuery lists end before start while DATEDIFF takes start before end, so the two
            // are swapped here.
            SqlArgumentBase startArg = args[1];
            SqlArgumentBase endArg = args[0];
            SqlArgumentBase lastArg = args.Last;
            SqlExpr part = lastArg is SqlArgument sa2 ? sa2.Expr : null;
            // Returning null leaves the node unreplaced; IsApplicable should already have excluded
            // this case.
            if (part == null)
                return null;

            switch (part)
            {
                // The function case must come first so a WEEK(weekday) part is never treated as a
                // single name.
                case SqlFunctionExpr functionPart when TryGetWeekdayOffset(functionPart, out int weekdayOffset):
                    return BuildWeekdayDiff(node, ctx, startArg, endArg, weekdayOffset);

                case SqlSingleNameExpr partNameExpr:
                    return BuildNamedPartDiff(node, ctx, partNameExpr.GetName(NameFormat.Simple), startArg, endArg);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Routes named parts to emulation helpers, otherwise copies the part name
        /// into a <c>DATEDIFF</c> call.
        /// </summary>
        private static SqlExpr BuildNamedPartDiff(
            SqlFunctionExpr node,
            BQToSnowContext ctx,
            string partName,
            SqlArgumentBase startArg,
            SqlArgumentBase endArg)
        {
            if (string.Equals(partName, "ISOWEEK", StringComparison.OrdinalIgnoreCase))
                return BuildIsoWeekDiff(node, ctx, startArg, endArg);
            if (string.Equals(partName, "ISOYEAR", StringComparison.OrdinalIgnoreCase))
                return BuildIsoYearDiff(startArg, endArg);
            // Parts other than ISOWEEK and ISOYEAR are assumed to share the same name in Snowflake
            // DATEDIFF.
            return CopyAsDatediff(node, ctx, partName, startArg, endArg);
        }

        /// <summary>
        /// Emulates BigQuery <c>ISOWEEK</c> by dividing day difference between
        /// Snowflake <c>DATE_TRUNC('WEEK', ...)</c> boundaries by 7. This matches
        /// BigQuery's truncate-then-divide semantics.
        /// </summary>
        private static SqlExpr BuildIsoWeekDiff(
            SqlFunctionExpr node,
            BQToSnowContext ctx,
            SqlArgumentBase startArg,
            SqlArgumentBase endArg)
        {
            // Both ends are truncated to their week start first, so the day difference is always a
            // multiple of 7.
            var truncatedStart = BQDateWeekUtils.BuildDateTrunc("WEEK", startArg);
            var truncatedEnd = BQDateWeekUtils.BuildDateTrunc("WEEK", endArg);

            SqlExpr dayDiff = CopyAsDatediff(
                node,
                ctx,
                "DAY",
                Sql.Argument(truncatedStart),
                Sql.Argument(truncatedEnd));

            // Because both boundaries are week starts, dividing by 7 gives whole weeks; for
            // example, 14 days between boundaries gives 2.
            return Sql.Div(dayDiff, Sql.SignedNumericLiteral(7));
        }

        /// <summary>
        /// Emulates BigQuery <c>ISOYEAR</c> via Snowflake <c>YEAROFWEEKISO(...)</c> subtraction.
        /// </summary>
        private static SqlExpr BuildIsoYearDiff(
            SqlArgumentBase startArg,
            SqlArgumentBase endArg)
        {
            // The ISO year numbers are subtracted directly; for example, ISO years 2021 and 2019
            // give 2 even if the dates are close together.
            return Sql.Minus(
                BQDateWeekUtils.FuncExpr("YEAROFWEEKISO", new[] { endArg }),
                BQDateWeekUtils.FuncExpr("YEAROFWEEKISO", new[] { startArg }));
        }

        /// <summary>
        /// Emulates BigQuery <c>WEEK(weekday)</c> using weekday-shifted Snowflake <c>DATE_TRUNC('WEEK', ...)</c>.
        /// </summary>
        private static SqlExpr BuildWeekdayDiff(
            SqlFunctionExpr node,
            BQToSnowContext ctx,
            SqlArgumentBase startArg,
            SqlArgumentBase endArg,
            int weekdayOffset)
        {
            // The offset moves the week start to the requested weekday before truncation, so both
            // ends snap to the same anchor.
            var truncatedStart = BQDateWeekUtils.BuildWeekTruncate(startArg, weekdayOffset);
            var truncatedEnd = BQDateWeekUtils.BuildWeekTruncate(endArg, weekdayOffset);

            SqlExpr dayDiff = CopyAsDatediff(
                node,
                ctx,
                "DAY",
                Sql.Argument(truncatedStart),
                Sql.Argument(truncatedEnd));

            return Sql.Div(dayDiff, Sql.SignedNumericLiteral(7));
        }

        /// <summary>Copies the original DATE_DIFF node with a specific date-part argument.</summary>
        private static SqlFunctionExpr CopyAsDatediff(
            SqlFunctionExpr node,
            BQToSnowContext ctx,
            string part,
            SqlArgumentBase startArg,
            SqlArgumentBase endArg)
        {
            // Copy keeps the original node's surrounding data while swapping in the DATEDIFF name
            // and the reordered arguments.
            return node.Copy(
                Sql.SingleNameExpr(Sql.Ident("DATEDIFF")),
                Sql.ArgumentList(new SqlArgumentBase[]
                {
                    Sql.Argument(Sql.LiteralExpr(part)),
                    startArg,
                    endArg
                }),
                ctx);
        }
    }
}
