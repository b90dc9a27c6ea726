/*
 * Decorates a DEFAULT clause when its default expression contains a date subtraction that
 * OraSubtractionWithDatesReplacer judges to give a fractional day. Only SqlDefaultOptionExpression
 * values with a non-null expression are examined. The search tests each node before its children
 * and stops at the first match, resolving symbol keys through ctx.SymbolResolver whenever the
 * replacer asks for them.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Operators;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraFractionalDayColumnDefaultPreProcess : BaseSearchAstDelegate<OraDefaultClause, OraPreprocessContext>
    {
        protected override void Visit(OraDefaultClause node, OraPreprocessContext ctx)
        {
            var defaultOption = node.DefaultOption;
            if (defaultOption.Value is not SqlDefaultOptionExpression expressionOption)
            {
                return;
            }

            var expression = expressionOption.ValueExpression;
            if (expression is null || !ContainsFractionalDayDateSubtraction(expression, ctx))
            {
                return;
            }

            OraDecorations.SetDecorationFractionalDayColumnDefault(node, ctx.ItemInstance);
        }

        /// <summary>
        /// The callback dereferences ctx.SymbolResolver directly, so a resolver must be set when a
        /// matching default clause is visited.
        /// </summary>
        private static bool ContainsFractionalDayDateSubtraction(SqlExpr expression, OraPreprocessContext ctx) => AnyExpr(
            expression,
            expr => OraSubtractionWithDatesReplacer.IsFractionalDayDateSubtraction(
                expr,
                key => ctx.SymbolResolver.GetSymbol(key, null, CancellationToken.None)));

        private static bool AnyExpr(SqlExpr expr, Func<SqlExpr, bool> predicate)
        {
            if (expr is null)
            {
                return false;
            }

            // The node is tested before its children, so a match on an outer subtraction ends the
            // search without visiting its operands.
            if (predicate(expr))
            {
                return true;
            }

            // Only these node shapes are descended into; any other node type is tested itself, but
            // its children are not searched.
            switch (expr)
            {
                case SqlBinaryOperation binary:
                    return AnyExpr(binary.Left, predicate) || AnyExpr(binary.Right, predicate);
                // A parenthesized expression holds a list of children; each is searched in order
                // until one matches.
                case SqlParenthesizedExpr parenthesized:
                    foreach (var child in parenthesized.Expr)
                    {
                        if (AnyExpr(child, predicate))
                        {
                            return true;
                        }
                    }

                    return false;
                case SqlUnaryExpr unary:
                    return AnyExpr(unary.Expr, predicate);
                case SqlExplicitCast cast:
                    return AnyExpr(cast.Expr, predicate);
                case SqlArgument argument:
                    return AnyExpr(argument.Expr, predicate);
                case SqlFunctionExpr function:
                    return AnyArgument(function.ArgumentList, predicate);
                case OraTruncFunction truncFunction:
                    return AnyArgument(truncFunction.Arguments, predicate);
                default:
                    return false;
            }
        }

        /// <summary>
        /// A null argument list gives false, the same as an empty one.
        /// </summary>
        private static bool AnyArgument(SqlArgumentList? argumentList, Func<SqlExpr, bool> predicate)
        {
            if (argumentList is null)
            {
                return false;
            }

            foreach (var argument in argumentList.Arguments)
            {
                if (AnyExpr(argument, predicate))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
