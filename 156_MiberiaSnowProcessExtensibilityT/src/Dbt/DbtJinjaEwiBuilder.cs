using System;
using System.Collections.Generic;
using Snowflake.Jinja.Scanner;

namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Builds the SQL comment that flags a dbt model as unprocessable, using the dbt jinja
/// code SSC-EWI-DBT0001.
/// </summary>
public static class DbtJinjaEwiBuilder
{
    /// <summary>
    /// The breaking message of the dbt jinja EWI.
    /// </summary>
    public const string BreakingMessage = "This dbt model could not be processed because it contains unsupported jinja constructs.";

    /// <summary>
    /// Formats the breaking annotation for a dbt model whose jinja contains constructs that
    /// cannot be mechanically translated.
    /// </summary>
    /// <param name="result">The scan result from <c>JinjaScanner</c>.</param>
    /// <param name="originalContent">
    /// The original dbt file contents. The EWI is placed on a line above them.
    /// </param>
    public static string Build(JinjaScanResult result, string originalContent)
    {
        if (result.IsMigratable)
        {
            return originalContent;
        }

        // Only lines split on '\n' are counted, which is used just to clamp construct line
        // numbers.
        var contentLines = originalContent.Split('\n');
        var annotations = ScanAnnotations(result, contentLines.Length);
        // A model that is not migratable but has no annotations, meaning no unsupported construct
        // and no parse error, is returned unchanged.
        if (annotations.Count == 0)
        {
            return originalContent;
        }

        var builder = new System.Text.StringBuilder();
        // One EWI line is always placed above the content, whatever the number of annotations.
        builder.Append(FormatBreakingEwi()).Append('\n');
        builder.Append(originalContent);
        return builder.ToString();
    }

    /// <summary>
    /// Groups the jinja constructs the scanner could not convert into line-anchored
    /// <see cref="DbtJinjaAnnotation"/>s, one per content line, in the order the lines are
    /// first seen. Placeholders and directives are skipped because they are supported. When
    /// no construct remains but the scanner reported a parse error, a single parse-error
    /// annotation on line 1 is returned.
    /// </summary>
    public static IReadOnlyList<DbtJinjaAnnotation> ScanAnnotations(
        JinjaScanResult result,
        int contentLineCount)
    {
        if (result.IsMigratable)
        {
            return Array.Empty<DbtJinjaAnnotation>();
        }

        // Constructs reported beyond the last line, or before line 1, are moved onto the nearest
        // real line. Empty content clamps to index 0.
        int maxLineIndex = Math.Max(contentLineCount - 1, 0);
        // Group constructs by line, listing each kind once per line.
        var byLine = new Dictionary<int, List<JinjaConstructKind>>();
        var orderedLines = new List<int>();
        foreach (var construct in result.Constructs)
        {
            // Placeholders and directives are supported and produce no EWI.
            // (This scanner names them by kind: the migratable kinds of its JinjaAnalyzer.IsMigratableKind.)
            if (construct.Kind is JinjaConstructKind.Ref or JinjaConstructKind.Source or JinjaConstructKind.Config
                or JinjaConstructKind.If or JinjaConstructKind.Elif or JinjaConstructKind.Else or JinjaConstructKind.EndIf
                or JinjaConstructKind.Comment or JinjaConstructKind.Set or JinjaConstructKind.For or JinjaConstructKind.EndFor
                or JinjaConstructKind.Var or JinjaConstructKind.This or JinjaConstructKind.Target or JinjaConstructKind.Adapter
                or JinjaConstructKind.UnsupportedExpression)
            {
                continue;
            }

            int zeroBased = Math.Clamp(construct.Line - 1, 0, maxLineIndex);
            if (!byLine.TryGetValue(zeroBased, out var kinds))
            {
                kinds = new List<JinjaConstructKind>();
                byLine[zeroBased] = kinds;
                orderedLines.Add(zeroBased);
            }

            if (!kinds.Contains(construct.Kind))
            {
                kinds.Add(construct.Kind);
            }
        }

        if (orderedLines.Count == 0 && !string.IsNullOrEmpty(result.ParseError))
        {
            // Scanner failure with no recorded constructs - still emit a single annotation so
            // the model is flagged and the reader sees the parse failure.
            return new[] { new DbtJinjaAnnotation(1, Array.Empty<JinjaConstructKind>(), IsParseError: true) };
        }

        var output = new List<DbtJinjaAnnotation>(orderedLines.Count);
        foreach (var zeroBasedLine in orderedLines)
        {
            output.Add(new DbtJinjaAnnotation(zeroBasedLine + 1, byLine[zeroBasedLine], IsParseError: false));
        }

        return output;
    }

    /// <summary>
    /// Formats the single-line dbt EWI comment.
    /// </summary>
    private static string FormatBreakingEwi()
        => "!!!RESOLVE EWI!!! /*** SSC-EWI-DBT0001 - " + BreakingMessage + " ***/!!!";
}
