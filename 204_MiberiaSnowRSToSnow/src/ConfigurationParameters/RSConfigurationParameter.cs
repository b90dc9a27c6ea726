/*
 * Decides how a Redshift SET clause is converted, using the parameter name, read without regard to
 * case, and its assigned value. VerifiedTimeZone and VerifiedResultCacheBoolean return the value
 * to carry into Snowflake, or null. IsDroppedSessionGuc marks listed settings whose value cannot
 * be carried. The replacers in this folder call these same checks from IsApplicable and NewNode,
 * so a clause that yields a time zone, a cache boolean or a drop is kept out of the generic
 * removal path.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow.ConfigurationParameters;

public static class RSConfigurationParameter
{
    public const string TimeZone = "TIMEZONE";

    // Only an explicit ON/OFF value of this Redshift setting is rewritten; any other value is dropped.
    public const string EnableResultCacheForSession = "enable_result_cache_for_session";

    // Redshift session settings without a Snowflake counterpart; these are dropped.
    public const string EnableCaseSensitiveIdentifier = "enable_case_sensitive_identifier";
    public const string EnableCaseSensitiveSuperAttribute = "enable_case_sensitive_super_attribute";

    // Snowflake's boolean result-cache session parameter.
    public const string UseCachedResult = "USE_CACHED_RESULT";

    /// <summary>
    /// The name is read in SimpleQualified form, and every comparison below ignores case, so
    /// timezone matches TIMEZONE.
    /// </summary>
    public static string Name(PgSetClause node)
        => node.ConfParameter.Name.GetName(NameFormat.SimpleQualified);

    public static SqlLiteralExpr? VerifiedTimeZone(PgSetClause node)
    {
        if (!Name(node).Equals(TimeZone, StringComparison.OrdinalIgnoreCase)
            || !node.ConfParameter.Assignment.HasValue)
            return null;
        // A value list with two items, or one item that is not a literal, yields null.
        if (node.ConfParameter.Assignment.Value.Expression is not { Count: 1 } computed
            || computed.First is not SqlLiteralExpr literal)
            return null;

        // Only literal time zones known to Snowflake are converted.
        return SnowflakeTimeZoneNames.IsVerified(literal.GetLiteral()) ? literal : null;
    }

    public static bool? VerifiedResultCacheBoolean(PgSetClause node)
    {
        if (!Name(node).Equals(EnableResultCacheForSession, StringComparison.OrdinalIgnoreCase)
            || !node.ConfParameter.Assignment.HasValue)
            return null;

        if (node.ConfParameter.Assignment.Value.Expression is not { Count: 1 } computed)
            return null;

        return ParseRedshiftOnOffBoolean(computed.First);
    }

    public static bool IsDroppedSessionGuc(PgSetClause node)
    {
        var parameter = Name(node);
        if (!IsTicketSessionGucName(parameter))
            return false;

        // Example: SET enable_result_cache_for_session TO 'maybe' parses to null, so it is
        // dropped. With TO on it parses to true, so it is not dropped. The two case-sensitive
        // settings are dropped whatever their value.
        return !parameter.Equals(EnableResultCacheForSession, StringComparison.OrdinalIgnoreCase)
            || VerifiedResultCacheBoolean(node) is null;
    }

    private static bool IsTicketSessionGucName(string parameter)
        => parameter.Equals(EnableResultCacheForSession, StringComparison.OrdinalIgnoreCase)
    || parameter.Equals(EnableCaseSensitiveIdentifier, StringComparison.OrdinalIgnoreCase)
    || parameter.Equals(EnableCaseSensitiveSuperAttribute, StringComparison.OrdinalIgnoreCase);

    private static bool? ParseRedshiftOnOffBoolean(SqlExpr expr)
    {
        // The value may arrive as an ON/OFF keyword, a name or a literal.
        if (expr is SqlOnOffExpr { KeywordValue.Kind: Miberia.AnsiSql.AST.Keyword.On })
            return true;
        if (expr is SqlOnOffExpr { KeywordValue.Kind: Miberia.AnsiSql.AST.Keyword.Off })
            return false;
        // Any other ON/OFF keyword kind gives null rather than falling through to text parsing.
        if (expr is SqlOnOffExpr)
            return null;

        string? text = expr switch
        {
            SqlSingleNameExpr name => name.GetName(NameFormat.SimpleQualified),
            SqlLiteralExpr literal => literal.GetLiteral(),
            _ => null,
        };
        if (text is null)
            return null;
        // Text matching ignores case, so 'Yes' gives true and 'OFF' gives false, while '1' or '0'
        // give null.
        if (text.Equals("on", StringComparison.OrdinalIgnoreCase)
            || text.Equals("true", StringComparison.OrdinalIgnoreCase)
            || text.Equals("yes", StringComparison.OrdinalIgnoreCase))
            return true;
        if (text.Equals("off", StringComparison.OrdinalIgnoreCase)
            || text.Equals("false", StringComparison.OrdinalIgnoreCase)
            || text.Equals("no", StringComparison.OrdinalIgnoreCase))
            return false;

        return null;
    }
}
