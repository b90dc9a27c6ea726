/*
 * Collects Row.<column> = <rhs>; assignments from script source by regex, groups the right-hand
 * sides per column ignoring case, and classifies each column. A column assigned exactly once to a
 * quoted string, true, false, null or a bare Row.<name> becomes a Literal or an InputCopy. Every
 * other column, including any assigned more than once, becomes Untranslated with its right-hand
 * sides joined by "; ". Null or empty source gives an empty list.
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Parses the output-column assignments out of a script-component Script.Main.
/// </summary>
public static class SsisScriptComponentAssignmentParser
{
    /// <summary>
    /// (?!=) keeps "==" comparisons from counting as assignments. rhs stops at the first ';', so a
    /// semicolon inside a string literal cuts the match short. Example: Row.Name = "x"; gives
    /// column Name and rhs "x" with its quotes.
    /// </summary>
    private static readonly Regex AssignmentRegex = new(
        @"Row\.(?<column>\w+)\s*=(?!=)\s*(?<rhs>[^;]+);",
        RegexOptions.Compiled);

    public static IReadOnlyList<SsisScriptColumnAssignment> Parse(string? source)
    {
        if (string.IsNullOrEmpty(source))
        {
            return Array.Empty<SsisScriptColumnAssignment>();
        }

        // Row.Name and Row.name count as one column, so assigning both makes it Untranslated; the
        // key keeps the first spelling.
        Dictionary<string, List<string>> rhsByColumn = new(StringComparer.OrdinalIgnoreCase);
        foreach (Match match in AssignmentRegex.Matches(source))
        {
            string column = match.Groups["column"].Value;
            if (!rhsByColumn.TryGetValue(column, out List<string>? occurrences))
            {
                occurrences = new List<string>();
                rhsByColumn[column] = occurrences;
            }

            occurrences.Add(match.Groups["rhs"].Value.Trim());
        }

        List<SsisScriptColumnAssignment> assignments = new();
        foreach ((string column, List<string> occurrences) in rhsByColumn)
        {
            if (occurrences.Count == 1 && TryClassify(occurrences[0], out SsisScriptColumnAssignmentKind kind, out string? literal, out string? sourceColumn))
            {
                assignments.Add(new SsisScriptColumnAssignment(column, kind, literal, sourceColumn, UntranslatedSnippet: null!));
                continue;
            }

            //Data-dependent, conditional, reassigned, or untranslatable: report verbatim.
            assignments.Add(new SsisScriptColumnAssignment(
                column,
                SsisScriptColumnAssignmentKind.Untranslated,
                LiteralValue: null,
                SourceColumn: null,
                UntranslatedSnippet: string.Join("; ", occurrences)));
        }

        return assignments;
    }

    private static bool TryClassify(string rhs, out SsisScriptColumnAssignmentKind kind, out string? literal, out string? sourceColumn)
    {
        kind = SsisScriptColumnAssignmentKind.Untranslated;
        literal = null;
        sourceColumn = null;

        // Accepts a quoted string only if no quote remains inside once \" pairs are removed, so
        // "a" + "b" is rejected. Each \" becomes a plain quote in the literal, and other escapes
        // stay as written.
        if (rhs.Length >= 2 && rhs.StartsWith('"') && rhs.EndsWith('"') &&
            !rhs[1..^1].Replace("\\\"", string.Empty).Contains('"'))
        {
            kind = SsisScriptColumnAssignmentKind.Literal;
            literal = rhs[1..^1].Replace("\\\"", "\"");
            return true;
        }

        // Matched ignoring case but stored as written, so True stays "True".
        if (rhs.Equals("true", StringComparison.OrdinalIgnoreCase) ||
            rhs.Equals("false", StringComparison.OrdinalIgnoreCase) ||
            rhs.Equals("null", StringComparison.OrdinalIgnoreCase))
        {
            kind = SsisScriptColumnAssignmentKind.Literal;
            literal = rhs;
            return true;
        }

        // The space and parenthesis checks reject quickly, and the regex confirms that only word
        // characters follow "Row.". Example: "Row.Name" gives sourceColumn "Name", while a bare
        // "Row." gives an empty name, returns false and ends up Untranslated.
        if (rhs.StartsWith("Row.", StringComparison.Ordinal) &&
            rhs.IndexOf(' ', StringComparison.Ordinal) < 0 &&
            rhs.IndexOf('(', StringComparison.Ordinal) < 0 &&
            Regex.IsMatch(rhs, @"^Row\.\w*\z"))
        {
            kind = SsisScriptColumnAssignmentKind.InputCopy;
            sourceColumn = rhs["Row.".Length..];
            return sourceColumn.Length > 0;
        }

        return false;
    }
}
