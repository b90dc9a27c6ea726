/*
 * Recognizes an expression written as CHR(0), the character with code zero.
 */
using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    public static class TdNullCharacterRecognizer
    {
        private const string ZeroLiteral = "0";

        public static bool IsNullCharacter(SqlExpr? expression)
        {
            // Matches only an unqualified CHR call, in any letter case, with one regular argument.
            // That argument must be a numeric or integer literal whose text compares equal to "0";
            // anything else, such as a column argument, returns false.
            if (expression is SqlFunctionExpr { Name: SqlSingleNameExpr { Name.Text: var functionName }, ArgumentList.Arguments.Count: 1 } function
                && functionName.Equals("CHR", StringComparison.OrdinalIgnoreCase)
                && FunctionArgumentUtils.ToRegularArgument(function.ArgumentList.Arguments.First)?.Expr is SqlLiteralExpr literal
                && (literal.Literal?.Kind == LiteralKind.Numeric || literal.Literal?.Kind == LiteralKind.Integer)
                && literal.GetLiteral() == ZeroLiteral)
            {
                return true;
            }

            return false;
        }
    }
}
