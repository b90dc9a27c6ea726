using System.Text.RegularExpressions;
using Snowflake.SnowConvert.EtlToDbt.Arrange;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

/// <summary>
/// Parses Informatica's INI-style parameter-file text without resolving it or
/// writing any artefacts.
/// </summary>
public static class InfPcParameterFileParser
{
    private static readonly Regex HeadingRegex = new(
        @"^\s*\[(.*)\]\s*$",
        RegexOptions.Compiled);

    /// <summary>
    /// Content may be empty, giving an empty list; the source name is stored on each definition.
    /// </summary>
    public static IReadOnlyList<InfPcParameterDefinition> Parse(string content, string sourceName)
    {
        ArgumentNullException.ThrowIfNull(content);
        ArgumentException.ThrowIfNullOrWhiteSpace(sourceName);

        var definitions = new List<InfPcParameterDefinition>();
        var section = InfPcParameterSectionKind.Global;
        // Splitting on LF and trimming a trailing CR below handles both LF and CRLF endings.
        var lines = content.Split('\n');

        for (var index = 0; index < lines.Length; index++)
        {
            // Line numbers are one-based.
            var lineNumber = index + 1;
            var line = lines[index];
            if (line.EndsWith('\r'))
            {
                line = line[..^1];
            }

            // Comment lines are ignored even when they contain '='.
            if (line.TrimStart().StartsWith('#'))
            {
                continue;
            }

            var equalsIndex = line.IndexOf('=');
            if (equalsIndex < 0)
            {
                // Every non-assignment line is a heading attempt: consecutive
                // headings and blank lines are legal, and a malformed heading
                // must not steal the section of the assignments below it.
                section = ReadHeading(line, section);
                continue;
            }

            // The name runs to the first '=', so values may contain further '=' characters; the
            // name is not trimmed.
            var name = line[..equalsIndex];
            var rawValue = line[(equalsIndex + 1)..];
            // An assignment with a blank name is dropped without changing the section.
            if (string.IsNullOrWhiteSpace(name))
            {
                continue;
            }

            definitions.Add(new InfPcParameterDefinition(
                Name: name,
                Value: NormalizeValue(rawValue),
                Section: section,
                Line: lineNumber,
                Source: sourceName));
        }

        return definitions;
    }

    /// <summary>
    /// Returns the new current section when <paramref name="line" /> is a
    /// well-formed Informatica heading, or <paramref name="current" /> when it
    /// is blank, a comment, or malformed. Only the wording of Informatica
    /// scope selectors is honoured.
    /// </summary>
    private static InfPcParameterSectionKind ReadHeading(string line, InfPcParameterSectionKind current)
    {
        var match = HeadingRegex.Match(line);
        if (!match.Success)
        {
            return current;
        }

        var bracketed = match.Groups[1].Value.Trim();
        if (bracketed.Length == 0)
        {
            return current;
        }

        // Checks run from narrowest scope out, so a heading naming a session inside a workflow,
        // e.g. [F.WF:w.ST:s], becomes Session.
        if (bracketed.Contains(".ST:", StringComparison.OrdinalIgnoreCase))
        {
            return InfPcParameterSectionKind.Session;
        }

        if (bracketed.Contains(".WT:", StringComparison.OrdinalIgnoreCase))
        {
            return InfPcParameterSectionKind.Worklet;
        }

        if (bracketed.Contains(".WF:", StringComparison.OrdinalIgnoreCase))
        {
            return InfPcParameterSectionKind.Workflow;
        }

        if (bracketed.Equals("Global", StringComparison.OrdinalIgnoreCase))
        {
            return InfPcParameterSectionKind.Global;
        }

        // Any other bracketed name is a folder scope.
        return InfPcParameterSectionKind.Folder;
    }

    /// <summary>
    /// Whitespace-only values become empty; any other value keeps its surrounding whitespace.
    /// </summary>
    private static string NormalizeValue(string rawValue)
    {
        if (string.IsNullOrWhiteSpace(rawValue))
        {
            return string.Empty;
        }

        return rawValue;
    }
}
