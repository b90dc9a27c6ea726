/*
 * Scans a project for requirements and constraints text files and turns each of their lines into
 * package and version-constraint records. GetItems picks the files, GetItemsFromFiles reads each
 * one, GetItemsFromLines numbers the lines from 1, and GetItemsFromLine strips the # comment and
 * applies one anchored regex. The constructor builds both regexes once, with the same match
 * timeout. A timeout or other exception on a line is logged and appended to ErrorMessages, which
 * keeps growing across all calls on the instance, and scanning goes on with the next line.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.PythonSnow.Assessment.PackageVersion;

public class PackageVersionProcessor
{
    private const string SpacePattern = @"[ \t]";
    private const string PackagePattern = @"(?'package'[\w\.-]+)";
    /// <summary>
    /// Atomic groups keep a list from being split up again by backtracking once it has matched.
    /// </summary>
    private const string PackageListPattern = @$"(?>(?'package'[\w\.-]+)(?>{SpacePattern}*,{SpacePattern}*(?'package'[\w\.-]+))*)";
    /// <summary>
    /// Extras such as "[sql, s3]" also capture into the "package" group, after the main package
    /// name.
    /// </summary>
    private const string ExtraPattern = @$"(?'extra'\[{SpacePattern}*{PackageListPattern}{SpacePattern}*\])";
    private const string ConstraintPattern = @"(?'constraint'<|<=|==|!=|~=|===|>|>=)";
    private const string QuotePattern = @"['""]";
    /// <summary>
    /// Quotes around a version are allowed here and removed later. The version is digits with
    /// optional dots and an optional trailing ".*", e.g. "1.5" or "2.0.*".
    /// </summary>
    private const string VersionPattern = @$"{QuotePattern}?(?'version'(?>\.?\d)+(?>\.\*)?){QuotePattern}?";
    private const string ConstraintVersionPattern = @$"(?'constraintVersion'{ConstraintPattern}{SpacePattern}*{VersionPattern})";
    private const string ConstraintVersionListPattern = @$"(?>{ConstraintVersionPattern}(?>{SpacePattern}*,{SpacePattern}*{ConstraintVersionPattern})*)";
    /// <summary>
    /// A match must fill the first semicolon-delimited segment, so a line such as "pandas[sql] &gt;=
    /// 1.5, &lt;2.0" yields package "pandas" with constraints "&gt;= 1.5" and "&lt;2.0".
    /// </summary>
    private const string PackageVersionPattern =
    $@"^{SpacePattern}*{PackagePattern}{SpacePattern}*{ExtraPattern}?{SpacePattern}*{ConstraintVersionListPattern}?{SpacePattern}*(?=;|$)";

    public static readonly TimeSpan DefaultRegexTimeout = TimeSpan.FromMilliseconds(100);
    public TimeSpan CurrentRegexTimeout { get; }
    private readonly Regex regexPackageVersion;
    private readonly Regex regexSpaceQuote;
    private readonly ILogger? logger;

    public IList<string> ErrorMessages { get; }

    public PackageVersionProcessor(ILogger? logger = default, TimeSpan? regexTimeout = default)
    {
        // A missing, zero or negative timeout falls back to DefaultRegexTimeout of 100 ms.
        CurrentRegexTimeout = regexTimeout.HasValue && regexTimeout.Value > TimeSpan.Zero
            ? regexTimeout.Value
            : DefaultRegexTimeout;

        regexPackageVersion =
            new Regex(PackageVersionPattern, options: RegexOptions.Compiled, matchTimeout: CurrentRegexTimeout);

        // Removes spaces, tabs and quotes from the joined constraints, so ">= '1.5'" becomes
        // ">=1.5".
        regexSpaceQuote = new Regex(@"[ \t]|['""]", options: RegexOptions.Compiled, matchTimeout: CurrentRegexTimeout);
        this.logger = logger;
        ErrorMessages = new List<string>();
    }

    public IEnumerable<PackageVersionInventoryItem> GetItems(string inputPath, string projectId)
    {
        // Searches every subdirectory for .txt files whose name contains "requirement" or
        // "constraint" in any case, e.g. "Requirements-dev.txt" or "constraints.txt".
        var filePaths = Directory.GetFiles(inputPath, "*.txt", SearchOption.AllDirectories)
            .Where(filePath =>
                Path.GetFileName(filePath).Contains("requirement", StringComparison.OrdinalIgnoreCase) ||
                Path.GetFileName(filePath).Contains("constraint", StringComparison.OrdinalIgnoreCase))
            .ToArray();

        return GetItemsFromFiles(inputPath, projectId, filePaths);
    }

    internal IEnumerable<PackageVersionInventoryItem> GetItemsFromFiles(string inputPath, string projectId, IEnumerable<string> filePaths)
    {
        var items = new List<PackageVersionInventoryItem>();

        foreach (var filePath in filePaths)
        {
            // The file id is the path with inputPath trimmed off by PathsHelper and each directory
            // separator turned into a backslash, so a remaining "sub/requirements.txt" becomes
            // "sub\requirements.txt" on a slash-separated system.
            var fileId = PathsHelper.TrimStartPath(filePath, inputPath).Replace(Path.DirectorySeparatorChar, '\\');
            var lines = FilesHelper.ReadAllLines(filePath);
            var fileItems = GetItemsFromLines(projectId, fileId, lines);

            items.AddRange(fileItems);
        }

        return items;
    }

    public IEnumerable<PackageVersionInventoryItem> GetItemsFromLines(string projectId, string fileId,
        IEnumerable<string>? lines)
    {
        var items = new List<PackageVersionInventoryItem>();

        if (lines is null)
        {
            return items;
        }

        // Numbering starts at 1 and counts every line, including blank and comment lines, so error
        // messages point at the line as it appears in the file.
        var lineNumber = 1;
        foreach (var line in lines)
        {
            var itemsFromLine = GetItemsFromLine(projectId, fileId, lineNumber, line);
            if (itemsFromLine.Any())
            {
                items.AddRange(itemsFromLine);
            }

            lineNumber++;
        }

        return items;
    }

    public IList<PackageVersionInventoryItem> GetItemsFromLine(string projectId, string fileId, int lineNumber, string? line)
    {
        var items = new List<PackageVersionInventoryItem>();

        if (line is null)
        {
            return items;
        }

        // Everything from the first # onward is dropped, so a comment-only line becomes empty and
        // yields no item.
        var commentPos = line.IndexOf('#');
        var lineWithoutComment = commentPos < 0
                ? line
                : line[..commentPos]
                ;

        try
        {
            // The pattern is anchored at the start and does not use multiline mode, so a line
            // gives at most one match. A line with anything after the package, extras and
            // constraints, other than a part starting with a semicolon, gives none.
            foreach (Match match in regexPackageVersion.Matches(lineWithoutComment))
            {
                // Extras also capture into "package", so the first capture is the main name:
                // "pandas[sql]" gives "pandas", not "sql".
                var package = match.Groups["package"].Captures.FirstOrDefault()?.Value??string.Empty;
                // Several constraints are joined with commas, e.g. ">= 1.5,<2.0", which the
                // cleanup below turns into ">=1.5,<2.0". A package with no constraint gets an
                // empty version.
                var constraintVersion = string.Join(',', match.Groups["constraintVersion"].Captures);
                constraintVersion = regexSpaceQuote.Replace(constraintVersion, string.Empty);
                var item = new PackageVersionInventoryItem(
                    projectId: projectId,
                    fieldId: fileId,
                    package: package,
                    version: constraintVersion
                );
                items.Add(item);
            }
        }
        catch (RegexMatchTimeoutException ex)
        {
            // A timeout on one line is recorded and the loop in GetItemsFromLines carries on. This
            // line returns whatever items were added before the failure.
            LogError(ex, $"Timeout (it took more than {CurrentRegexTimeout.TotalMilliseconds} milliseconds) while processing the line number {lineNumber} of the '{fileId}' file.");
        }
        catch (Exception ex)
        {
            LogError(ex, $"Unexpected error while processing the line number {lineNumber} of the '{fileId}' file.");
        }

        return items;
    }

    private void LogError(Exception ex, string message)
    {
        // The logger is optional. The message is always kept in ErrorMessages, whether or not a
        // logger is set.
        logger?.LogError(ex, message);
        ErrorMessages?.Add(message);
    }
}
