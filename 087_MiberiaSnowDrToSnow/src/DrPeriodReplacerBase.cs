using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// Shared scaffolding for Druid period-based helpers that receive a value plus an
    /// ISO-8601 period literal. Each subclass implements <see cref="BuildResult"/> to attach
    /// its own logic. The base class owns the parse-and-dispatch contract.
    /// </summary>
    public abstract class DrPeriodReplacerBase
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        protected const int ValuePosition = 0;
        protected const int PeriodPosition = 1;

        /// <summary>
        /// The Druid function name this replacer handles.
        /// </summary>
        protected abstract string DruidFunction { get; }

        /// <summary>
        /// Builds the replacement node once the value expression, parsed count, and unit are
        /// known. The subclass decides what operation the result wraps.
        /// </summary>
        /// <param name="node">Original Druid function node.</param>
        /// <param name="ctx">Transpilation context (for EWI collection if needed).</param>
        /// <param name="valueExpr">First argument expression (e.g. timestamp).</param>
        /// <param name="periodCount">Parsed numeric count from the period literal.</param>
        /// <param name="snowflakeUnit">Snowflake date/time unit parsed from the period literal.</param>
        protected abstract SqlExpr BuildResult(
            SqlFunctionExpr node,
            DrToSnowContext ctx,
            SqlExpr valueExpr,
            int periodCount,
            string snowflakeUnit);

        /// <summary>
        /// Argument count required for this variant. Defaults to 2 (value + period).
        /// </summary>
        protected virtual int ExpectedArgumentCount => 2;

        protected override object SelectionKey => DruidFunction;

        protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context)
        {
            // Applicability checks the exact argument count, a literal period and a successful
            // period parse. NewNode relies on all three and does not recheck the count or the
            // literal type.
            return node.ArgumentList.Arguments.Count == ExpectedArgumentCount
                && node.ArgumentList.Arguments[PeriodPosition].GetExpression() is SqlLiteralExpr
                && DrTimePeriod.TryParse(
                    FunctionArgumentUtils.ExtractLiteralArgument(node, PeriodPosition),
                    out _, out _);
        }

        /// <summary>
        /// This is sealed so every subclass shares the same guard and parse order and only supplies
        /// BuildResult.
        /// </summary>
        protected sealed override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            var valueExpr = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[ValuePosition]);
            if (valueExpr == null)
                return node;

            // The return value is ignored because IsApplicable already showed that this same
            // literal parses. Running this path without that check would pass default count and
            // unit values.
            DrTimePeriod.TryParse(
                FunctionArgumentUtils.ExtractLiteralArgument(node, PeriodPosition),
                out int periodCount,
                out string snowflakeUnit);

            return BuildResult(node, ctx, valueExpr, periodCount, snowflakeUnit);
        }
    }
}
