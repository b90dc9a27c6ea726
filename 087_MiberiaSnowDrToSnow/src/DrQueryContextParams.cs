using Miberia.AnsiSql.AST;
using Miberia.Druid.Sql.Ast;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Names of the native query <c>context</c> parameters that the lowerings consume rather than leave to the
/// assessor.
/// </summary>
internal static class DrQueryContextParams
{
    /// <summary>A set <c>context</c> key's punctuation-free camel-case name (<c>timeout_ms</c> → <c>timeoutMs</c>).</summary>
    internal static string KeyName(DrSetVariableStatement node) =>
        node.Key.GetName(NameFormat.IgnoreSpecialCharacters | NameFormat.LowerCamelCase);

    /// <summary>
    /// Druid context keys with a session-parameter equivalent Snow executes, mapped to that equivalent's
    /// keyword. Keys absent here fall to the assessment's per-key identification. Keyword matching is
    /// case-insensitive, as always in SQL.
    /// </summary>
    internal static readonly IReadOnlyDictionary<string, string> Mappable =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["sqlTimeZone"] = "TIMEZONE",
        };
}
