/*
 * Marks INTERVAL literals that have a qualifier but no TO bound when they take part in date
 * arithmetic. EnterNodeLogic stamps the literal when its nearest non-parenthesized ancestor is an
 * addition or subtraction, or a multiplication that sits somewhere inside an addition or
 * subtraction with an operand that resolves to DATE, TIMESTAMP or TIMESTAMPTZ. The helpers walk
 * the ancestors, strip parentheses and resolve operand types through OraTypeSolver with the
 * context's symbol resolver.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraIntervalLiteralUnderBinaryPreProcess :
        BaseSearchAstDelegate<SqlIntervalLiteral, OraPreprocessContext>
    {
        // Only literals with a qualifier and no TO clause are stamped.
        protected override bool IsApplicable(SqlIntervalLiteral node, OraPreprocessContext ctx)
        {
            return node.IntervalQualifier.Value is { To.HasValue: false };
        }

        protected override void EnterNodeLogic(SqlIntervalLiteral node, OraPreprocessContext ctx)
        {
            // Parentheses are skipped, so in d + (INTERVAL '1' DAY) the + still counts as the
            // parent; with no non-parenthesized ancestor the result is null and neither branch
            // matches.
            var directParent = ctx.GetParents().FirstOrDefault(ctx, (_, n) => n is not SqlParenthesizedExpr);

            if (directParent is SqlBinaryOperation
                {
                    Operator.Kind: Miberia.AnsiSql.AST.Operator.Plus or Miberia.AnsiSql.AST.Operator.Minus
                })
            {
                // Direct parent: always needs the conversion (e.g. LENGTH(x) + INTERVAL ...)
                Decorations.SetDecorationIntervalLiteralUnderBinary(node, ctx.ItemInstance);
            }
            else if (directParent is SqlBinaryOperation { Operator: { Kind: Miberia.AnsiSql.AST.Operator.Multiply } }
                     && HasDateTimeAdditionOrSubtractionAncestor(ctx))
            {
                // For d + 3 * INTERVAL '1' DAY with d a DATE, the nearest parent is the * and the
                // enclosing + has a DATE operand, so the literal is stamped; 3 * INTERVAL '1' DAY
                // alone is not.
                Decorations.SetDecorationIntervalLiteralUnderBinary(node, ctx.ItemInstance);
            }

            base.EnterNodeLogic(node, ctx);
        }

        // Returns true when any enclosing +/− has at least one side whose
        // resolved type is DATE or TIMESTAMP.
        private static bool HasDateTimeAdditionOrSubtractionAncestor(OraPreprocessContext ctx)
        {
            // Every ancestor is examined, not only the nearest, so a qualifying +/− several levels
            // up still counts.
            foreach (var ancestor in ctx.GetParents())
            {
                if (ancestor is SqlParenthesizedExpr)
                    continue;

                if (ancestor is not SqlBinaryOperation
                    {
                        Operator.Kind: Miberia.AnsiSql.AST.Operator.Plus or Miberia.AnsiSql.AST.Operator.Minus
                    } op)
                    continue;

                // The right operand is resolved only when the left one is not a date type; an
                // unresolved type yields null, which IsDateTimeType rejects.
                var leftType = OraTypeSolver.Instance.GetType(
                        UnwrapParentheses(op.Left), key => ctx.SymbolResolver.GetSymbol(key))?.Value;
                if (IsDateTimeType(leftType))
                    return true;

                var rightType = OraTypeSolver.Instance.GetType(
                        UnwrapParentheses(op.Right), key => ctx.SymbolResolver.GetSymbol(key))?.Value;
                if (IsDateTimeType(rightType))
                    return true;
            }

            return false;
        }

        // Strip any number of wrapping parentheses so the type resolver sees
        // the innermost expression.
        private static SqlExpr UnwrapParentheses(SqlExpr expr)
        {
            while (expr is SqlParenthesizedExpr p)
                expr = p.Expr.First;
            return expr;
        }

        private static bool IsDateTimeType(SqlType? type)
            => type is SqlType.Date or SqlType.Timestamp or SqlType.Timestamptz;
    }
}
