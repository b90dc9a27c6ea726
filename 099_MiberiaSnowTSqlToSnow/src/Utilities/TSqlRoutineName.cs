using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// The one reading of a routine name for comparison duty: the dot-separated
/// components with their delimiters removed, compared case-insensitively.
/// </summary>
public static class TSqlRoutineName
{
    /// <summary>
    /// Bracket- and quote-aware component grammar:
    /// <list type="bullet">
    /// <item><c>[one.two]</c> and <c>"one.two"</c> are one delimited
    /// component, and <c>]]</c> escapes inside <c>[...]</c>;</item>
    /// <item>parts are trimmed (space-spaced <c>[dbo] . [x]</c>
    /// reads the same name);</item>
    /// <item>a name that is empty, contains <c>;</c>, has unbalanced
    /// brackets or quotes, or ends in an empty component reads no last
    /// component at all.</item>
    /// </list>
    /// Returns the last component, else null.
    /// </summary>
    public static string Unqualified(string name)
    {
        var parts = ReadParts(name);
        return parts is null ? null : parts[^1];
    }

    /// <summary>
    /// Component-delimiter grammar of <see cref="Unqualified"/> for callers
    /// that only admit unqualified names: the single component, else null.
    /// </summary>
    public static string SingleComponent(string name)
    {
        var parts = ReadParts(name);
        return parts is { Count: 1 } ? parts[0] : null;
    }

    public static IReadOnlyList<string> Parts(string name) => ReadParts(name);

    private static List<string> ReadParts(string name)
    {
        // A semicolon could chain a second statement, so such a name reads as no name at all.
        if (string.IsNullOrWhiteSpace(name) || name.Contains(';', StringComparison.Ordinal))
        {
            return null;
        }

        var parts = new List<string>();
        var depth = 0;
        var inQuote = false;
        var start = 0;
        for (var index = 0; index < name.Length; index++)
        {
            switch (name[index])
            {
                case '"':
                    // Inside quotes, brackets and dots are plain characters; a doubled quote
                    // simply toggles twice.
                    inQuote = !inQuote;
                    break;
                case '[' when !inQuote:
                    depth++;
                    break;
                // A doubled ]] inside brackets is an escaped bracket and must not close the
                // component.
                case ']' when !inQuote && depth > 0 && index + 1 < name.Length && name[index + 1] == ']':
                    index++;
                    break;
                case ']' when !inQuote:
                    depth--;
                    break;
                case '.' when depth == 0 && !inQuote:
                    parts.Add(Undelimit(name[start..index].Trim()));
                    start = index + 1;
                    break;
            }

            // A stray ] closing more than was opened makes the name unbalanced, so reading stops
            // at once.
            if (depth < 0)
            {
                return null;
            }
        }

        if (depth != 0 || inQuote)
        {
            return null;
        }

        var last = Undelimit(name[start..].Trim());
        // A trailing dot or an empty delimiter such as [] leaves an empty last part, which rejects
        // the whole name.
        if (string.IsNullOrEmpty(last))
        {
            return null;
        }

        parts.Add(last);
        return parts;
    }

    /// <summary>
    /// Case-insensitive comparer for routine-name identities.
    /// </summary>
    public static readonly StringComparer Comparer = StringComparer.OrdinalIgnoreCase;

    public static HashSet<string> NewIdentitySet() => new(Comparer);

    private static string Undelimit(string part)
    {
        if (part.Length > 1 && part[0] == '[' && part[^1] == ']')
        {
            // Inner blanks are trimmed after undelimiting, so [ x ] reads as x.
            return part[1..^1].Replace("]]", "]", StringComparison.Ordinal).Trim();
        }

        if (part.Length > 1 && part[0] == '"' && part[^1] == '"')
        {
            return part[1..^1].Trim();
        }

        return part;
    }
}
