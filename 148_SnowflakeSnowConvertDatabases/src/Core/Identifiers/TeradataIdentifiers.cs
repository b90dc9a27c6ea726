using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.Core.Identifiers;


/// <summary>
/// Helpers for Teradata qualified names; quote state is tracked by toggling on every double quote,
/// so a doubled quote inside a quoted part toggles twice and leaves the state unchanged.
/// </summary>
public static class TeradataIdentifiers
{
    // Matches a two-part name whose parts are either double-quoted or plain identifiers.
    private static readonly Regex TwoPartName = new(
        "((?:\"(?:[^\"]|\"\")*\"|(?:[A-Za-z_]|[^\\x00-\\x7F])(?:[A-Za-z0-9_$]|[^\\x00-\\x7F])*))\\.((?:\"(?:[^\"]|\"\")*\"|(?:[A-Za-z_]|[^\\x00-\\x7F])(?:[A-Za-z0-9_$]|[^\\x00-\\x7F])*))",
        RegexOptions.Compiled);

    /// <summary>
    /// The pattern accepts quoted parts with doubled quotes, or plain parts that start with a
    /// letter, an underscore or any non-ASCII character.
    /// </summary>
    public static string StripLeadingDatabaseQualifierFromCreateStatement(string objectDefinition)
        => DdlUtils.StripLeadingDatabaseQualifierFromCreateStatement(objectDefinition, TwoPartName);

    /// <summary>
    /// Returns only the terminal identifier of a possibly-dotted (and possibly quoted)
    /// reference, e.g. <c>SYSADMIN.TABLE</c> -&gt; <c>TABLE</c>, <c>"db"."t"</c> -&gt; <c>t</c>.
    /// Splits on dots that are outside of quotes, so a quoted part may itself contain a dot.
    /// </summary>
    public static string GetObjectNamePart(string qualifiedName)
    {
        // Null, empty and whitespace-only input comes back unchanged rather than throwing.
        if (string.IsNullOrWhiteSpace(qualifiedName))
        {
            return qualifiedName;
        }

        // Stays -1 when there is no unquoted dot, so the slice below takes the whole string.
        var splitIndex = -1;
        var insideQuotes = false;
        for (var index = 0; index < qualifiedName.Length; index++)
        {
            if (qualifiedName[index] == '"')
            {
                insideQuotes = !insideQuotes;
                continue;
            }

            if (qualifiedName[index] == '.' && !insideQuotes)
            {
                // Overwritten on each unquoted dot, so only the last one counts: "a.b.c" gives
                // "c".
                splitIndex = index;
            }
        }

        var objectPart = qualifiedName[(splitIndex + 1)..].Trim();
        // A trailing dot such as "db." leaves an empty part, and then the original input is
        // returned.
        return objectPart.Length == 0
            ? qualifiedName
            : RedshiftIdentifiers.UnquoteIdentifierPart(objectPart);
    }

    /// <summary>
    /// Quotes each dotted part of a qualified name (stripping any existing source quoting), so
    /// every part resolves case-sensitively.
    /// </summary>
    public static string QuoteQualifiedName(string qualifiedName)
    {
        // Every part is kept, including empty ones, so "a..b" yields three parts and the middle
        // one becomes "".
        var parts = new List<string>();
        var segmentStart = 0;
        var insideQuotes = false;
        for (var index = 0; index < qualifiedName.Length; index++)
        {
            if (qualifiedName[index] == '"')
            {
                insideQuotes = !insideQuotes;
                continue;
            }

            if (qualifiedName[index] == '.' && !insideQuotes)
            {
                parts.Add(qualifiedName[segmentStart..index]);
                segmentStart = index + 1;
            }
        }

        parts.Add(qualifiedName[segmentStart..]);
        // Embedded quotes are doubled after unquoting, so a part containing a quote stays a single
        // valid quoted identifier.
        return string.Join('.', parts.Select(part =>
            $"\"{RedshiftIdentifiers.UnquoteIdentifierPart(part.Trim()).Replace("\"", "\"\"")}\""));
    }
}
