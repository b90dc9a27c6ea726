/*
 * Handles task-graph configuration text. TryReadClause extracts the argument of a CONFIG = clause,
 * either $$-delimited raw text or a single-quoted literal. Parse turns that argument into a
 * key-to-JsonElement map. Reads lists every SYSTEM$GET_TASK_GRAPH_CONFIG call on a line and
 * whether its argument is a lone literal. Inline replaces literal calls whose key is in the map
 * with SQL string literals. Single-quoted text is decoded in one place, DecodeQuoted, so clause
 * values and read keys follow the same rules for doubled quotes and backslash escapes.
 */
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary><c>CONFIG</c> clause mechanics: <c>$$</c> and literal arguments, compact re-serialization, and cached-key reads.</summary>
internal static class SsisTaskGraphConfig
{
    /// <summary>
    /// Matched against the header sliced at the line start; leading whitespace and any casing of
    /// CONFIG are accepted.
    /// </summary>
    private static readonly Regex ClauseRegex = new(
        @"^\s*CONFIG\s*=\s*",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// The key group accepts doubled quotes and backslash escapes inside the quotes. The rest group
    /// takes everything after the key up to the first ')', so SYSTEM$GET_TASK_GRAPH_CONFIG('a', x)
    /// gives key a and rest ", x", which marks the call as not a lone literal.
    /// </summary>
    private static readonly Regex ReadRegex = new(
        @"SYSTEM\$GET_TASK_GRAPH_CONFIG\s*\(\s*(?:'(?<key>(?:[^'\\]|''|\\.)*)')?\s*(?<rest>[^)]*)\)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Counts every occurrence of the function name whatever its argument looks like, for
    /// comparison with the full read pattern.
    /// </summary>
    private static readonly Regex ReadFunctionRegex = new(
        Regex.Escape(ReadFunction),
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Relaxed escaping keeps non-ASCII and HTML-sensitive characters readable in the inlined JSON
    /// text.
    /// </summary>
    private static readonly JsonWriterOptions CompactJson = new()
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        Indented = false,
    };

    internal const string ReadFunction = "SYSTEM$GET_TASK_GRAPH_CONFIG";

    public static bool TryReadClause(string header, int lineStart, out int end, out string value)
    {
        end = -1;
        value = string.Empty;
        var match = ClauseRegex.Match(header[lineStart..]);
        if (!match.Success)
        {
            return false;
        }

        var cursor = lineStart + match.Length;
        // The $$ form is taken raw with no unescaping; for example, CONFIG = $${"a":1}$$ yields
        // {"a":1}, and end points just past the closing $$. An unclosed $$ fails.
        if (header.AsSpan(cursor).StartsWith("$$", StringComparison.Ordinal))
        {
            var closing = header.IndexOf("$$", cursor + 2, StringComparison.Ordinal);
            if (closing < 0)
            {
                return false;
            }
            value = header[(cursor + 2)..closing];
            end = closing + 2;
            return true;
        }

        // Anything other than $$ must start with a single quote; an unquoted value fails.
        return cursor < header.Length && header[cursor] == '\'' && TryReadQuoted(header, cursor, out end, out value);
    }

    /// <returns>The failure reason, or <c>null</c> when the argument is a JSON object.</returns>
    public static string? Parse(string value, out Dictionary<string, JsonElement> keys)
    {
        // Keys are case-sensitive; a repeated property name keeps its last value because the
        // indexer overwrites.
        keys = new Dictionary<string, JsonElement>(StringComparer.Ordinal);
        try
        {
            using var document = JsonDocument.Parse(value);
            if (document.RootElement.ValueKind != JsonValueKind.Object)
            {
                return "is not a JSON object";
            }
            foreach (var property in document.RootElement.EnumerateObject())
            {
                // Clone is needed because the document is disposed when the method returns, which
                // would invalidate uncloned elements.
                keys[property.Name] = property.Value.Clone();
            }

            return null;
        }
        catch (JsonException ex)
        {
            return $"is not valid JSON ({ex.Message})";
        }
    }

    public static IReadOnlyList<ConfigRead> Reads(string line)
    {
        if (line.IndexOf(ReadFunction, StringComparison.OrdinalIgnoreCase) < 0)
        {
            return [];
        }
        var reads = ReadRegex.Matches(line)
            .Select(match => new ConfigRead(
                match.Groups["key"].Success ? DecodeQuoted(match.Groups["key"].Value) : null,
                match.Groups["rest"].Value.Trim().Length == 0))
            .ToList();
        // A key expression that is not a literal (a variable or a concatenation) does not match the read pattern.
        var unmatched = ReadFunctionRegex.Matches(line).Count - reads.Count;
        // Each occurrence the read pattern could not match, such as a call whose closing
        // parenthesis is on a later line, is appended as a keyless, non-literal read, so the
        // number of reads equals the number of occurrences.
        for (var index = 0; index < unmatched; index++)
        {
            reads.Add(new ConfigRead(null, false));
        }
        return reads;
    }

    /// <summary>Replaces <c>SYSTEM$GET_TASK_GRAPH_CONFIG('key')</c> with its cached value as a SQL string literal.</summary>
    public static string Inline(string line, IReadOnlyDictionary<string, JsonElement> keys) =>
        ReadRegex.Replace(line, match =>
        {
            // Only a lone literal key found in the cache is replaced; any other call is left
            // exactly as written.
            if (!match.Groups["key"].Success || match.Groups["rest"].Value.Trim().Length != 0 ||
                !keys.TryGetValue(DecodeQuoted(match.Groups["key"].Value), out var value))
            {
                return match.Value;
            }
            // Strings are quoted as text and JSON null becomes NULL. Numbers, booleans, objects
            // and arrays become compact JSON in quotes, so true becomes 'true' and {"a": 1}
            // becomes '{"a":1}'.
            return value.ValueKind switch
            {
                JsonValueKind.String => SqlString(value.GetString() ?? string.Empty),
                JsonValueKind.Null => "NULL",
                _ => SqlString(CompactText(value)),
            };
        });

    private static string CompactText(JsonElement value)
    {
        using var buffer = new MemoryStream();
        // The writer is disposed, which flushes it, before the buffer is read; otherwise the bytes
        // could still be pending.
        using (var writer = new Utf8JsonWriter(buffer, CompactJson))
        {
            value.WriteTo(writer);
        }
        return Encoding.UTF8.GetString(buffer.ToArray());
    }

    /// <summary>
    /// Backslashes and single quotes are both doubled: it's becomes 'it''s' and a\b becomes 'a\\b'.
    /// </summary>
    private static string SqlString(string text) =>
        "'" + text.Replace("\\", "\\\\", StringComparison.Ordinal).Replace("'", "''", StringComparison.Ordinal) + "'";

    private static bool TryReadQuoted(string text, int open, out int end, out string value)
    {
        end = -1;
        value = string.Empty;
        // A backslash skips the next character, a doubled quote is skipped as a pair, and the
        // first lone quote ends the literal; reaching the end of the text without one fails.
        var cursor = open + 1;
        while (cursor < text.Length)
        {
            if (text[cursor] == '\\')
            {
                cursor += 2;
            }
            else if (text[cursor] != '\'')
            {
                cursor++;
            }
            else if (cursor + 1 < text.Length && text[cursor + 1] == '\'')
            {
                cursor += 2;
            }
            else
            {
                // The text between the quotes is decoded, and end points just past the closing
                // quote.
                value = DecodeQuoted(text[(open + 1)..cursor]);
                end = cursor + 1;
                return true;
            }
        }
        return false;
    }

    private static string DecodeQuoted(string body)
    {
        var decoded = new StringBuilder(body.Length);
        for (var offset = 0; offset < body.Length; offset++)
        {
            var symbol = body[offset];
            if (symbol == '\'' && offset + 1 < body.Length && body[offset + 1] == '\'')
            {
                decoded.Append('\'');
                offset++;
                continue;
            }
            // A lone quote or a trailing backslash with nothing after it is copied as is.
            if (symbol != '\\' || offset + 1 >= body.Length)
            {
                decoded.Append(symbol);
                continue;
            }

            var escape = body[++offset];
            if (escape is 'n' or 't' or 'r' or 'b' or 'f')
            {
                decoded.Append(escape switch
                {
                    'n' => '\n',
                    't' => '\t',
                    'r' => '\r',
                    'b' => '\b',
                    _ => '\f',
                });
            }
            else if (escape == '0')
            {
                decoded.Append('\0');
            }
            else if (escape == 'x' && TryHex(body, offset + 1, 2, out var code))
            {
                decoded.Append((char)code);
                offset += 2;
            }
            else if (escape == 'u' && TryHex(body, offset + 1, 4, out code))
            {
                decoded.Append((char)code);
                offset += 4;
            }
            else
            {
                // Any other escaped character stands for itself, so \' gives ' and \\ gives \.
                decoded.Append(escape);
            }
        }
        return decoded.ToString();
    }

    private static bool TryHex(string text, int start, int length, out int code)
    {
        code = 0;
        // The length check comes first so the span never runs past the end of the text.
        return start + length <= text.Length && int.TryParse(
            text.AsSpan(start, length), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code);
    }
}

/// <summary>A read of a task-graph config key; an argument that is not a single literal is marked as not literal.</summary>
internal readonly record struct ConfigRead(string? Key, bool Literal);
