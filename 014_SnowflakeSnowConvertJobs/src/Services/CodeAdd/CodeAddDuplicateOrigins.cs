using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using ProjectPathUtils = Snowflake.SnowConvert.Jobs.Services.Project.ProjectPathUtils;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Where each duplicate object came from. It maps each duplicate object to the input files whose
/// SQL text contains it. Keyed by object path; objects whose text could not be read from the
/// staged input yield no origin files.
/// </summary>
public sealed record DuplicateFileOrigin(
    IReadOnlyList<string> InputPaths,
    string ContentKey,
    string Definition = "");

/// <summary>
/// Builds the <see cref="DuplicateFileOrigin"/> map for the Code Add pre-check, reading the staged
/// input text (the pristine `_Input` tree) and joining it against the duplicate groups.
/// </summary>
public static class CodeAddDuplicateOrigins
{
    // Arrange opens SQL output with a `USE x` + `GO` header; it is stripped before comparing.
    private static readonly Regex ArrangeHeader = new(
        @"\A\s*USE\s+[^\n]+\n\s*GO[ \t]*\n",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <param name="groups">The detected duplicate groups.</param>
    /// <param name="sourceRoot">The pipeline's pristine `_Input` root.</param>
    /// <param name="inputs">What was staged from <paramref name="sourceRoot"/>.</param>
    public static IReadOnlyDictionary<string, DuplicateFileOrigin> Trace(
        IReadOnlyList<DuplicateObjectGroup> groups,
        string sourceRoot,
        IReadOnlyList<StagedFile> inputs,
        IFileSystemService fileSystemService,
        ILogger? logger)
    {
        // The body each duplicate object path carries, read from the pristine input before Arrange
        // rewrote it - the object's own first line is what identifies it in the input files.
        var bodies = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var path in groups.SelectMany(g => g.Paths)
                     .Select(ProjectPathUtils.ToPosixPath)
                     .Distinct(StringComparer.Ordinal))
        {
            // Group paths are POSIX-style, so each '/' becomes the platform separator before
            // joining onto the source root.
            var sourcePath = Path.Combine(sourceRoot, path.Replace('/', Path.DirectorySeparatorChar));
            var text = TryRead(sourcePath, fileSystemService, logger);
            // An unreadable object gets no body; the result loop below still gives it an entry,
            // with no input paths.
            if (text is null)
            {
                continue;
            }

            // The header is only stripped when it opens the text; a USE line elsewhere stays part
            // of the body.
            var header = ArrangeHeader.Match(text);
            bodies[path] = (header.Success ? text[header.Length..] : text).Trim('\n');
        }

        // A file only matters if its text contains one of those object bodies.
        var firstLines = bodies.Values.Select(FirstLine)
            .Select(l => l.Trim())
            .Where(l => l.Length > 0)
            .ToHashSet(StringComparer.Ordinal);
        var candidates = new List<(string RelativePath, string Text)>();
        foreach (var input in inputs)
        {
            var text = TryRead(input.AbsolutePath, fileSystemService, logger);
            if (text is null)
            {
                continue;
            }

            // Only a whole trimmed line that equals an object's first line makes a file a
            // candidate, which keeps the later full-text Contains search to a small set.
            if (text.Split('\n').Any(line => firstLines.Contains(line.Trim())))
            {
                candidates.Add((ProjectPathUtils.ToPosixPath(input.RelativePath), text));
            }
        }

        var result = new Dictionary<string, DuplicateFileOrigin>(StringComparer.Ordinal);
        foreach (var path in groups.SelectMany(g => g.Paths)
                     .Select(ProjectPathUtils.ToPosixPath)
                     .Distinct(StringComparer.Ordinal))
        {
            // A missing or empty body cannot be searched for, so the object path itself stands in
            // as the content key.
            if (!bodies.TryGetValue(path, out var definition) || definition.Length == 0)
            {
                result[path] = new DuplicateFileOrigin([], path);
                continue;
            }

            // The input files holding the full definition, in ordinal path order.
            var inputPaths = candidates
                .Where(c => c.Text.Contains(definition, StringComparison.Ordinal))
                .Select(c => c.RelativePath)
                .OrderBy(p => p, StringComparer.Ordinal)
                .ToList();
            // Identical definitions hash to the same key, whatever path or input file they came
            // from.
            result[path] = new DuplicateFileOrigin(inputPaths, Hash(definition), definition);
        }

        return result;
    }

    private static string FirstLine(string definition)
    {
        // TryRead joins lines with '\n' only, so searching for '\n' covers every line break.
        var newLine = definition.IndexOf('\n', StringComparison.Ordinal);
        return newLine < 0 ? definition : definition[..newLine];
    }

    private static string? TryRead(string path, IFileSystemService fileSystemService, ILogger? logger)
    {
        try
        {
            using var stream = fileSystemService.OpenRead(path);
            // A byte order mark overrides the UTF-8 default, so UTF-16 inputs are still read as
            // text.
            using var reader = new StreamReader(stream, Encoding.UTF8, detectEncodingFromByteOrderMarks: true);
            var lines = new List<string>();
            while (reader.ReadLine() is { } line)
            {
                // Trailing whitespace is dropped and CRLF becomes '\n', so object bodies and input
                // files compare equal whatever line endings or trailing spaces they had.
                lines.Add(line.TrimEnd());
            }

            return string.Join('\n', lines);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // Only IO and access errors are caught here; any other exception still propagates to
            // the caller.
            logger?.LogWarning(exception,
                "Could not read {Path} to trace a duplicate object to its input file", path);
            return null;
        }
    }

    private static string Hash(string text) =>
        Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
}
