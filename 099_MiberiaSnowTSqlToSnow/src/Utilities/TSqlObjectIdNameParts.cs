using System.Collections.Generic;
using System.Text;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Splits a constant OBJECT_ID name into parts, resolving T-SQL bracket
/// delimited identifiers ([name]) before dot separators.
/// Plain names must stay byte-identical to a plain split('.').
/// </summary>
public static class TSqlObjectIdNameParts
{
    private const char PartSeparator = '.';
    private const char OpenBracket = '[';
    private const char CloseBracket = ']';
    internal const char DoubleQuote = '"';

    public static IReadOnlyList<string> Split(string name)
    {
        // Bracketed parsing wins; a name it rejects falls back to a plain split, so plain names
        // split exactly as split('.') would.
        if (TrySplitDelimited(name, out var parts))
        {
            return parts;
        }
        return name.Split(PartSeparator);
    }

    /// <summary>
    /// True when a part list reads as [schema.]object with no database
    /// qualifier: one part, or object preceded by a non-sys schema part.
    /// </summary>
    public static bool TryReadSchemaAndObject(
        IReadOnlyList<string> parts,
        out string schemaPart,
        out string objectPart)
    {
        schemaPart = string.Empty;
        objectPart = string.Empty;
        var count = parts.Count;
        // Three or more parts carry a database qualifier and are rejected, as is a blank object
        // part.
        if (count < 1 || count > 2 || string.IsNullOrWhiteSpace(parts[parts.Count - 1]))
        {
            return false;
        }
        // Only trailing spaces are trimmed, matching SQL Server ignoring trailing blanks in
        // identifiers; leading spaces stay significant.
        objectPart = parts[parts.Count - 1].TrimEnd(' ');
        if (parts.Count == 1)
        {
            return true;
        }
        schemaPart = parts[0].TrimEnd(' ');
        // A blank schema part or a sys schema makes the name unreadable as schema plus object.
        return !string.IsNullOrWhiteSpace(schemaPart)
            && !TSqlObjectIdExistencePredicate.SameIdentifier(schemaPart, "sys");
    }

    /// <summary>
    /// Splits a bracket-delimited name; returns false (so the caller falls back
    /// to the plain split) when a bracket is unterminated or misplaced.
    /// </summary>
    private static bool TrySplitDelimited(string name, out List<string> parts)
    {
        parts = new List<string>();
        var position = 0;
        while (true)
        {
            if (position < name.Length && name[position] == OpenBracket)
            {
                if (!TryReadDelimitedPart(name, ref position, out var part))
                {
                    return false;
                }
                parts.Add(part);
            }
            else
            {
                var start = position;
                while (position < name.Length && name[position] != PartSeparator)
                {
                    // A bracket inside an unbracketed part is misplaced, e.g. a[b].c, and forces
                    // the plain-split fallback.
                    if (name[position] == OpenBracket || name[position] == CloseBracket)
                    {
                        return false;
                    }
                    position++;
                }
                // Empty parts are kept, so "a..b" yields three parts as split('.') would.
                parts.Add(name.Substring(start, position - start));
            }
            if (position == name.Length)
            {
                return true;
            }
            // After a bracketed part only a dot or the end may follow; "[a]b" is rejected here.
            if (name[position] != PartSeparator)
            {
                return false;
            }
            position++;
        }
    }

    /// <summary>
    /// position starts at the opening [; returns the unescaped contents
    /// ([]] is the escaped ] for SQL Server) and advances past the close.
    /// </summary>
    private static bool TryReadDelimitedPart(string name, ref int position, out string part)
    {
        part = string.Empty;
        var contents = new StringBuilder();
        var scan = position + 1;
        while (scan < name.Length)
        {
            if (name[scan] != CloseBracket)
            {
                contents.Append(name[scan]);
                scan++;
                continue;
            }
            // A doubled ]] inside brackets is one literal ], e.g. [a]]b] reads as a]b.
            if (scan + 1 < name.Length && name[scan + 1] == CloseBracket)
            {
                contents.Append(CloseBracket);
                scan += 2;
                continue;
            }
            part = contents.ToString();
            position = scan + 1;
            return true;
        }
        // Reaching the end without a lone ] means the bracket was never closed.
        return false;
    }
}
