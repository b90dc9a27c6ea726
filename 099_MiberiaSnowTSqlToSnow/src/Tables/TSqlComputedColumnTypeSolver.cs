/*
 * Refines the base solver's typing of computed-column expressions through three overridden hooks.
 * A plus between two character operands becomes a VARCHAR sized to the sum of the operand lengths,
 * but only when the base result is null or a fixed-length character type. An ISNULL or COALESCE
 * operand counts as its longest simple argument. If any length is unknown, the result is unsized
 * VARCHAR. Decimal literals, including signed ones without an E part, become DECIMAL with
 * precision and scale counted from their digits; otherwise the base typing applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Tables
{
    public sealed class TSqlComputedColumnTypeSolver : TSqlTypeSolver
    {
        /// <summary>
        /// Both operands of a plus must be in this set before any length is measured.
        /// </summary>
        private static readonly HashSet<SqlType> CharacterTypes = new HashSet<SqlType>
        {
            SqlType.Text,
            SqlType.Varchar,
            SqlType.NVarchar,
            SqlType.Char,
            SqlType.NChar,
            SqlType.Character,
            SqlType.CharacterVarying,
            SqlType.CharacterLargeObject,
            SqlType.NCharVarying,
            SqlType.NationalCharacter,
            SqlType.NationalCharacterVarying,
        };

        /// <summary>
        /// A non-null base result outside this set is returned unchanged; these are widened to
        /// VARCHAR.
        /// </summary>
        private static readonly HashSet<SqlType> FixedLengthCharacterTypes = new HashSet<SqlType>
        {
            SqlType.Char,
            SqlType.NChar,
            SqlType.Character,
            SqlType.NationalCharacter,
        };

        /// <summary>
        /// Decimal literals needing more digits than this are typed by the base solver.
        /// </summary>
        private const long MaxNumericPrecision = 38;
        private const string EscapedQuote = "''";
        private const string Quote = "'";
        /// <summary>
        /// An empty string literal still counts as one character.
        /// </summary>
        private const long MinLiteralLength = 1;

        protected override SqlSymbolType ResolvePlusOperationType(
            SqlPlus sqlPlus,
            SqlSymbolType leftType,
            SqlSymbolType rightType,
            Func<ISymbolKey, ISymbol> getSymbol,
            LazySymbolSolverRecursionContext recursionContext)
        {
            // Computed first so it can be returned as-is whenever the length rules do not apply.
            var baseType = base.ResolvePlusOperationType(sqlPlus, leftType, rightType, getSymbol, recursionContext);

            if (!CharacterTypes.Contains(leftType.Value)
                || !CharacterTypes.Contains(rightType.Value)
                || (baseType != null && !FixedLengthCharacterTypes.Contains(baseType.Value)))
            {
                return baseType;
            }

            // If the literal texts are ab and c''d, the lengths are 2 and 3, giving VARCHAR(5).
            var leftLength = GetConcatenatedLength(sqlPlus.Left, leftType, getSymbol, recursionContext);
            var rightLength = GetConcatenatedLength(sqlPlus.Right, rightType, getSymbol, recursionContext);

            if (!leftLength.HasValue || !rightLength.HasValue)
            {
                // When either side's length is unknown, the result is VARCHAR with no size rather
                // than a guessed one.
                return SqlPredefinedTypes.Varchar;
            }

            return new SqlSymbolType(
                SqlPredefinedTypes.Varchar.Value,
                SqlPredefinedTypes.Varchar.Name,
                leftLength.Value + rightLength.Value,
                -1);
        }

        protected override SqlSymbolType GetLiteralExprType(
            SqlLiteralExpr expr,
            Func<ISymbolKey, ISymbol> getSymbol,
            LazySymbolSolverRecursionContext recursionContext)
        {
            // Only Decimal-kind literals whose text parses cleanly get a computed size.
            if (expr.Literal.Kind == LiteralKind.Decimal
                && TryGetDecimalLiteralSize(expr.Literal.Text, out var precision, out var scale))
            {
                return new SqlSymbolType(
                    SqlPredefinedTypes.Decimal.Value,
                    SqlPredefinedTypes.Decimal.Name,
                    precision,
                    scale);
            }

            return base.GetLiteralExprType(expr, getSymbol, recursionContext);
        }

        protected override SqlSymbolType GetSignedNumericLiteralType(SqlSignedNumericLiteral expr)
        {
            // Literals carrying an E part skip the digit count and use the base typing.
            if (expr is not TSqlSignedNumericELiteral { E: not null }
                && expr.Literal.Kind == LiteralKind.Decimal
                && TryGetDecimalLiteralSize(expr.Literal.Text, out var precision, out var scale))
            {
                return new SqlSymbolType(
                    SqlPredefinedTypes.Decimal.Value,
                    SqlPredefinedTypes.Decimal.Name,
                    precision,
                    scale);
            }

            return base.GetSignedNumericLiteralType(expr);
        }

        private long? GetConcatenatedLength(
            SqlExpr operand,
            SqlSymbolType operandType,
            Func<ISymbolKey, ISymbol> getSymbol,
            LazySymbolSolverRecursionContext recursionContext)
        {
            // Parentheses are stripped so that a wrapped call such as (ISNULL(a, b)) is still
            // recognized.
            var unwrapped = UnwrapParentheses(operand);

            if (unwrapped is SqlFunctionExpr function)
            {
                // The result of these functions can be as long as their longest argument, so that
                // length stands for the operand.
                if (TSqlFunctionIdentity.HasDirectAsciiName(function, "ISNULL")
                    || TSqlFunctionIdentity.HasDirectAsciiName(function, "COALESCE"))
                {
                    return GetLongestArgumentLength(function, getSymbol, recursionContext);
                }
            }

            return GetLeafLength(unwrapped, operandType);
        }

        private long? GetLongestArgumentLength(
            SqlFunctionExpr function,
            Func<ISymbolKey, ISymbol> getSymbol,
            LazySymbolSolverRecursionContext recursionContext)
        {
            long? result = null;

            foreach (var argument in function.ArgumentList.Arguments)
            {
                var expr = UnwrapParentheses(argument.GetExpr());
                // Any argument that is not a literal or a name makes the length unknown, and the
                // whole concatenation falls back to unsized VARCHAR.
                if (!(expr is SqlNLiteralExpr)
                    && !(expr is SqlLiteralExpr)
                    && !(expr is SqlExprName))
                {
                    return null;
                }

                var argumentType = GetTypeSafe(expr, recursionContext, getSymbol, false);
                // A non-character or unresolved argument type also makes the length unknown.
                if (argumentType == null || !CharacterTypes.Contains(argumentType.Value))
                {
                    return null;
                }

                var length = GetLeafLength(expr, argumentType);
                if (!length.HasValue)
                {
                    return null;
                }

                // For ISNULL(col, 'abc') with col sized 10, the result is max(10, 3) = 10; an
                // empty argument list leaves the result null.
                result = Math.Max(result ?? 0, length.Value);
            }

            return result;
        }

        private static long? GetLeafLength(SqlExpr expr, SqlSymbolType type)
        {
            switch (expr)
            {
                case SqlNLiteralExpr nLiteral:
                    return GetStringLiteralLength(nLiteral.GetLiteral());

                // Numeric literals fall through to the default case and yield no length.
                case SqlLiteralExpr literal when literal.Literal?.Kind is LiteralKind.String or LiteralKind.NationalString:
                    return GetStringLiteralLength(literal.GetLiteral());

                // A name, or a nested plus, takes the precision of the type passed in. For a
                // nested plus of two character operands, that precision is its own summed length,
                // so chains like a + b + c add up.
                case SqlPlus:
                case SqlExprName:
                    var size = type.Size;
                    return size != null && size.HasPrecision ? size.Precision : null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// A doubled quote inside the text counts as one character.
        /// </summary>
        private static long GetStringLiteralLength(string unquotedText)
        {
            return Math.Max(
                MinLiteralLength,
                unquotedText.Replace(EscapedQuote, Quote, StringComparison.Ordinal).Length);
        }

        private static SqlExpr UnwrapParentheses(SqlExpr expr)
        {
            // Only parentheses holding exactly one expression are removed, repeatedly for nested
            // pairs.
            while (expr is SqlParenthesizedExpr parenthesized && parenthesized.Expr?.Count == 1)
            {
                expr = parenthesized.Expr.First;
            }

            return expr;
        }

        private static bool TryGetDecimalLiteralSize(string text, out long precision, out long scale)
        {
            precision = 0;
            scale = 0;

            var decimalPointIndex = text?.IndexOf('.') ?? -1;
            // The text must contain exactly one decimal point; no point or a second point rejects
            // it.
            if (text == null || decimalPointIndex < 0 || text.IndexOf('.', decimalPointIndex + 1) >= 0)
            {
                return false;
            }

            long integerDigits = 0;
            for (var index = 0; index < text.Length; index++)
            {
                if (index == decimalPointIndex)
                {
                    continue;
                }

                if (!char.IsAsciiDigit(text[index]))
                {
                    return false;
                }

                // Leading zeros before the first nonzero integer digit are not counted.
                if (index < decimalPointIndex && (integerDigits > 0 || text[index] != '0'))
                {
                    integerDigits++;
                }

                // Scale is the position of the last nonzero fractional digit, so trailing zeros
                // are dropped.
                if (index > decimalPointIndex && text[index] != '0')
                {
                    scale = index - decimalPointIndex;
                }
            }

            // For 012.3400 there are 2 integer digits and scale 2, giving precision 4. For 0.5 the
            // integer part counts as 1, giving precision 2 with scale 1.
            precision = Math.Max(integerDigits, 1) + scale;
            return precision <= MaxNumericPrecision;
        }
    }
}
