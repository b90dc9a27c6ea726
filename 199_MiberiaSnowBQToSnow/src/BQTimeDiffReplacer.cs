/*
 * Rewrites a three-argument TIME_DIFF whose last argument is a bare name for a sub-day part into
 * DATEDIFF. The part moves to the first position as a literal, and the two time arguments swap
 * places. IsApplicable checks the shape and the part name. NewNode repeats the shape check before
 * building the new argument list on a copy of the node.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Rewrites BigQuery <c>TIME_DIFF(t1, t2, part)</c> to Snowflake <c>DATEDIFF(part, t2, t1)</c>.
    /// Arguments are swapped because BQ and Snowflake use opposite start/end ordering.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTimeDiffReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// Part names are compared ignoring case, so hour and HOUR both match; DAY and larger parts
        /// are absent, so such calls fail IsApplicable.
        /// </summary>
        private static readonly IReadOnlySet<string> SupportedParts =
            new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
            {
                "MICROSECOND", "MILLISECOND", "SECOND", "MINUTE", "HOUR"
            };

        protected override object SelectionKey => "TIME_DIFF";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != 3) return false;
            // The part must be a plain argument holding a single name; any other expression in
            // that slot fails the check.
            if (!(node.ArgumentList.Arguments.Last is SqlArgument lastArg)) return false;
            if (!(lastArg.Expr is SqlSingleNameExpr part)) return false;
            return SupportedParts.Contains(part.GetName(NameFormat.SimpleQualified));
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments;
            var startArg = args[0];
            var endArg = args[1];

            if (!(args.Last is SqlArgument lastArg && lastArg.Expr is SqlSingleNameExpr partExpr))
                return null;  // unreachable via IsApplicable, but satisfies null-check

            // The part name becomes a literal in first position, so TIME_DIFF(a, b, MINUTE)
            // becomes DATEDIFF(MINUTE, b, a).
            var partLiteral = partExpr.GetName(NameFormat.SimpleQualified);

            // Snowflake DATEDIFF(part, start, end) — opposite ordering to BQ TIME_DIFF(start, end, part)
            var swappedArgList = Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(Sql.LiteralExpr((SqlLiteral)partLiteral)),
                endArg,
                startArg
            });

            // The original start and end argument nodes are reused and only reordered behind the
            // part literal.
            return node.Copy(
                Sql.SingleNameExpr((SqlIdent)"DATEDIFF"),
                swappedArgList,
                ctx);
        }
    }
}
