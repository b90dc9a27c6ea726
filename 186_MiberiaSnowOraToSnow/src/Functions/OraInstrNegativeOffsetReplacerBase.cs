/*
 * Shared checks and SQL builders for the negative-offset INSTR rewrites. TryGetSearchArguments
 * accepts only a non-user-defined INSTR whose start is a minus sign before an unsigned literal
 * greater than 1 and whose substring is not an empty literal. It returns the string, the substring
 * and the positive offset, and each subclass calls it in both IsApplicable and NewNode.
 * BuildSearchWindow turns Oracle's backward search from the offset into a prefix of the string
 * that holds every allowed match whole, so subclasses can search it forward.
 */
using System;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Base for Oracle INSTR negative-offset rewrites that require an equivalent search window.
    /// </summary>
    public abstract class OraInstrNegativeOffsetReplacerBase
        : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private const int StringArgumentIndex = 0;
        private const int SubstringArgumentIndex = 1;
        private const int PositionArgumentIndex = 2;
        private const string InstrFunctionName = "INSTR";

        // Before OraFunctionExprReplacer, whose INSTR rule would otherwise rename the call first.
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object[] GetSelectionKeys()
        {
            return [InstrFunctionName];
        }

        protected static bool TryGetSearchArguments(
            SqlFunctionExpr node,
            OraToSnowContext context,
            out SqlExpr stringExpr,
            out SqlExpr substringExpr,
            out SqlExpr offsetExpr)
        {
            // Out parameters must be assigned on every return, so the node fills them on failure;
            // callers use them only when the method returns true.
            stringExpr = substringExpr = offsetExpr = node;
            if (!string.Equals(
                    FunctionArgumentUtils.GetFunctionName(node, NameFormat.Simple),
                    InstrFunctionName,
                    StringComparison.OrdinalIgnoreCase)
                || OraUdfTransformationService.IsUserDefinedFunctionCall(node, context))
            {
                return false;
            }

            var arguments = node.ArgumentList.Arguments;
            // Because && binds tighter than ||, the empty test reads "is a string literal and is
            // empty", so a non-literal substring passes. The offset must be a minus in front of an
            // unsigned literal, and -1 is rejected, so the offset is at least 2.
            if (arguments.Count < 3
                || arguments[StringArgumentIndex] is not SqlArgument stringArgument
                || arguments[SubstringArgumentIndex] is not SqlArgument substringArgument
                || arguments[PositionArgumentIndex] is not SqlArgument offsetArgument
                || offsetArgument.Expr is not SqlNegate { Expr: SqlSignedNumericLiteral offsetLiteral }
                || TryGetStringLiteralValue(substringArgument.Expr, out string emptySubstring)
                && emptySubstring.Length == 0
                || !TryGetUnsignedInteger(offsetLiteral, out int offset)
                || offset <= 1)
            {
                return false;
            }

            stringExpr = stringArgument.Expr;
            substringExpr = substringArgument.Expr;
            offsetExpr = offsetLiteral;
            return true;
        }

        protected static bool TryGetUnsignedInteger(SqlSignedNumericLiteral literal, out int value)
        {
            value = 0;
            // A literal that carries its own sign is rejected. NumberStyles.None allows digits
            // only, so decimals, exponents, spaces and values beyond the int range all fail.
            return !literal.Sign.HasValue
                && int.TryParse(literal.Literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
        }

        protected static bool TryGetStringLiteralValue(SqlExpr expression, out string value)
        {
            value = string.Empty;
            if (expression is not SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NationalString or LiteralKind.UnicodeString or LiteralKind.NlString } literalExpression)
            {
                return false;
            }

            var text = literalExpression.GetLiteral(LiteralFormat.Raw);
            // Text that is not wrapped in single quotes is refused instead of being unwrapped.
            if (text.Length < 2 || text[0] != '\'' || text[^1] != '\'')
            {
                return false;
            }

            // Drops the outer quotes and turns each doubled quote back into one, so raw 'it''s'
            // gives it's.
            value = text[1..^1].Replace("''", "'", StringComparison.Ordinal);
            return true;
        }

        protected static SqlFunctionExpr BuildSearchWindow(
            SqlExpr stringExpr,
            SqlExpr substringExpr,
            SqlExpr offsetExpr)
        {
            // The window length is LENGTH(s) - offset + LENGTH(sub): the last start Oracle allows
            // is LENGTH(s) - offset + 1, and a match starting there needs LENGTH(sub) - 1 more
            // characters. Example: a 10-character string, offset 3 and a 2-character substring
            // give a 9-character window whose last possible start is 8. Because the window begins
            // at character 1, positions in it are also positions in the full string.
            var length = Sql.Plus(
                Sql.Minus(BuildFunctionCall("LENGTH", stringExpr), offsetExpr),
                BuildFunctionCall("LENGTH", substringExpr));
            return BuildFunctionCall("SUBSTR", stringExpr, Sql.SignedNumericLiteral(1), length);
        }

        protected static SqlFunctionExpr BuildFunctionCall(string functionName, params SqlExpr[] arguments)
        {
            // Wraps each expression as an argument node, keeping the order of the arguments.
            var sqlArguments = new SqlArgumentBase[arguments.Length];
            for (int index = 0; index < arguments.Length; index++)
            {
                sqlArguments[index] = Sql.Argument(arguments[index]);
            }

            return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(sqlArguments));
        }
    }
}
