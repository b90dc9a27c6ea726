/*
 * Rewrites T-SQL date part calls into DATE_PART calls. The first argument's interval abbreviation
 * goes through a case-insensitive table to a full unit name. The second argument is wrapped in a
 * cast to TIMESTAMP unless it already is such a cast. DatePartCastBuilder combines both steps, and
 * GetDatePartType reads the first argument's name on its own.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

public static class DateFunctionUtils
{
    private const string DatePartTarget = "DATE_PART";
    private static readonly SqlEmit AnsiSql = SqlEmit.Instance;
    private static readonly TSqlEmit Transact = TSqlEmit.Instance;

    /// <summary>
    /// Needs at least two arguments. For example, DATEPART(yy, d) becomes DATE_PART(year, d cast to
    /// TIMESTAMP), and any arguments after the second are dropped.
    /// </summary>
    public static SqlExpr DatePartCastBuilder(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        return AnsiSql.FunctionExpr(
            Transact.SingleNameExpr(DatePartTarget),
            AnsiSql.ArgumentList(new List<SqlArgumentBase>
            {
                MapDatetimeInterval(node.ArgumentList.Arguments[0]),
                AnsiSql.Argument(CastToTimestamp(node.ArgumentList.Arguments[1])),
            })
        );
    }

    /// <summary>
    /// When the first argument is not a single-name expression, such as a literal or a variable, an
    /// empty simple name is returned rather than null.
    /// </summary>
    public static SqlSimpleName GetDatePartType(SqlFunctionExpr node)
    {
        return FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0])
                   is TSqlSingleNameExpr expr
            ? AnsiSql.SimpleName(expr.Name)
            : AnsiSql.SimpleName(string.Empty);
    }

    public static SqlExpr CastToTimestamp(SqlExpr expression)
    {
        // An expression that already casts to TIMESTAMP is returned as is, so it is never cast
        // twice. Anything else, including a timestamp column, gets an explicit cast.
        return IsCastToTimestamp(expression)
            ? expression
            : AnsiSql.ExplicitCast(
                expression,
                AnsiSql.DateTimeType(AnsiSql.Timestamp())
            );
    }

    public static SqlArgumentBase MapDatetimeInterval(SqlArgumentBase datetimeIntervalArg)
    {
        string interval = FunctionArgumentUtils.GetArgumentText(datetimeIntervalArg);
        // An interval missing from the table, such as the full word year, returns the original
        // argument object unchanged. Lookup ignores case, so YY and yy both give year.
        return DatetimeIntervalMapping.TryGetValue(interval, out string? value)
            ? AnsiSql.Argument(AnsiSql.SingleNameExpr(value))
            : datetimeIntervalArg;
    }

    /// <summary>
    /// Keys are abbreviations and values are target unit names. Note that w maps to dayofweek and y
    /// maps to dayofyear, not to week or year.
    /// </summary>
    private static Dictionary<string, string> DatetimeIntervalMapping { get; } =
        new(StringComparer.OrdinalIgnoreCase)
        {
            {"yyyy", "year"},
            {"yy", "year"},
            {"qq", "quarter"},
            {"q", "quarter"},
            {"mm", "month"},
            {"m", "month"},
            {"dy", "dayofyear"},
            {"y", "dayofyear"},
            {"dd", "day"},
            {"d", "day"},
            {"ww", "week"},
            {"wk", "week"},
            {"weekday", "dayofweek"},
            {"dw", "dayofweek"},
            {"w", "dayofweek"},
            {"hh", "hour"},
            {"mi", "minute"},
            {"n", "minute"},
            {"ss", "second"},
            {"s", "second"},
            {"ns", "nanosecond"},
            {"iso_week", "weekiso"},
            {"isowk", "weekiso"},
            {"isoww", "weekiso"}
        };

    /// <summary>
    /// Unwraps an argument to its expression, then a cast to its target type. Only a date-time type
    /// whose inner type is timestamp yields true, and every other node yields false.
    /// </summary>
    private static bool IsCastToTimestamp(ISqlCompound expression)
    {
        return expression switch
        {
            SqlArgument sqlArgument => IsCastToTimestamp(sqlArgument.Expr),
            SqlExplicitCast sqlExplicitCast => IsCastToTimestamp(sqlExplicitCast.DataType),
            SqlDateTimeType sqlDateType => sqlDateType.DateTime is SqlTimestamp,
            _ => false
        };
    }
}
