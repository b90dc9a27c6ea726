/*
 * Collects the distinct names of host parameters referenced anywhere in a SQL statement. Names are
 * compared case-insensitively, so :Rate and :rate count once. Reserved names, internal hook names
 * and sp_lift_ names are left out.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

public static class InfPcVariableReferenceScanner
{
    public static readonly IReadOnlySet<string> ReservedNames =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "scope",
            "config"
        };

    private const string InternalDynamicHookLetPrefix = "effective_";

    /// <summary>
    /// Both the prefix and one of the three suffixes must match: "effective_load_post_sql" is
    /// excluded, while "effective_rate" is kept.
    /// </summary>
    private static bool IsInternalDynamicHookLet(string name) =>
        name.StartsWith(InternalDynamicHookLetPrefix, StringComparison.OrdinalIgnoreCase)
        && (name.EndsWith("_pre_sql", StringComparison.OrdinalIgnoreCase)
            || name.EndsWith("_post_sql", StringComparison.OrdinalIgnoreCase)
            || name.EndsWith("_sql_override", StringComparison.OrdinalIgnoreCase));

    private static bool IsConstantSpCallLiftBind(string name) =>
        name.StartsWith("sp_lift_", StringComparison.OrdinalIgnoreCase);

    public static IReadOnlySet<string> Scan(ISqlStatement? statement)
    {
        if (statement is null)
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Every descendant is visited, so parameters nested in subqueries are found too.
        foreach (var node in statement.Descendants(false))
        {
            if (node is SqlHostParameterName hostParam)
            {
                var name = ExtractName(hostParam);
                if (!string.IsNullOrEmpty(name)
                    && !ReservedNames.Contains(name)
                    && !IsInternalDynamicHookLet(name)
                    && !IsConstantSpCallLiftBind(name))
                {
                    result.Add(name);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Only identifiers that are a single name with non-empty plain text yield a name; any other
    /// form returns null and is skipped.
    /// </summary>
    private static string? ExtractName(SqlHostParameterName hostParam) =>
        hostParam.Identifier is SqlSingleNameExpr singleName
            && singleName.GetName(NameFormat.Plain) is { } plain
            && !string.IsNullOrEmpty(plain)
            ? plain
            : null;
}
