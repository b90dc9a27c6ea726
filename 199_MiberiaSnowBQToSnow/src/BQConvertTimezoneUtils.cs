/*
 * Builds Snowflake CONVERT_TIMEZONE call nodes through the shared SqlEmit factory. The
 * current-timestamp variant makes a zero-argument CURRENT_TIMESTAMP call and passes it as the
 * second argument of the general builder.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

internal static class BQConvertTimezoneUtils
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    internal const string DefaultTimezone = "UTC";

    /// <summary>
    /// The timezone goes first and the timestamp second, so swapping the parameters changes the
    /// emitted call.
    /// </summary>
    internal static SqlExpr BuildConvertTimezone(SqlArgumentBase timezone, SqlArgumentBase timestamp)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("CONVERT_TIMEZONE"),
            Sql.ArgumentList(new List<SqlArgumentBase> { timezone, timestamp }));
    }

    internal static SqlExpr BuildConvertTimezoneToCurrentTimestamp(SqlExpr timezone)
    {
        SqlFunctionExpr currentTimestamp = Sql.FunctionExpr(
            Sql.SingleNameExpr("CURRENT_TIMESTAMP"),
            Sql.ArgumentList());

        return BuildConvertTimezone(
            Sql.Argument(timezone),
            Sql.Argument(currentTimestamp));
    }
}
