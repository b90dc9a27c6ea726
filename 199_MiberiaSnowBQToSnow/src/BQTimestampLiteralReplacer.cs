/*
 * Rewrites timestamp literals that carry a time zone into CONVERT_TIMEZONE calls targeting UTC. A
 * literal qualifies when it is a timestamp literal, or is decorated as one, and ends in a numeric
 * offset or a region-style zone name. Zone names get the three-argument form and offsets the
 * two-argument form.
 */
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQTimestampLiteralReplacer : SingleReplaceAstDelegate<SqlLiteralExpr, SqlFunctionExpr, BQToSnowContext>
{
    /// <summary>
    /// The first branch accepts an offset like +05 or -08:00 only right after a time such as
    /// 12:00:00 or 12:00:00.5. The second branch accepts names with at least one slash, like
    /// America/New_York.
    /// </summary>
    private const string TimestampTzRegex = "((?<=:\\d{1,2}(?:\\.\\d+)?\\s?)[-+]\\d{1,2}(:\\d{2})?|[A-Za-z]+(?:\\/[A-Za-z_]+)+)$";
    private const string TimezoneNameRegex = "[A-Za-z]+(?:\\/[A-Za-z_]+)+$";
    private const string UniversalTime = "UTC";

    protected override bool IsApplicable(SqlLiteralExpr node, BQToSnowContext ctx)
    {
        var literalValue = node.Literal.Text.RemoveQuotes();
        return
            (node is SqlTimestampLiteral ||
            BQDecorations.GetDecorationTimestampLiteral(node, ctx.ItemInstance)) &&
            IsTimestampWithTz(literalValue);
    }

    protected override SqlFunctionExpr NewNode(SqlLiteralExpr node, BQToSnowContext ctx)
    {
        SqlArgumentList argList;

        var literalValue = node.Literal.Text.RemoveQuotes();
        if (GetTimeZoneName(literalValue) != null)
        {
            // For 2020-01-01 12:00:00 America/New_York, the arguments become America/New_York, UTC
            // and 2020-01-01 12:00:00.
            var (timeZoneName, timeWithoutTimezoneName) = GetTimeZoneName(literalValue).Value;
            argList = Sql.ArgumentList(
                Sql.Argument(Sql.LiteralExpr(timeZoneName)),
                Sql.Argument(Sql.LiteralExpr(UniversalTime)),
                Sql.Argument(Sql.LiteralExpr(timeWithoutTimezoneName))
            );
        } else {
            // The offset stays inside the value, so 2020-01-01 12:00:00+05 is passed whole after
            // UTC.
            argList = Sql.ArgumentList(
                Sql.Argument(Sql.LiteralExpr(UniversalTime)),
                Sql.Argument(Sql.LiteralExpr(literalValue))
            );
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr("CONVERT_TIMEZONE"), argList);
    }

    private static bool IsTimestampWithTz(string literal) => Regex.IsMatch(literal, TimestampTzRegex, RegexOptions.IgnoreCase);

    private static (string, string)? GetTimeZoneName(string literal) {
        if (!Regex.IsMatch(literal, TimezoneNameRegex))
            return null;

        var timeZoneExpr = Regex.Match(literal, TimezoneNameRegex).Value;
        // The zone name is cut out and trailing spaces are trimmed, which leaves the bare date and
        // time.
        var timeWithoutTimezoneExpr = literal.Replace(timeZoneExpr, string.Empty).TrimEnd();
        return (timeZoneExpr, timeWithoutTimezoneExpr);
    }
}
