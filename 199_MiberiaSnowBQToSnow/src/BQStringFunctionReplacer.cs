/*
 * Converts STRING calls with one or two arguments into TO_VARCHAR with an explicit format. One
 * argument is formatted with a fixed +00:00 suffix. With two, the second argument is a time zone:
 * the value is first passed through CONVERT_TIMEZONE and then formatted without a suffix.
 * IsApplicable leaves calls with any other argument count untouched.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQStringFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
{
    /// <summary>
    /// The UTC pattern ends in a fixed +00:00. The local pattern has no offset, because the value
    /// has already been shifted to the requested zone.
    /// </summary>
    private const string UtcFormat = "YYYY-MM-DD HH24:MI:SS+00:00";
    private const string LocalFormat = "YYYY-MM-DD HH24:MI:SS";

    protected override object SelectionKey => "STRING";

    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
    {
        int argCount = node.ArgumentList.Arguments.Count;
        return argCount == 1 || argCount == 2;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        var args = node.ArgumentList.Arguments;
        SqlArgumentBase first = args[0];
        SqlSingleNameExpr toVarcharName = Sql.SingleNameExpr("TO_VARCHAR");

        if (args.Count == 1)
        {
            // For example, STRING(ts) becomes TO_VARCHAR(ts, 'YYYY-MM-DD HH24:MI:SS+00:00').
            SqlArgumentList argList = Sql.ArgumentList([first, Sql.Argument(Sql.LiteralExpr(UtcFormat))]);
            return node.Copy(toVarcharName, argList, ctx);
        }

        // STRING(timestamp_expr, "America/New_York") (BigQuery)
        // TO_VARCHAR(CONVERT_TIMEZONE('America/New_York', timestamp_expr), 'YYYY-MM-DD HH24:MI:SS') (Snowflake)
        SqlArgumentBase timezone = args[1];
        // CONVERT_TIMEZONE takes the zone before the value, so the two arguments swap places.
        SqlFunctionExpr convertTimeZone = Sql.FunctionExpr(Sql.SingleNameExpr("CONVERT_TIMEZONE"), Sql.ArgumentList([timezone, first]));
        SqlArgumentList argumentList = Sql.ArgumentList([Sql.Argument(convertTimeZone), Sql.Argument(Sql.LiteralExpr(LocalFormat))]);
        return node.Copy(toVarcharName, argumentList, ctx);
    }
}
