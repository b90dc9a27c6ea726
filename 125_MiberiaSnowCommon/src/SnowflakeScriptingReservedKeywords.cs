/*
 * Treats END as reserved in Snowflake Scripting on top of every word SnowflakeReservedKeywords
 * reserves, ignoring case; the private constructor leaves Instance as the only object.
 */
namespace Miberia.Snow.Common;

public sealed class SnowflakeScriptingReservedKeywords : IReservedKeywordsInformation
{
    private static readonly HashSet<string> ReservedIdentifiers = new(StringComparer.OrdinalIgnoreCase)
    {
        "END"
    };

    private SnowflakeScriptingReservedKeywords() { }

    public static SnowflakeScriptingReservedKeywords Instance { get; } = new();

    public bool IsReservedKeyword(string keyword)
    {
        return SnowflakeReservedKeywords.Instance.IsReservedKeyword(keyword) || ReservedIdentifiers.Contains(keyword);
    }
}
