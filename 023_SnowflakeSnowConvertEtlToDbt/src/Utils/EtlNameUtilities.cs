// Written for this build from its callers; the first commit does not hold this class. Only the members
// called are here. SanitizeIdentifier's flags carry the names the callers pass (two spellings of upper case
// included); their meaning is read from the call sites' comments and how the result is used.
using System.Text;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class EtlNameUtilities
{
    /// <summary>
    /// Turns an ETL name into a Snowflake identifier: brackets and surrounding blanks go, line breaks
    /// become spaces unless <paramref name="useMultipleLines"/>, and a name that is not a plain identifier
    /// is double-quoted. <paramref name="isField"/>, <paramref name="isIdentifier"/> and
    /// <paramref name="caseInsensitive"/> replace every other character by '_' instead, so the result
    /// never needs quotes; reserved words are quoted only when a keyword flag asks for it. An empty
    /// result stays empty ("_" with <paramref name="ensureNonEmpty"/>); null stays null (BaseSsisConfigurator
    /// passes the absent metadata column name) or is empty with <paramref name="allowEmpty"/>.
    /// </summary>
    public static string SanitizeIdentifier(this string name, bool useMultipleLines = false, bool caseInsensitive = false,
        bool uppercase = false, bool upperCase = false, bool forceUpperCase = false, bool lowerCase = false,
        bool isField = false, bool isIdentifier = false, bool allowEmpty = false, bool ensureNonEmpty = false,
        bool spacesToUnderscores = false, bool sanitizeUnderscores = false,
        bool normalizeReservedWordsOrKeywords = false, bool wrapIfKeyword = false, bool attempAddapostrophes = false)
    {
        if (name == null)
        {
            if (allowEmpty) return string.Empty;
            return null;
        }

        var text = name.Trim();
        if (text.Length > 1 && text[0] == '"' && text[^1] == '"') return text;
        text = text.Replace("[", string.Empty).Replace("]", string.Empty);
        if (!useMultipleLines) text = text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
        if (spacesToUnderscores) text = text.Replace(' ', '_');
        var bare = isField || isIdentifier || caseInsensitive;
        if (bare)
        {
            var builder = new StringBuilder(text.Length + 1);
            foreach (var character in text)
                builder.Append(char.IsAsciiLetterOrDigit(character) || character is '_' or '$' ? character : '_');
            if (builder.Length > 0 && char.IsAsciiDigit(builder[0])) builder.Insert(0, '_');
            text = builder.ToString();
        }

        if (sanitizeUnderscores)
        {
            while (text.Contains("__", StringComparison.Ordinal)) text = text.Replace("__", "_");
            text = text.Trim('_');
        }

        if (uppercase || upperCase || forceUpperCase) text = text.ToUpperInvariant();
        else if (lowerCase) text = text.ToLowerInvariant();
        if (text.Length == 0) return ensureNonEmpty ? "_" : string.Empty;

        var plain = !char.IsAsciiDigit(text[0]) && text.All(c => char.IsAsciiLetterOrDigit(c) || c is '_' or '$');
        var keyword = (normalizeReservedWordsOrKeywords || wrapIfKeyword || attempAddapostrophes)
            && SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(text);
        return plain && !keyword ? text : $"\"{text.Replace("\"", "\"\"")}\"";
    }

    /// <summary>Strips one pair of identifier quotes ("x", [x] or `x`), undoubling escaped double quotes.</summary>
    public static string UnwrapSqlIdentifierQuotes(string identifier)
    {
        if (identifier.Length < 2) return identifier;
        var (first, last) = (identifier[0], identifier[^1]);
        if (first == '"' && last == '"') return identifier[1..^1].Replace("\"\"", "\"");
        return (first, last) is ('[', ']') or ('`', '`') ? identifier[1..^1] : identifier;
    }

    /// <summary>File name of the SQL unit for an ETL object: its file-safe name plus ".sql".</summary>
    public static string BuildSqlFileName(string name)
        => FileNameSanitizer.Sanitize(UnwrapSqlIdentifierQuotes(name.Trim())) + ".sql";

    /// <summary>File name of the SQL unit for an already formatted SQL identifier (a procedure name).</summary>
    public static string BuildSqlFileNameFromSqlIdentifier(string identifier)
        => BuildSqlFileName(identifier);
}
