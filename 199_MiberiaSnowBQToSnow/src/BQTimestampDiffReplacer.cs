/*
 * Rewrites a three-argument TIMESTAMP_DIFF to TIMESTAMPDIFF with all arguments reversed, so the
 * part comes first and the two timestamps swap. The original node's migration status is recorded
 * as Transformation before the rewrite. When the part is HOUR or DAY, or is not a bare name, the
 * TIMESTAMPDIFF call is passed with the part text to the TIMESTAMP_DIFF_UDF invocation that the
 * context's UDF manager returns.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// BQ TIMESTAMP_DIFF(ts1, ts2, part) maps to TIMESTAMPDIFF(part, ts2, ts1); for HOUR/DAY
    /// the result is wrapped in a UDF. The migration status is flagged as InProgress.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTimestampDiffReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "TIMESTAMP_DIFF";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 3;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            // Reversing all three arguments turns (ts1, ts2, part) into (part, ts2, ts1), which is
            // the TIMESTAMPDIFF order.
            var swappedArgs = node.ArgumentList.Arguments.Reverse();

            var ss = Sql.SingleNameExpr((SqlIdent)"TIMESTAMPDIFF");
            var function = Sql.FunctionExpr(ss, Sql.ArgumentList(swappedArgs.ToList()));
            var partString = string.Empty;
            if (node.ArgumentList.Arguments.Last is SqlArgument lastArg && lastArg.Expr is SqlSingleNameExpr part)
            {
                // Upper-casing makes the HOUR and DAY test case-insensitive; any other bare-name
                // part returns the plain TIMESTAMPDIFF call.
                partString = part.GetName(NameFormat.SimpleQualified).ToUpperInvariant();
                if (partString != "HOUR" && partString != "DAY") return function;
            }

            // This point is reached for HOUR, DAY, or a part that is not a bare name; in the last
            // case the part literal is built from the still-empty partString.
            var argDate = Sql.Argument(function);
            const string udfSuffix = "_UDF";
            return ctx.UdfManager.GetUdfInvocation(
                SelectionKey + udfSuffix,
                Sql.ArgumentList(new SqlArgumentBase[] { argDate, Sql.Argument(Sql.LiteralExpr((SqlLiteral)partString)) }),
                ctx);
        }
    }
}
