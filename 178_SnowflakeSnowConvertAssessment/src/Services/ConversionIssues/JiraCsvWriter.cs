using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Assessment.Models.ConversionIssues;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>Writes the per-EWI Jira CSV from the conversion-issues rows.
/// The importer maps columns by position and the header carries four label columns.</summary>
public static partial class JiraCsvWriter
{
    /// <summary>
    /// Column order is the import contract; the four Labels columns line up with the four label
    /// cells built per row, so adding or moving a column shifts every later value.
    /// </summary>
    private const string Header =
        "Summary,Issue Type,Area,Objects With Only This EWI,Occurrences,Total Partial Objects," +
        "Impacted Code Units,Customers,Labels,Labels,Labels,Labels,Description";

    /// <summary>Line break written after the header and after each record.</summary>
    private const string RecordSeparator = "\r\n";

    /// <summary>
    /// Declared but unused; the trimming code writes its own ellipsis literal, so changing this
    /// constant alters nothing.
    /// </summary>
    private const string Ellipsis = "…";

    /// <summary>Maximum length of the Summary cell; longer summaries are trimmed.</summary>
    public const int SummaryLimit = 255;

    /// <summary>Maximum length of the Description cell.</summary>
    public const int DescriptionLimit = 100_000;

    /// <summary>Maximum length of a single excerpt line once the description is still over budget.</summary>
    public const int LongLineLimit = 500;

    /// <summary>Label given to every row that is not an ETL row.</summary>
    public const string SqlCodeConversionLabel = "sql-code-conversion";

    /// <summary>One CSV UTF-8 with a header row, RFC 4180 quoting, and formula-injection neutralization.</summary>
    /// <param name="etlTarget">Resolved --etl-target. Null/empty is treated as "dbt".</param>
    public static string Write(
        IReadOnlyList<ConversionIssueRow> rows,
        string sourceLanguage,
        string customer,
        string? engineVersion = null,
        string? etlTarget = null,
        IReadOnlyList<string>? etlScriptingPlatforms = null)
    {
        var result = new StringBuilder();
        result.Append(Header).Append(RecordSeparator);

        foreach (var row in rows)
        {
            // Exactly thirteen cells to match the thirteen header columns, and the order must
            // follow the header.
            var cells = new[]
            {
                Summary(row, sourceLanguage),
                "Bug",
                "Migrations",
                row.ObjectsWithOnlyThisEwi.ToString(CultureInfo.InvariantCulture),
                row.Count.ToString(CultureInfo.InvariantCulture),
                row.TotalPartialObjects.ToString(CultureInfo.InvariantCulture),
                string.Join("; ", row.ObjectTypes),
                customer,
                "agentic-pr-ready",
                "SC-SQL-Support",
                IsEtlRow(row, sourceLanguage) ? "" : SqlCodeConversionLabel,
                InputPlatform(row, sourceLanguage),
                Description(row, sourceLanguage, engineVersion, etlTarget, etlScriptingPlatforms),
            };
            // Every cell goes through Escape, including the constant ones, so a comma or newline
            // in customer or in the description never splits the record.
            result.Append(string.Join(',', cells.Select(Escape))).Append(RecordSeparator);
        }
        return result.ToString();
    }

    private static string Summary(
        ConversionIssueRow row,
        string sourceLanguage)
    {
        var name = OneLine(row.Name);
        var detail = OneLine(row.Description);
        var inputPlatform = InputPlatform(row, sourceLanguage);
        // The count is zero-padded to five digits so summaries sort by occurrences as text, for
        // example 42 becomes [00042]; counts above 99999 simply grow wider.
        var full = $"[{inputPlatform}][{row.Count:00000}] {row.Code}: {name}";
        if (detail.Length > 0 && !full.Contains(detail, StringComparison.OrdinalIgnoreCase))
        {
            // When the detail already begins with or restates the name, the detail replaces the
            // name instead of repeating it after a dash.
            full = name.Length > 0 && (detail.StartsWith(name, StringComparison.OrdinalIgnoreCase) ||
                                       DescriptionRestatesName(name, detail))
                ? $"[{inputPlatform}][{row.Count:00000}] {row.Code}: {detail}"
                : $"{full} - {detail}";
        }
        return TrimSummary(full);
    }

    /// <summary>Trims an over-long summary at a word boundary with an ellipsis rather than
    /// a hard cut mid-word, still bounded by the Jira SummaryLimit.</summary>
    private static string TrimSummary(string text)
    {
        if (text.Length <= SummaryLimit)
        {
            return text;
        }
        // One character is kept back so the appended ellipsis still fits: 254 characters plus the
        // ellipsis make 255.
        var cut = SummaryLimit - 1;
        var trimmed = text[..cut];
        var wordBoundary = trimmed.LastIndexOf(' ');
        // A word break is only used when it falls in the second half of the cut, at 127 or later;
        // an earlier break would throw away too much text, so the hard cut is used instead.
        if (wordBoundary >= cut / 2)
        {
            var cleaned = trimmed[..wordBoundary].TrimEnd(' ', '-', ',', ':');
            // If stripping trailing separators leaves nothing, the hard cut is used instead of a
            // lone ellipsis.
            if (cleaned.Length > 0)
            {
                return cleaned + "…";
            }
        }
        return trimmed + "…";
    }

    /// <summary>True when the description's leading significant words repeat the EWI name.</summary>
    private static bool DescriptionRestatesName(string name, string description)
    {
        var nameWords = SignificantWords(name);
        var descriptionWords = SignificantWords(description);
        // An empty name never counts as restated, so a blank name cannot swallow the description.
        if (nameWords.Count == 0 || descriptionWords.Count < nameWords.Count)
        {
            return false;
        }
        for (var i = 0; i < nameWords.Count; i++)
        {
            if (!string.Equals(nameWords[i], descriptionWords[i], StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>Words of a phrase with articles dropped, for name-restatement checks.</summary>
    private static List<string> SignificantWords(string text)
    {
        List<string> words = [];
        foreach (Match word in SummaryWord().Matches(text))
        {
            if (!SummaryArticles.Contains(word.Value))
            {
                words.Add(word.Value);
            }
        }
        return words;
    }

    private static HashSet<string> SummaryArticles { get; } =
        new(StringComparer.OrdinalIgnoreCase) { "a", "an", "the" };

    private static string OneLine(string? text) =>
        string.Join(' ', (text ?? "").Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));

    /// <summary>The body: metadata block, problem description, then the source and
    /// converted excerpts, shrunk step by step until it fits the DescriptionLimit.</summary>
    private static string Description(
        ConversionIssueRow row,
        string sourceLanguage,
        string? engineVersion,
        string? etlTarget,
        IReadOnlyList<string>? etlScriptingPlatforms)
    {
        var source = StripLinePrefixes(row.Sample.SourceCode);
        var converted = StripLinePrefixes(row.Sample.ConvertedExcerpt);
        var body = Render(row, sourceLanguage, engineVersion, etlTarget, etlScriptingPlatforms, source, converted);
        // Each fallback only runs when the previous render is still over budget, so short rows
        // keep their full excerpts.
        if (body.Length <= DescriptionLimit)
        {
            return body;
        }

        // Over budget: use the shrunk source excerpt.
        source = StripLinePrefixes(CodeExcerpt.ShrinkSource(row.Sample.SourceCode));
        // The converted excerpt is left whole at this step; only the source is shrunk.
        body = Render(row, sourceLanguage, engineVersion, etlTarget, etlScriptingPlatforms, source, converted);
        if (body.Length <= DescriptionLimit)
        {
            return body;
        }

        // Still over: cap the long lines of both excerpts, then cut at the limit.
        body = Render(
            row,
            sourceLanguage,
            engineVersion,
            etlTarget,
            etlScriptingPlatforms,
            CapLongLines(source),
            CapLongLines(converted));
        // The final cut counts characters, so it can split a line or the closing noformat marker.
        return body.Length > DescriptionLimit ? body[..DescriptionLimit] : body;
    }

    /// <summary>Cuts every line longer than LongLineLimit and marks it with an ellipsis.</summary>
    private static string CapLongLines(string text) =>
        string.Join('\n', text.Split('\n').Select(line =>
            line.Length <= LongLineLimit ? line : line[..LongLineLimit] + "…"));

    /// <summary>"Informatica" for .xml sources, "SSIS" for .dtsx sources; otherwise the
    /// component or, without a source path, the object types decide, else the source language.</summary>
    internal static string InputPlatform(ConversionIssueRow row, string sourceLanguage)
    {
        var extension = Path.GetExtension(row.Sample.SourcePath ?? "");
        // The file extension takes priority over Component and object types.
        if (extension.Equals(".xml", StringComparison.OrdinalIgnoreCase))
        {
            return "Informatica";
        }
        if (extension.Equals(".dtsx", StringComparison.OrdinalIgnoreCase))
        {
            return "SSIS";
        }
        if (!string.IsNullOrEmpty(row.Sample.Component))
        {
            // A backslash in the component path is read as SSIS; any other non-empty component is
            // read as Informatica.
            return row.Sample.Component.Contains('\\', StringComparison.Ordinal)
                ? "SSIS"
                : "Informatica";
        }
        // With a source path that is neither .xml nor .dtsx, the object types are never consulted.
        if (!string.IsNullOrEmpty(row.Sample.SourcePath))
        {
            return sourceLanguage;
        }
        foreach (var type in row.ObjectTypes)
        {
            if (type.Contains("Informatica", StringComparison.OrdinalIgnoreCase))
            {
                return "Informatica";
            }
            if (type.Contains("SSIS", StringComparison.OrdinalIgnoreCase))
            {
                return "SSIS";
            }
        }
        return sourceLanguage;
    }

    /// <summary>True when the row comes from a package entry or its input platform is
    /// Informatica or SSIS. ETL rows drop the sql-code-conversion label and get a Target line.</summary>
    internal static bool IsEtlRow(ConversionIssueRow row, string sourceLanguage)
    {
        // Every instance of a package ticket is ETL: the unit it came from is the package.
        if (!string.IsNullOrEmpty(row.Sample.PackageEntry))
        {
            return true;
        }
        var inputPlatform = InputPlatform(row, sourceLanguage);
        return inputPlatform == "Informatica" || inputPlatform == "SSIS";
    }

    /// <summary>Resolves the per-row Target line: "dbt" by default, "Snowflake Scripting" when
    /// --etl-target is snowflake_scripting and the row's family is in the selected set.
    /// Returns null for non-ETL rows and for an unknown target.</summary>
    internal static string? EtlTargetLabel(
        ConversionIssueRow row,
        string sourceLanguage,
        string? etlTarget,
        IReadOnlyList<string>? etlScriptingPlatforms)
    {
        if (!IsEtlRow(row, sourceLanguage))
        {
            return null;
        }
        // Null, empty or whitespace-only targets default to dbt, matching the Write parameter
        // contract.
        if (string.IsNullOrWhiteSpace(etlTarget) || etlTarget.Equals("dbt", StringComparison.OrdinalIgnoreCase))
        {
            return "dbt";
        }
        if (!etlTarget.Equals("snowflake_scripting", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        // An empty selection means informatica only.
        var platform = InputPlatform(row, sourceLanguage).Equals("SSIS", StringComparison.OrdinalIgnoreCase)
            ? "ssis"
            : "informatica";
        // Unknown platform names are dropped and the rest are compared lower-case, so "SSIS" and
        // "ssis" select the same family.
        var scope = new HashSet<string>(
            (etlScriptingPlatforms ?? [])
                .Select(p => p.ToLowerInvariant())
                .Where(p => p is "ssis" or "informatica"));
        if (scope.Count == 0)
        {
            scope.Add("informatica");
        }
        return scope.Contains(platform) ? "Snowflake Scripting" : "dbt";
    }

    /// <summary>Header block, problem description, then the two code blocks.</summary>
    private static string Render(
        ConversionIssueRow row,
        string sourceLanguage,
        string? engineVersion,
        string? etlTarget,
        IReadOnlyList<string>? etlScriptingPlatforms,
        string source,
        string converted)
    {
        // One line per field.
        var problem = string.IsNullOrEmpty(row.ProblemDescription)
            ? "<!-- ewi-skill:agent-must-fill -->"
            : row.ProblemDescription;
        var objectTypes = row.ObjectTypes.Count == 0 ? "" : string.Join(", ", row.ObjectTypes);
        List<string> header =
        [
            "h1. Issue Information",
            $"\\\\ *EWI Code*: {row.Code}",
            $"\\\\ *Issue Type*: {row.IssueType}",
            $"\\\\ *Description*: {row.Description}",
            $"\\\\ *Occurrences*: {row.Count}",
            $"\\\\ *Object Types*: {objectTypes}",
        ];
        if (!string.IsNullOrEmpty(row.Sample.Component))
        {
            header.Add($"\\\\ *Component*: {row.Sample.Component}");
        }
        if (!string.IsNullOrEmpty(row.Sample.PackageEntry))
        {
            header.Add($"\\\\ *Full package*: {Path.GetFileName(row.Sample.PackageEntry)} (attached to this ticket)");
        }
        // The Source Language line shows the resolved input platform, not the raw sourceLanguage
        // argument.
        header.Add($"\\\\ *Source Language*: {InputPlatform(row, sourceLanguage)}");
        var etlTargetLabel = EtlTargetLabel(row, sourceLanguage, etlTarget, etlScriptingPlatforms);
        if (etlTargetLabel is not null)
        {
            header.Add($"\\\\ *Target*: {etlTargetLabel}");
        }
        header.Add($"\\\\ *Engine Version*: {engineVersion}");
        header.Add("h1. Problem Description");
        const char EndOfLine = '\n';
        List<string> data = [..header];
        data.Add($"\\\\ {problem}");
        data.AddRange(CodeExamplesIntro(row));
        data.AddRange(
        [
            "h1. Code Examples",
            $"h2. Original input code ({InputPlatform(row, sourceLanguage)})",
            "{noformat}",
            source,
            "{noformat}",
            "h2. Converted Code",
            "{noformat}",
            converted,
            "{noformat}",
        ]);
        return string.Join(EndOfLine, data);
    }

    private static IEnumerable<string> CodeExamplesIntro(ConversionIssueRow row) =>
        string.IsNullOrEmpty(row.Sample.PackageEntry)
            ? []
            : ["The excerpt in Code Examples is the focused view of where the issue is. The full package is attached to this ticket."];

    /// <summary>Strips the "N | " line-number gutter from each excerpt line.</summary>
    private static string StripLinePrefixes(string? text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return "";
        }
        // The gutter is only removed at line start and only in the "digits, space, bar, space"
        // form; other bars are kept.
        return string.Join('\n', text.Split('\n').Select(line => LinePrefix().Replace(line, "")));
    }

    /// <summary>RFC 4180: quote values containing comma/quote/newline. Cells that a spreadsheet
    /// would evaluate as a formula (leading =,+,-,@ or tab/CR) are prefixed with an apostrophe.</summary>
    private static string Escape(string value)
    {
        // Neutralizing runs before quoting, so the apostrophe ends up inside the quotes.
        var safe = NeutralizeFormula(value ?? "");
        if (safe.Contains('"') || safe.Contains(',') || safe.Contains('\n') || safe.Contains('\r'))
        {
            return $"\"{safe.Replace("\"", "\"\"", StringComparison.Ordinal)}\"";
        }
        return safe;
    }

    private static string NeutralizeFormula(string text) =>
        text.Length > 0 && text[0] is '=' or '+' or '-' or '@' or '\t' or '\r' ? $"'{text}" : text;

    [GeneratedRegex(@"^\d+ \| ")]
    private static partial Regex LinePrefix();

    [GeneratedRegex(@"[A-Za-z0-9']+")]
    private static partial Regex SummaryWord();
}
