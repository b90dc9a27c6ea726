using System.Collections.Generic;
using System.Text.Json;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// String helpers of the notebook language reader and the SQL statements collector.
/// </summary>
public static class StringHelpers
{
    /// <summary>
    /// Drops the quote (" or ') that opens and closes the text; text not quoted comes back unchanged.
    /// </summary>
    public static string RemoveStartAndFinalQuotes(this string text)
        => text is { Length: >= 2 } && (text[0] == '"' || text[0] == '\'') && text[^1] == text[0] ? text[1..^1] : text;

    /// <summary>
    /// The dictionary as a JSON object.
    /// </summary>
    public static string AsJsonString<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        => JsonSerializer.Serialize(dictionary);
}
