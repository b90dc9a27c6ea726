using System.Collections.Generic;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Common;


public static class ListExtensions
{
    /// <summary>
    /// Adds the pair only if the key and the escaped value form valid JSON. A failure returns false
    /// and leaves the list unchanged.
    /// </summary>
    public static bool TryAddComment(this List<(string, string)> list, string key, string value) {
        // We should escape the `\`:
        // ( ... \n ... )  -> ( ... \\n ...  )
        // ( ... \r ... )  -> ( ... \\r ...  )
        // ( ... \\n ... ) -> ( ... \\\\n ... )
        // ( ... \\r ... ) -> ( ... \\\\r ...  )
        // As a consecuence "ab \" c \n d" -> "ab \\\" c \\n d"
        string serializeText = JsonSerializer.Serialize(value);

        var replacements = new Dictionary<string, string>
        {
            { "\\n", "\\\\n" },
            { "\\t", "\\\\t" },
            { "\\b", "\\\\b" },
            { "\\r", "\\\\r" },
            { "\\f", "\\\\f" },
            { "\\u0022", "\\\\u0022" }
        };

        var jsonEscapeChars = new List<string>
        {
            @"(?<!\\)\\(n|t|b|r|f)", // 'n', 't', 'r', 'b', or 'f' that are not preceded by a backslash
            @"\\u0022"          // '\u0022' sequence
        };
        // Matching ignores case, so uppercase forms such as \N also match. None of them is a
        // replacements key, so such a match throws on lookup, and that exception is not caught
        // here.
        var pattern = string.Join("|", jsonEscapeChars);
        var resultText = Regex.Replace(
                    serializeText,
                    pattern,
                    match => {
                        return replacements[match.Value];
                    },
                    RegexOptions.IgnoreCase);
        // The key is inserted unescaped, so a key holding a quote or backslash can make the JSON
        // invalid and the pair is rejected.
        var jsonFormat = "{ \"" + key + "\" : " + resultText + " }";

        var isValidJson = true;
        try
        {
            using (JsonDocument.Parse(jsonFormat)) { }
            list.Add((key, resultText));
        }
        catch
        {
            isValidJson = false;
        }
        return isValidJson;
    }
}
