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
        LowerCamelCase(node.Key.GetName(NameFormat.Simple));

    // The key without its quotes or other punctuation, in lower camel case: the parts between non-alphanumeric
    // characters are joined, the first lower-cased at its start and each later one upper-cased at its start.
    private static string LowerCamelCase(string name)
    {
        var parts = System.Text.RegularExpressions.Regex.Split(name, "[^A-Za-z0-9]+").Where(part => part.Length > 0);
        return string.Concat(parts.Select((part, i) => i == 0
            ? char.ToLowerInvariant(part[0]) + part[1..]
            : char.ToUpperInvariant(part[0]) + part[1..]));
    }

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
