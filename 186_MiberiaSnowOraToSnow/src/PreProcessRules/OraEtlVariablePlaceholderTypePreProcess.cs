/*
 * Gives SQL expressions a type derived from the ETL variable placeholder types declared on the
 * item root, and stores it as a decoration on each expression. A composite expression reads the
 * decorations already stored on its parts: the inner expression of a parenthesis, the operands of
 * a binary operation, or TRUNC's first argument. It therefore gets a type only if those parts were
 * decorated before it.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Adds typing metadata from the declared ETL variable placeholder types to SQL
    /// expressions: placeholder names, parenthesized expressions, plus/minus operations
    /// and TRUNC over integer or numeric values.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraEtlVariablePlaceholderTypePreProcess
        : BaseSearchAstDelegate<SqlExpr, OraPreprocessContext>
    {
        protected override void Visit(SqlExpr node, OraPreprocessContext ctx)
        {
            // The declared map is read again on every visit; if it is null, nothing is decorated
            // and traversal still continues.
            var declaredTypes = AssessmentDecorations.GetEtlVariablePlaceholderTypes(ctx.ItemInstance.Root, ctx.ItemInstance);
            if (declaredTypes is not null &&
                ResolveType(node, declaredTypes, ctx) is SqlType sqlType)
            {
                AssessmentDecorations.SetEtlVariablePlaceholderExpressionType(node, ctx.ItemInstance, sqlType);
            }

            base.Visit(node, ctx);
        }

        private static SqlType? ResolveType(
            SqlExpr node,
            System.Collections.Generic.Dictionary<string, int> declaredTypes,
            OraPreprocessContext ctx)
        {
            switch (node)
            {
                case SqlSingleNameExpr singleName when declaredTypes.TryGetValue(singleName.GetName(), out var directType):
                    // The map stores each type as an int, which is cast back to the SqlType enum.
                    return (SqlType)directType;

                // Only a parenthesis around exactly one expression passes that expression's type
                // through.
                case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                    return AssessmentDecorations.GetEtlVariablePlaceholderExpressionType(parenthesized.Expr.First, ctx.ItemInstance);

                case SqlBinaryOperation operation:
                    return ResolveOperationType(operation, ctx);

                // TRUNC keeps only Integer or Numeric argument types; with any other type, or no
                // first argument, control falls to the break and the result is null.
                case SqlFunctionExpr { Name: SqlExprName functionName } functionExpr
                    when functionName.GetName().Equals("TRUNC", StringComparison.OrdinalIgnoreCase):
                    var firstArg = FunctionArgumentUtils.GetArgumentAt(functionExpr, 0);
                    var firstArgType = firstArg is null
                        ? null
                        : AssessmentDecorations.GetEtlVariablePlaceholderExpressionType(
                            FunctionArgumentUtils.GetExpression(firstArg), ctx.ItemInstance);
                    if (firstArgType is SqlType.Integer or SqlType.Numeric)
                        return firstArgType;
                    break;
            }

            return null;
        }

        private static SqlType? ResolveOperationType(SqlBinaryOperation operation, OraPreprocessContext ctx)
        {
            var leftPlaceholderType = AssessmentDecorations.GetEtlVariablePlaceholderExpressionType(operation.Left, ctx.ItemInstance);
            var rightPlaceholderType = AssessmentDecorations.GetEtlVariablePlaceholderExpressionType(operation.Right, ctx.ItemInstance);
            // At least one operand must carry a placeholder type, so a plain 1 + 2 gets no type
            // here.
            if (!leftPlaceholderType.HasValue && !rightPlaceholderType.HasValue)
                return null;

            // For example, if X is declared Integer, then in X + 1 the left operand uses the
            // declared type. The right operand comes from the Oracle type solver, and the plus
            // resolver decides the result.
            var leftType = ResolveOperandType(operation.Left, leftPlaceholderType, ctx);
            var rightType = ResolveOperandType(operation.Right, rightPlaceholderType, ctx);
            if (leftType is null || rightType is null)
                return null;

            // Binary operations other than plus and minus give no type.
            SqlSymbolType? resultType = operation switch
            {
                SqlPlus => OraBinaryOperationTypeResolver.Instance.ResolvePlusOperationType(leftType, rightType),
                SqlMinus => OraBinaryOperationTypeResolver.Instance.ResolveMinusOperationType(leftType, rightType),
                _ => null
            };

            return resultType?.Value;
        }

        private static SqlSymbolType ResolveOperandType(
            SqlExpr operand,
            SqlType? placeholderType,
            OraPreprocessContext ctx)
        {
            // A placeholder type is wrapped with its enum name as the type name; other operands
            // are resolved through the context's symbol resolver.
            return placeholderType is { } sqlType
                ? new SqlSymbolType(sqlType, sqlType.ToString(), null)
                : OraTypeSolver.Instance.GetType(operand, key => ctx.SymbolResolver.GetSymbol(key), null, false);
        }
    }
}
