/*
 * Classifies a plus or minus between a date or datetime operand and an integer or numeric operand
 * as a day shift. It resolves each operand's type through the T-SQL type solver, using the
 * context's symbol resolver.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

using Sql = AnsiSql.AST.SqlEmit;

/// <summary>
/// Detects day-shift arithmetic between a date/datetime value and an integer day count.
/// </summary>
public static class TSqlDatetimeDayArithmetic
{
    public static bool IsDayShift(SqlCalculationOperation operation, TSqlToSnowContext ctx, out bool rightIsDate)
    {
        rightIsDate = false;
        // Only addition and subtraction qualify; for any other operation, rightIsDate stays false.
        if (operation is not SqlMinus and not SqlPlus)
        {
            return false;
        }
        var leftType = ResolveOperandType(operation.Left, ctx);
        var rightType = ResolveOperandType(operation.Right, ctx);
        if (IsDayShiftedDatetimeType(leftType) && IsDayCountType(rightType))
        {
            return true;
        }
        // The swapped order counts only for addition: int + date returns true and sets
        // rightIsDate, while int - date returns false.
        rightIsDate = operation is SqlPlus && IsDayCountType(leftType) && IsDayShiftedDatetimeType(rightType);
        return rightIsDate;
    }

    public static bool IsDayCountType(AnsiSql.AST.SqlType? type)
        => type is
            AnsiSql.AST.SqlType.Bigint or
            AnsiSql.AST.SqlType.Int or
            AnsiSql.AST.SqlType.Smallint or
            AnsiSql.AST.SqlType.Tinyint or
            AnsiSql.AST.SqlType.Numeric or
            AnsiSql.AST.SqlType.Decimal;

    public static bool IsDayShiftedDatetimeType(AnsiSql.AST.SqlType? type)
        => type is AnsiSql.AST.SqlType.Date or AnsiSql.AST.SqlType.Datetime;

    public static AnsiSql.AST.SqlType? ResolveOperandType(SqlExpr operand, TSqlToSnowContext ctx)
    {
        var typeSource = TSqlTypeSolver.Instance.GetType(operand,
            key => ctx.SymbolResolver.GetSymbol(key),
            recursionContext: null);
        // A null type source yields null, which neither type check accepts.
        return typeSource?.Value;
    }
}
