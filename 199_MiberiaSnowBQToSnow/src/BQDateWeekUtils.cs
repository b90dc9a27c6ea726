/*
 * Builds Snowflake AST nodes for date truncation. TryGetWeekdayOffset recognises a WEEK(<weekday>)
 * call and yields that weekday's offset. BuildWeekTruncate uses the offset to emit an expression
 * that steps a date back to the latest matching weekday, and BuildDateTrunc emits a plain
 * DATE_TRUNC for a named part.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

internal static class BQDateWeekUtils
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    internal const int DaysInWeek = 7;

    internal static readonly HashSet<string> SupportedNamedParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "DAY",
        "WEEK",
        "MONTH",
        "QUARTER",
        "YEAR",
        "ISOWEEK",
        "ISOYEAR"
    };

    private static readonly Dictionary<string, int> WeekdayOffsets = new(StringComparer.OrdinalIgnoreCase)
    {
        { "SUNDAY", 0 },
        { "MONDAY", 1 },
        { "TUESDAY", 2 },
        { "WEDNESDAY", 3 },
        { "THURSDAY", 4 },
        { "FRIDAY", 5 },
        { "SATURDAY", 6 }
    };

    /// <summary>
    /// Only a one-argument WEEK call whose argument is a bare weekday name matches. Any other shape
    /// returns false with offset 0, including a quoted or unknown name.
    /// </summary>
    internal static bool TryGetWeekdayOffset(SqlFunctionExpr fn, out int offset)
    {
        if (fn.GetNodeName().Equals("WEEK", StringComparison.OrdinalIgnoreCase)
            && fn.ArgumentList.Arguments.Count == 1)
        {
            if (fn.ArgumentList.Arguments.First is SqlArgument { Expr: SqlSingleNameExpr weekPart }
                && WeekdayOffsets.TryGetValue(weekPart.GetName(NameFormat.SimpleQualified), out offset))
            {
                return true;
            }
        }

        offset = 0;
        return false;
    }

    internal static SqlFunctionExpr BuildWeekTruncate(SqlArgumentBase dateArg, int weekdayOffset)
    {
        SqlFunctionExpr dayOfWeek = FuncExpr("DAYOFWEEK", dateArg);
        // Adding DaysInWeek before MOD keeps the dividend non-negative when DAYOFWEEK is below the
        // offset. With DAYOFWEEK 2 and MONDAY (1), MOD(2-1+7,7) is 1, so DATEADD steps back one
        // day. With SATURDAY (6), MOD(2-6+7,7) is 3, so it steps back three days.
        SqlPlus numerator = Sql.Plus(Sql.Minus(dayOfWeek, Sql.SignedNumericLiteral(weekdayOffset)), Sql.SignedNumericLiteral(DaysInWeek));
        SqlFunctionExpr mod = FuncExpr("MOD", Sql.Argument(numerator), Sql.Argument(Sql.SignedNumericLiteral(DaysInWeek)));
        return FuncExpr("DATEADD", Sql.Argument(Sql.LiteralExpr("DAY")), Sql.Argument(Sql.Negate(mod)), dateArg);
    }

    internal static SqlFunctionExpr BuildDateTrunc(string part, SqlArgumentBase dateArg)
    {
        return FuncExpr("DATE_TRUNC", Sql.Argument(Sql.LiteralExpr(part)), dateArg);
    }

    internal static SqlFunctionExpr FuncExpr(string name, params SqlArgumentBase[] arguments)
    {
        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)name), Sql.ArgumentList(arguments));
    }
}
