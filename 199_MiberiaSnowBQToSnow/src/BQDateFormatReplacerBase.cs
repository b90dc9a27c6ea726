using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Base class for date formatting replacers that handle BigQuery format transformations.
    /// Validates that the call has two arguments and either a date-typed value or a non-literal format.
    /// </summary>
    public abstract class BQDateFormatReplacerBase
        : BaseFormatTypeReplacer<BQToSnowContext>
    {
        /// <summary>
        /// The format string comes first and the value last, so the call must have exactly two
        /// arguments.
        /// </summary>
        private const int ArgumentsListSize = 2;

        protected override string FormatParameter => "format_string";

        protected override bool ValidateFunctionCondition(
            SqlFunctionExpr node,
            BQToSnowContext ctx)
        {
            // Both checks must pass: the arity is fixed, and either the value is datetime-typed or
            // the format is not a literal.
            return HasTwoArguments(node) && IsLiteralFormatForDateTime(node, ctx);
        }

        protected override SqlArgumentBase GetFormatArgument(Sequence<SqlArgumentBase, SqlComma> arguments)
        {
            return arguments.First;
        }

        protected override IToCharFormatTransformationsInformationProvider GetCharFormatTransformationsInformationProvider()
        {
            return new BQToCharDateFormatInformationProvider();
        }

        protected override SqlArgumentBase GetExpressionValueArgument(Sequence<SqlArgumentBase, SqlComma> arguments)
        {
            return arguments.Last;
        }

        /// <summary>
        /// Check if the argument data type is one of the mapped datetime types.
        /// </summary>
        /// <param name="node">The SqlFunctionExpr node being analyzed.</param>
        /// <param name="context">The context used for the analysis.</param>
        /// <returns>True if the argument's data type is one of the mapped datetime types.</returns>
        protected override bool CheckArgumentDataType(SqlFunctionExpr node, BQToSnowContext context)
        {
            // A value argument with no expression cannot be typed, so the datetime check fails.
            SqlExpr exp = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.Last);
            if (exp == null)
            {
                return false;
            }

            // The cast assumes BQTypeSolver returns a SqlSymbolType; an unresolved type is null
            // and fails the check.
            SqlSymbolType type = (SqlSymbolType)BQTypeSolver.Instance.GetType(exp, key => context.SymbolResolver.GetSymbol(key));
            return type != null && context.Mappings.DatetimeTypes.Contains(type.Value);
        }

        private bool IsLiteralFormatForDateTime(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // A non-literal format is accepted even when the value type is unknown.
            return CheckArgumentDataType(node, ctx) ||
                   IsFormatArgumentNonLiteral(node);
        }

        private bool HasTwoArguments(SqlFunctionExpr node)
        {
            return node.ArgumentList.Arguments.Count == ArgumentsListSize;
        }
    }
}
