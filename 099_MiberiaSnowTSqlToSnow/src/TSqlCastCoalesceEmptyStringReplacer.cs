using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Handles COALESCE and NVL calls whose last argument is the empty string:
    ///   COALESCE(x, '')   →   COALESCE(x, 0)
    ///   NVL(x, '')        →   NVL(x, 0)
    /// when another argument is numeric or the call sits inside a CAST to a numeric type.
    /// </summary>
    [Export("Sy->Snow", typeof( IExtensibleAstDelegate ))]
    [Export("TSql->Snow", typeof( IExtensibleAstDelegate ))]
    public class TSqlCastCoalesceEmptyStringReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.FUNCTION_CALLS;

        private const string EmptyStringLiteral = "''";
        private const int ZeroValue = 0;

        /// <summary>
        /// The lookup runs only on these two function names, so ISNULL and IFNULL are never
        /// rewritten here.
        /// </summary>
        protected override object[] GetSelectionKeys() => new object[] { "COALESCE", "NVL" };

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // At least two arguments are required, so the last argument is always a fallback and
            // never the value being tested.
            return node.ArgumentList.Arguments.Count >= 2
                && HasEmptyStringAsLastArgument(node)
                && (HasNumericArgument(node, context) || IsInsideNumericCast(context));
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            return ReplaceEmptyStringWithZero(node);
        }

        private bool HasEmptyStringAsLastArgument(SqlFunctionExpr functionExpr)
        {
            // Check if the last argument is the empty string literal ''
            var lastArg = FunctionArgumentUtils.GetExpression(functionExpr.ArgumentList.Arguments.Last);

            if (lastArg is not SqlLiteralExpr literalExpr)
                return false;

            // The check is against the raw token text, so it must be exactly two quotes. A literal
            // such as ' ' or N'' does not match.
            return literalExpr.Literal.Text.Equals(EmptyStringLiteral, StringComparison.OrdinalIgnoreCase);
        }

        private bool HasNumericArgument(SqlFunctionExpr functionExpr, TSqlToSnowContext context)
        {
            // Check if any argument (except the last one, which is '') has a numeric type
            var arguments = functionExpr.ArgumentList.Arguments;

            // Skip the last argument (empty string literal) and check others
            for (int i = 0; i < arguments.Count - 1; i++)
            {
                var argExpr = FunctionArgumentUtils.GetExpression(arguments[i]);

                // Use TSqlTypeSolver to determine the type of the argument
                // We need a ResolveFunction delegate - use the context's symbol resolver
                var type = TSqlTypeSolver.Instance.GetType(argExpr, (key) => context.SymbolResolver.GetSymbol(key), null);

                if (type != null && context.Mappings.NumericTypes.Contains(type.Value))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsInsideNumericCast(TSqlToSnowContext context)
        {
            // Find the nearest CAST specification in the parent chain
            var castSpec = context.GetParents().FirstOfType<SqlCastSpecification>(context);
            if (castSpec == null)
                return false;

            // Get the target data type
            var targetDataType = GetCastTargetDataType(castSpec);
            if (targetDataType == null)
                return false;

            // Check if the data type is a numeric type
            return IsDataTypeNumeric(targetDataType, context);
        }

        private SqlDataType GetCastTargetDataType(SqlCastSpecification castSpec)
        {
            // Cast targets of any other kind give null, and the caller treats null as not numeric.
            if (castSpec.Target is SqlCastTargetType castTargetType)
            {
                return castTargetType.TypeTarget;
            }
            return null;
        }

        private bool IsDataTypeNumeric(SqlDataType dataType, TSqlToSnowContext context)
        {
            // Only simple data types are judged numeric, and every other data type shape returns
            // false.
            if (dataType is SqlSimpleDataType simpleType)
            {
                return context.Mappings.NumericTypes.Contains(simpleType.Value);
            }

            // For other data types, assume they're not numeric for this fix
            return false;
        }

        private SqlFunctionExpr ReplaceEmptyStringWithZero(SqlFunctionExpr functionExpr)
        {
            var arguments = functionExpr.ArgumentList.Arguments;
            var newArgs = new List<SqlArgumentBase>();

            // Copy all arguments except the last one
            for (int i = 0; i < arguments.Count - 1; i++)
            {
                // The earlier arguments are reused as they are, without copying, so the new call
                // shares those subtrees.
                newArgs.Add(arguments[i]);
            }

            // Create a new zero literal for the last argument
            var zeroLiteral = Sql.LiteralExpr(Sql.Literal((LiteralValue)ZeroValue));

            // Add the new zero literal as the last argument
            newArgs.Add(Sql.Argument(zeroLiteral));

            // Create new function expression preserving the original function name
            return Sql.FunctionExpr(functionExpr.Name, Sql.ArgumentList(newArgs));
        }
    }
}
