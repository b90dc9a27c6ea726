/*
 * Rewrites COALESCE calls whose arguments mix types in two specific ways. IsApplicable resolves
 * one type per argument into the local context's Symbols list. It accepts the call when some
 * numeric type and Time both appear, or when Date and Timestamptz both appear, at any positions.
 * NewNode walks the arguments in step with that list, wraps each numeric argument in TO_VARCHAR
 * and each Timestamptz argument in TO_DATE, and leaves the rest as they are. The list is the only
 * state carried from the test to the rewrite, so its entries must stay aligned one-to-one with the
 * arguments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class that replaces a COALESCE for T12 to the Snow equivalent.
    /// Raw conversion: COALESCE(numeric_arg1, numeric_arg2, ...) as COALESCE(
    /// TO_VARCHAR(numeric_arg1, 'NUMERIC_ARG1_FORMAT'), TO_VARCHAR(numeric_arg2, 'NUMERIC_ARG2_FORMAT'), ...).
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCoalesceFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext, CoalesceContext>
    {
        /// <summary>
        /// This shared set defines what counts as numeric for both the applicability test and the
        /// TO_VARCHAR wrapping, so changing it changes both.
        /// </summary>
        private static HashSet<SqlType> numericTypes = new() { SqlType.Numeric, SqlType.Real, SqlType.Double, SqlType.Bigint, SqlType.BinaryType,
                                                               SqlType.FloatType, SqlType.Integer, SqlType.Smallint, SqlType.Tinyint};
        protected override object SelectionKey => "COALESCE";

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context, out CoalesceContext localCtx)
        {
            var numericFirst = false;
            var timeFirst = false;
            var dateFirst = false;
            var hasTimestampTimeZoneSecond = false;
            localCtx = default;
            // ObtainArgumentSymbols fills this same list instance, so its entries are visible
            // through localCtx afterwards.
            localCtx.Symbols = new List<SqlType>();

            if (FunctionArgumentUtils.GetFunctionName(node, NameFormat.Snow).Equals(CastTypeToFormat.CoalesceFunctionName, StringComparison.OrdinalIgnoreCase))
            {
                ObtainArgumentSymbols(node, context, localCtx);
                numericFirst = numericTypes.Overlaps(localCtx.Symbols);
                timeFirst = localCtx.Symbols.Contains(SqlType.Time);
                dateFirst = localCtx.Symbols.Contains(SqlType.Date);
                hasTimestampTimeZoneSecond = localCtx.Symbols.Contains(SqlType.Timestamptz);
            }

            // Despite the variable names, position is not checked. Example: COALESCE(d, ts), with
            // d a Date and ts a Timestamptz, qualifies and becomes COALESCE(d, TO_DATE(ts)).
            return (numericFirst && timeFirst) || (dateFirst && hasTimestampTimeZoneSecond);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx, ref CoalesceContext localCtx)
        {
            var functionArgs = node.ArgumentList.Arguments;
            var newArgs = new List<SqlArgumentBase>();
            var iteration = 0;

            foreach (var argument in functionArgs)
            {
                // Indexing relies on one Symbols entry per argument in the same order, which
                // ObtainArgumentSymbols keeps by adding UnknownType for any argument it cannot
                // resolve.
                SqlType type = localCtx.Symbols[iteration++];
                if (numericTypes.Contains(type))
                {
                    var toVarcharArguments = GetToVarcharArguments(argument);
                    newArgs.Add(Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("TO_VARCHAR"), Sql.ArgumentList(toVarcharArguments))));
                }
                else if (type == SqlType.Timestamptz)
                {
                    var toDateArguments = new List<SqlArgumentBase>() { argument };
                    newArgs.Add(Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("TO_DATE"), Sql.ArgumentList(toDateArguments))));
                }
                else
                {
                    newArgs.Add(argument);
                }
            }

            return Sql.FunctionExpr(node.Name, Sql.ArgumentList(newArgs));
        }

        private List<SqlArgumentBase> GetToVarcharArguments(SqlArgumentBase numericArgument)
        {
            var args = new List<SqlArgumentBase>();

            if (FunctionArgumentUtils.GetExpression(numericArgument) is SqlCastSpecification castSpecification)
            {
                // A cast is unwrapped: its target type is dropped and only the operand is
                // formatted, with the T12 number format converted to the Snow one.
                var expression = CastSpecificationUtils.ObtainCastOperandExpr(castSpecification);
                var castFormat = CastSpecificationUtils.ObtainCastFormat(castSpecification);
                var snowFormat = NumberFormatConvertUtils.Instance.ConvertNumberFormat(castFormat);

                args.Add(Sql.Argument(expression));

                // The format is passed for every operand except a NULL literal; a NULL literal, or a
                // cast without FORMAT, gets TO_VARCHAR with one argument.
                if (!string.IsNullOrEmpty(castFormat) && !(expression is SqlLiteralExpr literal && literal.Literal.Text.Equals("NULL", StringComparison.InvariantCultureIgnoreCase)))
                {
                    args.Add(Sql.Argument(Sql.LiteralExpr(snowFormat)));
                }
            }
            else
            {
                // A numeric argument that is not a cast is passed through, which gives TO_VARCHAR
                // a single argument.
                args.Add(numericArgument);
            }

            return args;
        }

        private void ObtainArgumentSymbols(SqlFunctionExpr node, T12ToSnowReplacerContext ctx, CoalesceContext localCtx)
        {
            SqlSymbolType outputSymbol;
            foreach (var argument in node.ArgumentList.Arguments)
            {
                var expr = FunctionArgumentUtils.GetExpression(argument);

                // Only one level of unary negation is removed, so -col is typed as col.
                if (expr is SqlNegate unary)
                {
                    expr = unary.Expr;
                }

                // The type solver looks up names through the symbol resolver, and a null result is
                // recorded as UnknownType rather than skipped.
                if ((outputSymbol = ctx.TypeSolver.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key))) is not null)
                {
                    localCtx.Symbols.Add(outputSymbol.Value);
                }
                else
                {
                    localCtx.Symbols.Add(SqlType.UnknownType);
                }
            }
        }
    }
}
