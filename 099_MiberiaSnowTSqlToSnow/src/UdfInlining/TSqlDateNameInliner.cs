using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.UdfInlining;

/// <summary>
/// Builds the Snowflake calls that replace the TSQL DATENAME UDFs.
/// </summary>
internal static class TSqlDateNameInliner
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Pairs are ordered as DECODE search and result arguments, abbreviation first and full name
    /// second.
    /// </summary>
    private static readonly (string Dow, string Dayname)[] DayNames =
    [
        ("Mon", "Monday"),
        ("Tue", "Tuesday"),
        ("Wed", "Wednesday"),
        ("Thu", "Thursday"),
        ("Fri", "Friday"),
        ("Sat", "Saturday"),
        ("Sun", "Sunday"),
    ];

    /// <summary>
    /// Builds <c>TO_CHAR(&lt;date&gt;, 'MMMM')</c>, the Snowflake form of
    /// <c>DATENAME(month, x)</c>.
    /// </summary>
    public static SqlFunctionExpr BuildMonthNameInline(SqlExpr dateExpr)
    {
        List<SqlArgumentBase> arguments =
        [
            Sql.Argument(dateExpr),
            Sql.Argument(Sql.LiteralExpr("MMMM")),
        ];

        return Sql.FunctionExpr(Sql.SingleNameExpr("TO_CHAR"), Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Builds <c>DECODE(DAYNAME(&lt;date&gt;), 'Mon','Monday', ...)</c>, the Snowflake form
    /// of <c>DATENAME(weekday, x)</c>. <c>DAYNAME</c> returns an abbreviation, so the
    /// <c>DECODE</c> maps it to the full SQL Server day name.
    /// </summary>
    public static SqlFunctionExpr BuildDayNameInline(SqlExpr dateExpr)
    {
        var dayNameCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("DAYNAME"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(dateExpr) }));

        List<SqlArgumentBase> arguments = [Sql.Argument(dayNameCall)];

        // Each abbreviation is followed by its full name, giving DECODE(DAYNAME(x), 'Mon',
        // 'Monday', ..., 'Sun', 'Sunday').
        foreach ((var dow, var dayname) in DayNames)
        {
            arguments.Add(Sql.Argument(Sql.LiteralExpr(dow)));
            arguments.Add(Sql.Argument(Sql.LiteralExpr(dayname)));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr("DECODE"), Sql.ArgumentList(arguments));
    }
}
