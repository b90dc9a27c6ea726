using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Single-replacer signature shared by the BigQuery niladic clock functions
    /// <c>CURRENT_DATETIME</c> and <c>CURRENT_TIME</c>:
    /// zero-arg form lowers to UTC, one-arg form routes through <c>CONVERT_TIMEZONE</c>.
    /// Subclasses declare the BQ-side function name and the cast type to apply.
    /// </summary>
    public abstract class BQCurrentNiladicTimeFunctionReplacerBase
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected abstract IssueName TimezoneIssueName { get; }

        protected abstract SqlExpr BuildTypedCast(SqlExpr timezone);

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Calls with two or more arguments are not matched and stay unchanged.
            return node.ArgumentList.Arguments.Count <= 1;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Zero args reuse the same builder with a 'UTC' literal, so both forms produce the
            // same shape of expression.
            if (node.ArgumentList.Arguments.Count == 0)
            {
                // BigQuery zero-arg form: no timezone to convert from — value is already UTC.
                return BuildTypedCast(Sql.LiteralExpr((SqlLiteral)"UTC"));
            }

            SqlExpr timezone = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]);
            // When the argument yields no expression, the original node is returned unchanged and
            // no issue is added.
            if (timezone is null)
            {
                return node;
            }

            SqlExpr replacement = BuildTypedCast(timezone);
            // Only the timezone form is flagged, because converting from an arbitrary zone may not
            // match BigQuery.
            EwiProcessor.AddEwiDecoration(replacement, ctx, TimezoneIssueName);
            return replacement;
        }
    }
}
