using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Newtonsoft.Json;
namespace Miberia.Snow.T12ToSnow.Expressions
{
    /// <summary>
    /// DATE arithmetic with a fractional numeric offset:
    ///   dateExpr + 0.5
    ///   dateExpr - 0.25
    ///   0.5 + dateExpr
    /// The fractional offset is wrapped in TRUNC, so only whole days are added or subtracted.
    ///
    /// Fires ONLY when the operator is DATE +/- fractional numeric offset with the other
    /// operand a DATE. For MINUS the offset must be the right operand.
    /// Operations that are the operand of an EXTRACT are left untouched.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdDateArithmeticFractionalOffsetReplacer : TdSingleReplaceAstDelegate<SqlCalculationOperation, SqlExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Any base-class rejection is final; the operator, operand type and EXTRACT checks below
        /// only narrow it further.
        /// </summary>
        protected override bool IsApplicable(SqlCalculationOperation node, T12ToSnowReplacerContext context)
        {
            if (!base.IsApplicable(node, context))
                return false;

            if (node is not SqlPlus && node is not SqlMinus)
                return false;

            // MINUS is asymmetric: convert only when the FRACTIONAL offset is the RIGHT operand
            // (DATE - 0.5).
            if (node is SqlMinus)
            {
                // For MINUS only DATE - offset qualifies; offset - DATE is left as it is.
                if (!IsFractionalNumericOffset(node.Right, context))
                    return false;

                if (!IsDateExpression(node.Left, context))
                    return false;

                // An EXTRACT operand is left unconverted even when the arithmetic matches.
                return !IsOperandOfExtract(context);
            }

            // PLUS: the fractional offset may be either operand (DATE + 0.5 / 0.5 + DATE)
            if (!IsFractionalNumericOffset(node.Right, context) || !IsDateExpression(node.Left, context))
            {
                // This is reached only when DATE + offset did not match, so the mirrored order
                // offset + DATE is tried next.
                if (!IsFractionalNumericOffset(node.Left, context) || !IsDateExpression(node.Right, context))
                    return false;
            }

            return !IsOperandOfExtract(context);
        }

        protected override SqlExpr NewNode(SqlCalculationOperation node, T12ToSnowReplacerContext ctx)
        {
            // The right operand is tested first, so the right one is truncated whenever it
            // qualifies, even if the left one would qualify too. For DATE + 0.5 the 0.5 is
            // wrapped; for 0.5 + DATE the left is wrapped.
            bool fractionalIsLeft = IsFractionalNumericOffset(node.Right, ctx);
            var fractionalOperand = fractionalIsLeft
                ? node.Right
                : node.Left;

            var sqlEmit = SqlEmit.Instance;

            // TRUNC(offsetExpr): only the whole-day part of the offset is kept
            var truncOperand = CommonUtils.EmitSqlExprName("TRUNC");

            var truncArgument = sqlEmit.Argument(
                fractionalOperand,
                default(bool?),
                default(Comments));

            var truncArgumentList = sqlEmit.ArgumentList(
                (Sequence<SqlArgumentBase, SqlComma>)new System.Collections.Generic.List<SqlArgumentBase> { truncArgument },
                default(Comments));

            var truncExpr = sqlEmit.FunctionExpr(truncOperand, truncArgumentList);

            // Only the operand chosen above is replaced by TRUNC(offset); the other argument to
            // Copy is null.
            return fractionalIsLeft
                ? node.Copy(null, truncExpr, ctx)
                : node.Copy(truncExpr, null, ctx);
        }

        /// <summary>
        /// True when the operation (possibly parenthesized) is the FROM operand of an
        /// enclosing EXTRACT function call.
        /// </summary>
        private static bool IsOperandOfExtract(T12ToSnowReplacerContext context)
        {
            // Parents are walked from the nearest outward. Parentheses are skipped until the FROM
            // argument wrapper is found; any other node first means the operation is not an
            // EXTRACT operand.
            bool pastOperand = false;
            foreach (var parent in context.GetParents())
            {
                if (!pastOperand)
                {
                    if (parent is SqlParenthesizedExpr)
                    {
                        continue;
                    }
                    if (parent is SqlFromExprPostArgument)
                    {
                        pastOperand = true;
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }

                // The first function found above the FROM argument decides the result; outer
                // functions are not inspected.
                if (parent is SqlFunctionExpr fn)
                {
                    var fnName = fn.GetName()?.GetName(NameFormat.Simple);
                    return "EXTRACT".Equals(fnName, StringComparison.OrdinalIgnoreCase);
                }
            }
            // Also reached when no parent exists or no function encloses the FROM argument.
            return false;
        }

        /// <summary>
        /// True when the type solver resolves the expression to a DATE type.
        /// </summary>
        private static bool IsDateExpression(SqlExpr expr, T12ToSnowReplacerContext context)
        {
            var typeSolver = TdTypeSolver.Instance;
            var dataType = typeSolver.GetType(expr, key => context.SymbolResolver.GetSymbol(key));
            // An unresolved type counts as not DATE, so the rule does not fire.
            return dataType != null && dataType.Value == SqlType.Date;
        }

        /// <summary>
        /// Detects a fractional numeric offset: a numeric literal whose value has a
        /// non-zero fractional part (0.5, 0.25), or a non-literal expression typed as
        /// DECIMAL or FLOAT.
        /// </summary>
        private static bool IsFractionalNumericOffset(SqlExpr expr, T12ToSnowReplacerContext context)
        {
            // Pattern 1: numeric literal
            if (expr is SqlSignedNumericLiteral literal)
            {
                var text = literal.Literal.Text;
                // Parsing is culture-invariant, so "0.5" parses the same under every locale. A
                // literal such as 2.0 equals its truncation and is not treated as fractional. Text
                // that fails to parse returns false here, without falling through to the type
                // check below.
                return decimal.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value)
                    && value != Math.Truncate(value);
            }

            // Pattern 2: typed as DECIMAL or FLOAT
            var typeSolver = TdTypeSolver.Instance;
            var dataType = typeSolver.GetType(expr, key => context.SymbolResolver.GetSymbol(key));
            // A non-literal typed DECIMAL or FLOAT counts as fractional even when its runtime
            // value is whole.
            return dataType != null && (dataType.Value == SqlType.Decimal || dataType.Value == SqlType.Float);
        }
    }
}
