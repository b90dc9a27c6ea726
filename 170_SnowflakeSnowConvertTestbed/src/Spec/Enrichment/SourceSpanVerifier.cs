using System.IO.Abstractions;
using System.Net;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Checks that every evidence span a contract names is real: the path is under the
/// project's recorded source, at least two segments deep, and the quote exists on the
/// line that was cited. The claim's verb is still unverified. Resolution is lexical:
/// a step inside <c>source</c> through a link that leaves it is not followed.
///
/// <para>The path's extension decides only whether the cited file's XML entities are
/// decoded before the quote is looked for.</para>
/// </summary>
internal sealed partial class SourceSpanVerifier
{
    private const string SourceDirectory = "source";
    /// <summary>
    /// Only these extensions have their entities decoded before the quote is searched for.
    /// </summary>
    private static readonly string[] XmlExtensions = [".dtsx", ".dtproj", ".conmgr", ".params"];
    private readonly IFileSystem _fileSystem;
    private readonly string _projectRoot;
    private readonly StringComparison _pathComparison;
    private readonly Dictionary<string, string[]> _linesByPath;

    public SourceSpanVerifier(IFileSystem fileSystem, string projectRoot, bool? isWindows = null)
    {
        _fileSystem = fileSystem;
        _projectRoot = projectRoot;
        // Path comparison follows the host's case rules; the parameter lets a test fix them either
        // way.
        _pathComparison = (isWindows ?? OperatingSystem.IsWindows()) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        // Keyed by resolved full path with ordinal comparison. On a case-insensitive host, two
        // differently cased paths to the same file are read and cached separately.
        _linesByPath = new Dictionary<string, string[]>(StringComparer.Ordinal);
    }

    /// <summary>
    /// One error per evidence span that is not real.
    /// </summary>
    internal async Task VerifyAsync(IReadOnlyList<ContractFactGroupEntry> groups, EnrichmentContext ctx, CancellationToken cancellationToken)
    {
        foreach (var group in groups)
        {
            for (var fact = 0; fact < group.Facts.Count; fact++)
            {
                var evidence = group.Facts[fact].Evidence;
                for (var span = 0; span < evidence.Count; span++)
                {
                    var objection = await CheckAsync(evidence[span], cancellationToken);
                    if (objection is not null)
                    {
                        // The span number is shown from 1 so it matches how a reader counts the
                        // cited spans.
                        ctx.Errors.Add($"{group.Label(fact)}: evidence {span + 1} ({evidence[span].File}:{evidence[span].Line}): {objection}");
                    }
                }
            }
        }
    }

    /// <summary>The objection for one span, or null when the span is real.</summary>
    internal async Task<string?> CheckAsync(SourceSpanEntry span, CancellationToken cancellationToken)
    {
        if (span.Line < 1)
        {
            return $"line {span.Line} is not a line number (lines start at 1).";
        }

        // An all-whitespace quote would normalize to empty and then match at position 0 of any
        // line.
        if (string.IsNullOrWhiteSpace(span.Quote))
        {
            return "the quote is empty.";
        }

        string? path;
        bool underLink;
        try
        {
            path = ResolveUnderSource(span.File);
            // The link check runs only on a path that has already resolved under source, since it
            // walks down from the source root.
            underLink = path is not null && PassesThroughLink(path);
        }
        catch (Exception ex) when (ex is ArgumentException or NotSupportedException or System.IO.PathTooLongException)
        {
            return $"file '{span.File}' is not a valid path.";
        }
        catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException)
        {
            return $"file '{span.File}' could not be read: {ex.Message}";
        }

        if (path is null)
        {
            return $"file '{span.File}' is outside the project source ({SourceDirectory}/).";
        }

        if (underLink)
        {
            return $"file '{span.File}' goes through a symbolic link, which is not followed.";
        }

        string[] lines;
        try
        {
            var read = await ReadLinesAsync(path, cancellationToken);
            if (read is null)
            {
                return $"file '{span.File}' does not exist.";
            }

            lines = read;
        }
        catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException)
        {
            return $"file '{span.File}' could not be read: {ex.Message}";
        }

        if (span.Line > lines.Length)
        {
            return $"line {span.Line} is past the end of '{span.File}' ({lines.Length} lines).";
        }

        // A quote may cross its first line's end, but it must start there: a quote that
        // overlapped the next line by one word would pass a two-line window while citing
        // nothing it says it does.
        return QuoteStartsOnLine(lines, span, IsXml(path))
            ? null
            : $"quote \"{span.Quote}\" is not on line {span.Line} of '{span.File}' " +
              $"(nor starting there and continuing onto line {span.Line + 1}).";
    }

    /// <summary>
    /// The path a step cites, for the map — under ONE separator. A model returns
    /// <c>clusters\proc.sql</c> or <c>clusters/proc.sql</c> for the same file; the
    /// record must carry one form, or a reviewer's <c>grep</c> of the file name
    /// finds half of its own evidence.
    /// </summary>
    internal static string PersistedPath(string file) => string.Join('/', Segments(file));

    /// <summary>The path's segments, with current-directory dots dropped so a cited <c>./source/x</c> resolves like <c>source/x</c>.</summary>
    private static string[] Segments(string file) =>
        file.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries)
            .Where(segment => segment != ".")
            .ToArray();

    /// <summary>
    /// The full path for a project-relative path under the recorded source, or null when
    /// it is rooted, climbs out, or is fewer than two segments deep under it.
    /// </summary>
    private string? ResolveUnderSource(string file)
    {
        // The separators that discriminate before any Path member may run: they are
        // literal on Unix, where Path does not know Windows's, and on Windows both reach
        // the Path checks below normalized.
        var slashed = file.Replace('\\', '/');
        // Rooted paths, paths starting with a slash and drive-prefixed paths are refused on every
        // host, including a Windows-style drive path checked on Unix where Path would not see it
        // as rooted.
        if (slashed.StartsWith('/') || _fileSystem.Path.IsPathRooted(slashed) || DriveLetterPrefix().IsMatch(slashed))
        {
            return null;
        }

        var segments = Segments(file);
        // Requiring at least two segments refuses a citation of the source folder itself. Refusing
        // ".." outright keeps a climb that returns under source from passing either.
        if (segments.Length < 2 || !segments[0].Equals(SourceDirectory, _pathComparison) || segments.Contains(".."))
        {
            return null;
        }

        var sep = _fileSystem.Path.DirectorySeparatorChar;
        var sourceRoot = _fileSystem.Path.GetFullPath(_fileSystem.Path.Combine(_projectRoot, SourceDirectory)) + sep;
        var full = _fileSystem.Path.GetFullPath(_fileSystem.Path.Combine(_projectRoot, string.Join(sep, segments)));
        // The trailing separator on the root keeps a sibling folder such as "source2" from passing
        // this prefix test.
        return full.StartsWith(sourceRoot, _pathComparison) ? full : null;
    }

    /// <summary>Whether the source root or any step down to the file is a symbolic link, which the verdict does not follow.</summary>
    private bool PassesThroughLink(string full)
    {
        var at = _fileSystem.Path.GetFullPath(_fileSystem.Path.Combine(_projectRoot, SourceDirectory));
        if (_fileSystem.DirectoryInfo.New(at).LinkTarget is not null)
        {
            return true; // the recorded source root itself is the link
        }

        // Only the part below the source root is walked, one step at a time, so a link at any
        // directory level is caught. The last step is checked as a file.
        var steps = full[at.Length..].Split(new[] { _fileSystem.Path.DirectorySeparatorChar, _fileSystem.Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
        for (var i = 0; i < steps.Length; i++)
        {
            at = _fileSystem.Path.Combine(at, steps[i]);
            System.IO.Abstractions.IFileSystemInfo target = i == steps.Length - 1 ? _fileSystem.FileInfo.New(at) : _fileSystem.DirectoryInfo.New(at);
            if (target.LinkTarget is not null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>The file's lines, split once per path however many spans cite it; null when it does not exist.</summary>
    private async Task<string[]?> ReadLinesAsync(string path, CancellationToken cancellationToken)
    {
        if (_linesByPath.TryGetValue(path, out var lines))
        {
            return lines;
        }

        if (!_fileSystem.File.Exists(path))
        {
            return null;
        }

        // Only files that exist are cached; a missing file is checked again on each citation.
        lines = await _fileSystem.File.ReadAllLinesAsync(path, cancellationToken);
        _linesByPath[path] = lines;
        return lines;
    }

    /// <summary>Whether the cited file is XML, and so reads its entities as the characters they stand for.</summary>
    private bool IsXml(string path) => XmlExtensions.Contains(_fileSystem.Path.GetExtension(path), StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Whether the quote starts on the cited line, whether or not it runs on into the
    /// next one.
    ///
    /// <para>Both lines and the quote are normalized alike, so an XML file's entities
    /// compare as the characters they stand for.</para>
    /// </summary>
    private static bool QuoteStartsOnLine(string[] lines, SourceSpanEntry span, bool xml)
    {
        var decoded = Normalize(lines[span.Line - 1], xml);
        // The next line is included so a quote that starts on the cited line can run on past its
        // end.
        var next = span.Line < lines.Length ? Normalize(lines[span.Line], xml) : string.Empty;
        var quote = Normalize(span.Quote, xml);
        if (quote.Length == 0)
        {
            return false;
        }

        // The two lines are joined with one space, matching how Normalize collapses a line break
        // inside the quote.
        var at = (next.Length > 0 ? decoded + " " + next : decoded).IndexOf(quote, StringComparison.Ordinal);
        // The match must start inside the cited line; a match that begins in the next line does
        // not count.
        return at >= 0 && at < decoded.Length;
    }

    /// <summary>Whitespace runs collapsed, ends trimmed, and an XML file's entities read as the characters they stand for — what the agent reads, both as the quote it gives and as the text it cites from.</summary>
    private static string Normalize(string text, bool xml) =>
        WhiteSpace().Replace(xml ? WebUtility.HtmlDecode(text) : text, " ").Trim();

    [GeneratedRegex(@"\s+")]
    private static partial Regex WhiteSpace();

    [GeneratedRegex(@"^[A-Za-z]:")]
    private static partial Regex DriveLetterPrefix();
}
