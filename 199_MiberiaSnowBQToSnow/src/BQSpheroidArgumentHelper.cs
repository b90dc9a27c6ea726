/*
 * Tells whether a spheroid argument is written as the boolean literal FALSE, ignoring case. A TRUE
 * literal, a column or a parameter gives false.
 */
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

internal static class BQSpheroidArgumentHelper
{
    private const string FalseLiteral = "FALSE";

    public static bool IsLiteralFalse(SqlArgumentBase argument)
    {
        return argument is SqlArgument sqlArgument
               && sqlArgument.Expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Boolean } literal
               && string.Equals(literal.Literal.Text, FalseLiteral, StringComparison.OrdinalIgnoreCase);
    }
}
