using System.Reflection;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.CodeSync;

/// <summary>
/// Extracts EWI (Error, Warning, Issue) codes from SQL file content.
/// </summary>
/// <remarks>
/// Apart from active resolve markers, only codes found within SQL comments are extracted. A line is considered a comment if:
/// <list type="bullet">
/// <item><description>It starts with <c>--</c> (single-line comment)</description></item>
/// <item><description>It contains <c>/*</c> and <c>*/</c> (multi-line comment on a single line)</description></item>
/// <item><description>It contains <c>/*</c> but no <c>*/</c> (start of multi-line comment)</description></item>
/// </list>
/// </remarks>
public class IssuesService : IIssuesService
{
    private readonly IFileSystemService _fileSystemService;

    /// <summary>
    /// Pattern to match EWI codes (e.g. SSC‑EWI‑NUMBER0000).
    /// </summary>
    private static readonly Regex EwiPattern = CreateIssueCodePattern("EWI");

    /// <summary>
    /// Pattern to match NORVEVEX codes (e.g. SSC‑NORVEVEX‑SF0000).
    /// </summary>
    private static readonly Regex NorvevexPattern = CreateIssueCodePattern("NORVEVEX");

    /// <summary>
    /// Pattern to match OOS codes (e.g. SSC‑OOS‑ERLANG0000).
    /// </summary>
    private static readonly Regex OosPattern = CreateIssueCodePattern("OOS");

    /// <summary>
    /// Pattern to match PRF codes (e.g. SSC‑PRF‑SF0001).
    /// </summary>
    private static readonly Regex PrfPattern = CreateIssueCodePattern("PRF");

    /// <summary>
    /// Patterns that match all supported issue codes.
    /// </summary>
    private static readonly Regex[] IssuePatterns = [EwiPattern, NorvevexPattern, OosPattern, PrfPattern];

    /// <summary>
    /// Line comment prefix.
    /// </summary>
    private const string LineComment = "--";

    /// <summary>
    /// Block comment start marker.
    /// </summary>
    private const string BlockCommentStart = "/*";

    /// <summary>
    /// Block comment end marker.
    /// </summary>
    private const string BlockCommentEnd = "*/";

    /// <summary>
    /// Pattern to identify resolve markers.
    /// </summary>
    private const string ResolvePattern = "!!!RESOLVE EWI!!!";

    /// <summary>
    /// Candidate property names are tried in this order; the first writable string property on
    /// Issue receives the description, and none is set if no name fits.
    /// </summary>
    private static readonly string[] DescriptionPropertyNames = ["Description", "Message", "Title", "Summary", "Detail", "Text", "Name"];
    /// <summary>
    /// Lookups are resolved once per type and cached; a missing property is cached as null and then
    /// skipped.
    /// </summary>
    private static readonly Dictionary<string, PropertyInfo?> DescriptionPropertyCache = DescriptionPropertyNames
        .ToDictionary(
            name => name,
            name => typeof(Issue).GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase),
            StringComparer.OrdinalIgnoreCase);

    public IssuesService(IFileSystemService fileSystemService)
    {
        _fileSystemService = fileSystemService;
    }

    /// <summary>
    /// Finds all issues in the specified file.
    /// </summary>
    /// <param name="filePath">The path of the file to be analyzed.</param>
    /// <returns>An enumerable collection of <see cref="Issue"/> found in the file.</returns>
    public IEnumerable<Issue> FindIssuesInFile(string filePath)
    {
        var fileContent = _fileSystemService.ReadAllLines(filePath);
        return FindIssuesInFileContent(fileContent);
    }

    /// <summary>
    /// Finds all issues in the provided file content.
    /// </summary>
    /// <param name="fileContent">The SQL file content to analyze.</param>
    /// <returns>An enumerable collection of <see cref="Issue"/> found in the content.</returns>
    public IEnumerable<Issue> FindIssuesInFileContent(string fileContent)
    {
        // Splitting only on '\n' leaves a trailing '\r' on CRLF lines; trimming later in the
        // pipeline absorbs it, so matching and descriptions are not affected.
        var lines = fileContent.Split('\n');
        return FindIssuesInFileContent(lines);
    }

    /// <summary>
    /// Finds all issues in the provided file lines.
    /// </summary>
    /// <param name="lines">The file lines to analyze.</param>
    /// <returns>An enumerable collection of <see cref="Issue"/> found in the content.</returns>
    public IEnumerable<Issue> FindIssuesInFileContent(string[] lines)
    {
        // Ordinal keys make codes case-sensitive, so differently cased spellings are counted
        // apart.
        var counts = new Dictionary<string, (int Count, string? Description)>(StringComparer.Ordinal);

        foreach (var line in lines)
        {
            // Check for resolve markers for any EWI code (even outside comments)
            var resolveMarkerCodes = ExtractCodesFromActiveResolveMarkers(line);
            foreach (var (code, description) in resolveMarkerCodes)
            {
                IncrementCount(counts, code, description);
            }

            // Only extract issue codes from comments
            if (IsCommentContext(line))
            {
                var codesInLine = ExtractAllIssueCodesFromLine(line);
                foreach (var code in codesInLine)
                {
                    // EWI codes inside comments are skipped here because they are counted only
                    // through active resolve markers; counting them again would double the totals.
                    if (IsEwiCode(code))
                    {
                        continue;
                    }

                    var description = TryExtractDescriptionAfterCode(line, code);
                    IncrementCount(counts, code, description);
                }
            }
        }

        // The order of the results follows dictionary enumeration and is not guaranteed to match
        // the order in the file.
        return counts.Select(kvp => CreateIssue(kvp.Key, kvp.Value.Count, kvp.Value.Description));
    }

    private static Issue CreateIssue(string code, int count, string? description)
    {
        var issue = new Issue
        {
            Code = code,
            Count = count
        };

        var normalizedDescription = NormalizeDescription(description);
        if (normalizedDescription is not null)
        {
            SetIssueDescriptionBestEffort(issue, normalizedDescription);
        }

        return issue;
    }

    private static string? NormalizeDescription(string? value)
    {
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    private static void SetIssueDescriptionBestEffort(Issue issue, string value)
    {
        foreach (var propertyName in DescriptionPropertyNames)
        {
            if (TrySetIssueStringProperty(issue, propertyName, value))
            {
                return;
            }
        }
    }

    private static bool TrySetIssueStringProperty(Issue issue, string propertyName, string value)
    {
        if (!DescriptionPropertyCache.TryGetValue(propertyName, out var property) || property is null)
        {
            return false;
        }

        if (property.PropertyType == typeof(string) && property.CanWrite)
        {
            property.SetValue(issue, value);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Increments the count for an issue, tracking the first non-empty description.
    /// </summary>
    private static void IncrementCount(Dictionary<string, (int Count, string? Description)> counts, string code, string? description)
    {
        if (counts.TryGetValue(code, out var existing))
        {
            var newCount = existing.Count + 1;
            // The first non-blank description wins and later ones are ignored; a code first seen
            // without a description takes the next one that has text.
            var bestDescription = string.IsNullOrWhiteSpace(existing.Description)
                ? NormalizeDescription(description)
                : existing.Description;
            counts[code] = (newCount, bestDescription);
        }
        else
        {
            counts[code] = (Count: 1, Description: NormalizeDescription(description));
        }
    }

    /// <summary>
    /// Attempts to extract the description text that follows an issue code on the same line.
    /// </summary>
    /// <param name="line">The source line containing the issue code.</param>
    /// <param name="code">The issue code represented in the line.</param>
    /// <returns>The description extracted from the line, or null when no description is present.</returns>
    private static string? TryExtractDescriptionAfterCode(string line, string code)
    {
        // Only the first occurrence of the code is inspected, so when one line repeats a code,
        // every count on that line gets the description found after the first one.
        var codeIndex = line.IndexOf(code, StringComparison.Ordinal);
        if (codeIndex < 0)
        {
            return null;
        }

        // The description must follow the code after a '-' or ':' separator, e.g. "SSC-NORVEVEX-SF0000
        // - Text" yields "Text", while "SSC-NORVEVEX-SF0000 Text" yields null.
        var afterCode = line.AsSpan(codeIndex + code.Length).TrimStart();
        if (afterCode.Length == 0)
        {
            return null;
        }

        if (afterCode[0] != '-' && afterCode[0] != ':')
        {
            return null;
        }

        afterCode = afterCode[1..].TrimStart();
        if (afterCode.Length == 0)
        {
            return null;
        }

        var blockEndIndex = afterCode.IndexOf(BlockCommentEnd.AsSpan(), StringComparison.Ordinal);
        if (blockEndIndex >= 0)
        {
            afterCode = afterCode[..blockEndIndex];
        }

        var description = afterCode.ToString().Trim();
        // A trailing "!!!" marker is removed, so "Fix me !!!" becomes "Fix me".
        if (description.EndsWith("!!!", StringComparison.Ordinal))
        {
            description = description[..^3].TrimEnd();
        }

        return string.IsNullOrWhiteSpace(description) ? null : description.Trim();
    }

    /// <summary>
    /// Creates a regex that enforces the SSC-[CODEWORD]-[SUBWORD]-[NUMBER] format.
    /// </summary>
    private static Regex CreateIssueCodePattern(string issueType)
    {
        // Matches: SSC-EWI-NUMBER0000, SSC-EWI-SF0000, SSC-NORVEVEX-SF0000, SSC-PRF-SF0001
        return new Regex($@"(SSC-{issueType}-(?:[A-Z]+-)?(?:[A-Z]+)?[0-9]+)", RegexOptions.Compiled);
    }

    /// <summary>
    /// Checks if a line is within a comment context where EWI codes should be extracted.
    /// </summary>
    /// <param name="line">The line to check.</param>
    /// <returns>True if the line appears to be within a comment.</returns>
    private static bool IsCommentContext(string line)
    {
        var trimmedLine = line.AsSpan().Trim();

        // Check if it's a resolve marker (special case for active markers)
        if (line.Contains(ResolvePattern, StringComparison.Ordinal))
        {
            var resolveIndex = line.IndexOf(ResolvePattern, StringComparison.Ordinal);
            var commentLineIndex = line.IndexOf(LineComment, StringComparison.Ordinal);
            var commentBlockIndex = line.IndexOf(BlockCommentStart, StringComparison.Ordinal);

            // If the issue appears before the comment, it's actually an active marker
            var isActiveMarker = (commentLineIndex == -1 || resolveIndex < commentLineIndex) &&
                                 (commentBlockIndex == -1 || resolveIndex < commentBlockIndex);

            if (isActiveMarker)
            {
                return false; // Active markers are handled separately
            }
        }

        // Single-line comment
        var isSingleLineComment = trimmedLine.StartsWith(LineComment.AsSpan());

        // Multi-line comment on single line: /* ... */
        var isMultiLineCommentComplete = trimmedLine.Contains(BlockCommentStart.AsSpan(), StringComparison.Ordinal) &&
                                         trimmedLine.Contains(BlockCommentEnd.AsSpan(), StringComparison.Ordinal);

        // Start of multi-line comment: /* without */
        var isMultiLineCommentStart = trimmedLine.Contains(BlockCommentStart.AsSpan(), StringComparison.Ordinal) &&
                                      !trimmedLine.Contains(BlockCommentEnd.AsSpan(), StringComparison.Ordinal);

        return isSingleLineComment || isMultiLineCommentComplete || isMultiLineCommentStart;
    }

    /// <summary>
    /// Checks if a code matches the EWI pattern.
    /// </summary>
    /// <param name="code">The code to check.</param>
    /// <returns>True if the code matches the EWI pattern.</returns>
    private static bool IsEwiCode(string code)
    {
        return ActiveResolveMarkers.IsEwiCode(code);
    }

    /// <summary>
    /// Extracts EWI codes found in active resolve markers.
    /// </summary>
    /// <param name="line">The line to analyze.</param>
    /// <returns>A list of EWI codes and optional descriptions from resolve markers.</returns>
    private static List<(string Code, string? Description)> ExtractCodesFromActiveResolveMarkers(string line)
    {
        return ActiveResolveMarkers.Extract(line);
    }

    /// <summary>
    /// Extracts all issue codes from a line using the configured patterns.
    /// </summary>
    /// <param name="line">The line to analyze.</param>
    /// <returns>A list of the extracted issue codes.</returns>
    private static List<string> ExtractAllIssueCodesFromLine(string line)
    {
        var allCodes = new List<string>();

        foreach (var pattern in IssuePatterns)
        {
            // Each pattern scans the line on its own, so a code appearing twice on a line is
            // counted twice.
            var codes = pattern.Matches(line).Select(m => m.Groups[1].Value);
            allCodes.AddRange(codes);
        }

        return allCodes;
    }
}
