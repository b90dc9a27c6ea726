using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Classification helpers for the shapes of a T-SQL cast to <c>DATE</c>: string literal,
/// <c>GETDATE()</c>, <c>DEFAULT</c>, and any other operand.
/// </summary>
public static class TSqlDateCastShape
{
    private const string GetDateFunction = "GETDATE";

    /// <summary>
    /// Whether the cast targets <c>DATE</c>.
    /// </summary>
    public static bool IsDateTarget(SqlCastSpecification node)
    {
        // Only a DATE target matches; DATETIME, DATETIME2 and other date/time targets fall through
        // to false.
        return node.Target is SqlCastTargetType
            {
                TypeTarget: SqlDateTimeType { DateTime: TSqlDateTimes date }
            }
               && date.Value == SqlType.Date;
    }

    /// <summary>
    /// The string literal operand of the cast, or <c>null</c> when the operand is not a string
    /// literal. The quotes are part of the literal text.
    /// </summary>
    public static SqlLiteralExpr? GetStringLiteralOperand(SqlCastSpecification node)
    {
        // HasValue1 guards Value1, since the operand may hold its other alternative instead of an
        // expression.
        if (node.CastOperand.Operand.HasValue1 &&
            node.CastOperand.Operand.Value1 is SqlLiteralExpr
            {
                Literal.Kind: LiteralKind.STRING or LiteralKind.NlString or LiteralKind.NATIONAL_STRING
            } literal)
        {
            return literal;
        }

        return null;
    }

    /// <summary>
    /// Whether the cast operand is the <c>GETDATE()</c> function call.
    /// </summary>
    public static bool IsGetDateOperand(SqlCastSpecification node)
    {
        return node.CastOperand.Operand.HasValue1
               && node.CastOperand.Operand.Value1 is SqlFunctionExpr function
               && function.GetFunctionName().Equals(GetDateFunction, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Whether a row of the insert's value list holds the bare <c>DEFAULT</c> keyword, either
    /// directly or as the expression of an argument, as recognized by
    /// <see cref="TSqlExecuteProcedureUtilities.IsDefaultKeywordArgument"/>.
    /// </summary>
    public static bool HoldsDefaultValue(TSqlInsertIntoValues node)
    {
        // An argument row is unwrapped to its expression first, so both a bare DEFAULT and an
        // argument wrapping it match.
        return node.RowList.Any(row => row is SqlParenthesizedExpr parenthesized
                                       && parenthesized.Expr.Any(value =>
                                           TSqlExecuteProcedureUtilities.IsDefaultKeywordArgument(value as SqlArgument == null
                                               ? value
                                               : ((SqlArgument)value).Expr)));
    }

    /// <summary>
    /// Whether a cast to <c>DATE</c> has an operand that is neither an untyped <c>NULL</c>, a
    /// string literal, nor <c>GETDATE()</c>.
    /// </summary>
    public static bool ConvertsToPackedDateProbe(SqlCastSpecification node)
    {
        // The untyped-NULL check runs first, so a cast of NULL never reaches the operand checks.
        return !ExpressionUtils.IsCastOfUntypedNull(node)
               && IsDateTarget(node)
               && GetStringLiteralOperand(node) is null
               && !IsGetDateOperand(node);
    }
}
