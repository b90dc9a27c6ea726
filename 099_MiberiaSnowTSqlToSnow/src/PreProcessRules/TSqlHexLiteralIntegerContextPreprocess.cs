/*
 * Records an integer width on each hex literal, taken from the type its surrounding expression
 * gives it. The ancestors are walked, skipping argument, argument-list, cast-operand and
 * local-variable-assign wrappers. The first other ancestor decides the type: the other operand of
 * a comparison or arithmetic operation, the target of a CAST or two-argument CONVERT, or the
 * variable of a single-variable DECLARE or plain SET. Any other ancestor yields no type. A width
 * is stored only when it is nonzero.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlHexLiteralIntegerContextPreprocess
        : BaseSearchAstDelegate<SqlLiteralExpr, TSqlPreProcessContext>
    {
        /// <summary>
        /// CONVERT is recognized only with exactly two arguments, where the literal must be the
        /// argument at index 1.
        /// </summary>
        private const int ConvertArgumentCount = 2;
        /// <summary>
        /// In comparisons with a variable or parameter, a positive width below this value is
        /// promoted to Integer.
        /// </summary>
        private const int IntegerWidthOfInt = 4;
        private const int ConvertValueArgumentIndex = 1;

        protected override void Visit(SqlLiteralExpr node, TSqlPreProcessContext ctx)
        {
            if (!TSqlHexIntegerLiteral.IsHexLiteral(node))
            {
                return;
            }

            int width = TSqlHexIntegerLiteral.GetIntegerWidth(GetIntegerTargetType(node, ctx));

            // A width of 0 leaves the literal without the width decoration.
            if (width != 0)
            {
                node.SetHexLiteralIntegerWidth(ctx.ItemInstance, width);
            }
        }

        private static SqlSymbolType GetIntegerTargetType(SqlLiteralExpr literal, TSqlPreProcessContext ctx)
        {
            Func<Miberia.Common.SymbolTable.Interfaces.ISymbolKey, Miberia.Common.SymbolTable.Interfaces.ISymbol> getSymbol =
                key => ctx.SymbolResolver.GetSymbol(key);

            // Wrapper nodes are passed over; the first non-wrapper ancestor either gives a type or
            // ends the search with null.
            foreach (var parent in ctx.GetParents())
            {
                if (parent is SqlArgument or SqlArgumentList or SqlCastOperand
                    or SqlLocalVariableAssignExpression)
                {
                    continue;
                }

                if (parent is SqlBinaryOperation operation && ConvertsBinaryOperand(operation))
                {
                    return GetOtherOperandType(operation, literal, getSymbol);
                }

                // The literal must be the cast operand itself, not a part of a larger operand
                // expression.
                if (parent is SqlCastSpecification cast && cast.CastOperand.Operand.HasValue1 && cast.CastOperand.Operand.Value1 == literal)
                {
                    return TSqlTypeSolver.Instance.GetType(cast, getSymbol);
                }

                if (parent is SqlFunctionExpr convert && IsConvertOf(convert, literal))
                {
                    return TSqlTypeSolver.Instance.GetType(convert, getSymbol);
                }

                // Only a declaration of exactly one variable whose assigned value is the literal
                // itself qualifies.
                if (parent is TSqlLocalVariableDeclare { VariablesNames.Names.Count: 1 } declare
                    && declare.AssignExpression is { HasValue: true } assign
                    && assign.Value.Value == literal)
                {
                    return TSqlTypeSolver.Instance.GetTypeByName(declare.VariablesNames.Names.First, getSymbol);
                }

                if (parent is TSqlSetLocalVariableStatement set && IsPlainAssignmentOf(set, literal))
                {
                    return TSqlTypeSolver.Instance.GetTypeByName(set.VariableName, getSymbol);
                }

                return null;
            }

            return null;
        }

        private static bool ConvertsBinaryOperand(SqlBinaryOperation operation)
        {
            return IsComparison(operation)
                || operation is SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod;
        }

        private static SqlSymbolType GetOtherOperandType(
            SqlBinaryOperation operation,
            SqlLiteralExpr literal,
            Func<Miberia.Common.SymbolTable.Interfaces.ISymbolKey, Miberia.Common.SymbolTable.Interfaces.ISymbol> getSymbol)
        {
            SqlExpr other;
            // If the literal is neither direct operand, for example because it sits deeper under
            // this operation, no type is given.
            if (operation.Left == literal)
            {
                other = operation.Right;
            }
            else if (operation.Right == literal)
            {
                other = operation.Left;
            }
            else
            {
                return null;
            }

            // A plain decimal int literal short-circuits to Integer. For example, "255" gives
            // Integer, while "3000000000" fails int parsing and falls through to the type solver.
            if (IsIntLiteral(other))
            {
                return SqlPredefinedTypes.Integer;
            }

            var type = TSqlTypeSolver.Instance.GetType(other, getSymbol);

            // Comparisons against @-names are widened. For example, a variable of width 2 yields
            // Integer, while width 8 keeps the solved type.
            if (IsComparison(operation) && IsVariableOrParameter(other))
            {
                int width = TSqlHexIntegerLiteral.GetIntegerWidth(type);

                if (width > 0 && width < IntegerWidthOfInt)
                {
                    return SqlPredefinedTypes.Integer;
                }
            }

            return type;
        }

        private static bool IsComparison(SqlBinaryOperation operation)
        {
            return operation is SqlEql or SqlNotEq or SqlDifferent or SqlGt or SqlGtEq or SqlLt or SqlLtEq;
        }

        private static bool IsVariableOrParameter(SqlExpr operand)
        {
            return operand is ISqlName name && name.GetName().StartsWith('@');
        }

        private static bool IsIntLiteral(SqlExpr operand)
        {
            if (operand is SqlLiteralExpr { Literal: { } literal } && literal.Kind == LiteralKind.Integer)
            {
                string text = literal.Text;

                // A negative index means every character is an ASCII digit, so signs, spaces and
                // hex prefixes are rejected before parsing.
                if (text is { Length: > 0 } && text.AsSpan().IndexOfAnyExceptInRange('0', '9') < 0)
                {
                    return int.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, out _);
                }
            }

            return false;
        }

        private static bool IsConvertOf(SqlFunctionExpr function, SqlLiteralExpr literal)
        {
            return TSqlFunctionIdentity.HasDirectAsciiName(function, "CONVERT")
                && function.ArgumentList.Arguments.Count == ConvertArgumentCount
                && function.ArgumentList.Arguments[ConvertValueArgumentIndex] is SqlArgument { Expr: var expr }
                && expr == literal;
        }

        private static bool IsPlainAssignmentOf(TSqlSetLocalVariableStatement set, SqlLiteralExpr literal)
        {
            // Only the plain assignment operator counts; any other operator kind returns false.
            return set.Expr is { HasValue: true } expr
                && expr.Value == literal
                && set.Operator is { HasValue: true } op
                && op.Value.Kind == Miberia.Transact.Sql.Ast.Operator.Assignment;
        }
    }
}
