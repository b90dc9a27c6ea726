namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

/// <summary>
/// Rules for the Analysis Copilot output: shape, size, and classification.
/// </summary>
internal static class InformaticaAnalysisValidator
{
    /// <summary>
    /// Length is counted in runes after trimming the section body; word count splits on any
    /// whitespace.
    /// </summary>
    private const int MinClassificationChars = 200;
    private const int MinClassificationWords = 50;
    private const int MinSectionChars = 100;
    private const int MinSectionWords = 30;

    public static readonly IReadOnlyList<string> Classifications =
    [
        "Data Transformation",
        "Ingestion",
        "Configuration & Control",
        "Mixed: Ingestion + Transformation",
    ];

    /// <summary>
    /// Order matters: sections are checked in this order and the first failing one is reported.
    /// Headers are matched case-sensitively, first occurrence only.
    /// </summary>
    private static readonly (string Header, int MinChars, int MinWords)[] RequiredSections =
    [
        ("Classification:", MinClassificationChars, MinClassificationWords),
        ("Sources & Destinations:", MinSectionChars, MinSectionWords),
        ("Purpose:", MinSectionChars, MinSectionWords),
        ("Conversion:", MinSectionChars, MinSectionWords),
    ];

    /// <summary>
    /// Null when valid, otherwise what is wrong.
    /// </summary>
    public static string? FirstViolation(string analysis)
    {
        if (string.IsNullOrWhiteSpace(analysis))
        {
            return "Analysis text is empty";
        }

        foreach (var (header, minChars, minWords) in RequiredSections)
        {
            // Only the first occurrence of a header counts, so a header repeated later in the text
            // is treated as ending the section body of whichever section precedes it.
            var start = analysis.IndexOf(header, StringComparison.Ordinal);
            if (start < 0)
            {
                return $"Missing required section: {header}";
            }

            var bodyStart = start + header.Length;

            // A section's body ends where the next section begins, wherever that is in the
            // text.
            var bodyEnd = analysis.Length;
            foreach (var (other, _, _) in RequiredSections)
            {
                // A header never bounds its own body; only another header found after this body
                // starts can end it. If none follows, the body runs to the end of the text.
                var next = other == header ? -1 : analysis.IndexOf(other, StringComparison.Ordinal);
                if (next > bodyStart && next < bodyEnd)
                {
                    bodyEnd = next;
                }
            }

            var body = analysis[bodyStart..bodyEnd].Trim();

            // Runes, not chars — a character outside the basic plane counts once.
            var chars = body.EnumerateRunes().Count();
            if (chars < minChars)
            {
                return $"Section '{header}' too short: {chars} chars (minimum {minChars})";
            }

            // A null separator array splits on all whitespace, so runs of spaces or newlines yield
            // no empty words.
            var words = body.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries).Length;
            if (words < minWords)
            {
                return $"Section '{header}' too few words: {words} words (minimum {minWords})";
            }
        }

        return null;
    }

    /// <summary>
    /// What to show the user when validation fails.
    /// </summary>
    public static string Guidance(string workflowPath, string violation)
    {
        var requirements = string.Join(
            "\n",
            RequiredSections.Select(s => $"  - {s.Header} (min {s.MinChars} chars, {s.MinWords} words)"));
        return $"Validation failed for {workflowPath}:\n  {violation}\n\n"
            + $"Required sections:\n{requirements}";
    }

    /// <summary>
    /// Null when valid. Exact, ordinal match against the allowed classifications.
    /// </summary>
    public static string? ClassificationViolation(string? classification)
    {
        // Whitespace-only input is reported as empty rather than as an invalid value.
        if (string.IsNullOrWhiteSpace(classification))
        {
            return "Classification is empty";
        }

        // Ordinal comparison: "ingestion" or "Ingestion " with a trailing space is rejected.
        if (!Classifications.Contains(classification, StringComparer.Ordinal))
        {
            var allowed = string.Join(", ", Classifications.Select(c => $"\"{c}\""));
            return $"Invalid classification '{classification}'. Must be one of: {allowed}";
        }

        return null;
    }
}
