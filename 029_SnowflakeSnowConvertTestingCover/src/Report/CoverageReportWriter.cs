using System.IO.Abstractions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Testing.Coverage.Runtime;
using Snowflake.SnowConvert.Testing.Coverage.Services;

namespace Snowflake.SnowConvert.Testing.Coverage.Report;

/// <summary>
/// Default <see cref="ICoverageReportWriter"/>. Writes the JSON snapshot and the
/// HTML detail view (via <see cref="CoverageHtmlRenderer"/>) under
/// <see cref="CoverageReportOptions.OutputDirectory"/>, plus an optional
/// debug-mapping JSONL file.
///
/// File name constants and layout are deterministic so higher layers (CLI,
/// downstream consumers) can locate artifacts without re-reading config.
/// </summary>
internal sealed class CoverageReportWriter : ICoverageReportWriter
{
    /// <summary>File name for the machine-readable coverage report.</summary>
    public const string JsonFileName = "coverage-report.json";

    /// <summary>File name for the self-contained HTML detail view.</summary>
    public const string HtmlFileName = "coverage-report.html";

    /// <summary>File name for the optional verbose per-target debug mapping (JSONL).</summary>
    public const string DebugFileName = "coverage-debug.jsonl";

    // Caveat appended when a source file no longer matches the checksum recorded at
    // inventory time, so its highlighting is not trusted.
    internal const string StaleSourceCaveat =
        "Source file no longer matches the checksum recorded when the inventory was built; " +
        "line highlighting may be misaligned.";

    // Caveat for procedures whose source checksum was not recorded at inventory time.
    internal const string MissingSourceChecksumCaveat =
        "No source checksum was recorded; source freshness and line highlighting could not be verified.";

    private readonly IFileSystem _fs;
    private readonly IFileChecksum _checksum;
    private readonly IScaiLogger _logger;

    /// <summary>Construct a writer bound to a filesystem facade, a checksum service and a logger.</summary>
    public CoverageReportWriter(IFileSystem fs, IFileChecksum checksum, IScaiLogger logger)
    {
        _fs = fs;
        _checksum = checksum;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task WriteAsync(CollectResult result, CoverageReportOptions options, CancellationToken ct)
    {
        string outputDir = options.OutputDirectory;
        _fs.Directory.CreateDirectory(outputDir);
        // Caveats are added before either artifact is rendered, so the JSON and the HTML carry the
        // same procedure list.
        RunReport report = WithStaleSourceCaveats(result.Report, options.ProjectRoot);

        string jsonPath = _fs.Path.Combine(outputDir, JsonFileName);
        await _fs.File.WriteAllTextAsync(jsonPath, CoverageReportSerializer.RenderJson(report), ct);

        string htmlPath = _fs.Path.Combine(outputDir, HtmlFileName);
        // The reader resolves paths against the same project root used for the checksum check.
        Func<string, string[]?> readSource = BuildSourceReader(options.ProjectRoot);
        await _fs.File.WriteAllTextAsync(htmlPath, CoverageHtmlRenderer.Render(report, readSource), ct);

        // The debug file is written only when requested; a copy left from an earlier run is not
        // removed.
        if (options.Debug)
        {
            string debugPath = _fs.Path.Combine(outputDir, DebugFileName);
            await _fs.File.WriteAllTextAsync(
                debugPath,
                CoverageReportSerializer.RenderDebugJsonl(result.DebugRows),
                ct);
        }

        _logger.Info("Wrote coverage report", new Dictionary<string, object>
        {
            ["json_path"] = jsonPath,
            ["html_path"] = htmlPath,
            ["debug"] = options.Debug
        });
    }

    /// <summary>
    /// Appends a caveat to every procedure whose source file no longer matches the
    /// checksum recorded at inventory time, so the HTML view never silently trusts
    /// line highlighting computed against a different version of the source.
    /// </summary>
    private RunReport WithStaleSourceCaveats(RunReport report, string projectRoot)
    {
        // Memoizes one checksum per recorded source path, so procedures sharing a file hash it
        // once; a null value means the file could not be resolved, was missing or could not be
        // hashed.
        var freshness = new Dictionary<string, string?>(StringComparer.Ordinal);
        var procedures = new List<ProcedureReport>(report.Procedures.Count);
        int staleCount = 0;
        int unverifiedCount = 0;
        foreach (ProcedureReport proc in report.Procedures)
        {
            string? expected = proc.SourceChecksum;
            // Procedures with no recorded source file pass through unchanged and count as neither
            // stale nor unverified.
            if (string.IsNullOrEmpty(proc.SourceFilePath))
            {
                procedures.Add(proc);
                continue;
            }
            if (string.IsNullOrEmpty(expected))
            {
                // No recorded checksum: freshness cannot be verified, so flag it rather
                // than trusting the source.
                unverifiedCount++;
                procedures.Add(proc with { CoverageCaveats = [.. proc.CoverageCaveats, MissingSourceChecksumCaveat] });
                continue;
            }
            // A cached null is a hit too, so an unreadable or out-of-root file is resolved and
            // logged only once per path.
            if (!freshness.TryGetValue(proc.SourceFilePath, out string? current))
            {
                string? resolved = ResolveWithinRoot(proc.SourceFilePath, projectRoot);
                current = resolved is not null && _fs.File.Exists(resolved)
                    ? _checksum.TryCompute(resolved)
                    : null;
                freshness[proc.SourceFilePath] = current;
            }
            // A file that cannot be hashed gets no caveat; only a computed checksum that differs
            // from the recorded one marks the procedure stale. Casing is ignored, so "AB12" and
            // "ab12" match.
            if (current is not null && !string.Equals(current, expected, StringComparison.OrdinalIgnoreCase))
            {
                staleCount++;
                procedures.Add(proc with { CoverageCaveats = [.. proc.CoverageCaveats, StaleSourceCaveat] });
            }
            else
            {
                procedures.Add(proc);
            }
        }
        // This warning comes before the early return, which only happens when nothing was flagged,
        // so it is never skipped.
        if (unverifiedCount > 0)
        {
            _logger.Warning(
                $"{unverifiedCount}/{report.Procedures.Count} procedures have no recorded source checksum; source freshness could not be verified");
        }
        // When nothing was flagged, the original report instance is returned and the rebuilt list
        // is discarded.
        if (staleCount == 0 && unverifiedCount == 0)
        {
            return report;
        }
        if (staleCount > 0)
        {
            _logger.Warning(
                $"{staleCount}/{report.Procedures.Count} procedures have a source file that no longer matches its recorded checksum");
        }
        // The rebuilt list keeps the original procedure order, with flagged entries replaced by
        // caveated copies.
        return report with { Procedures = procedures };
    }

    /// <summary>
    /// Resolves a recorded relative file reference against the project root, returning
    /// <c>null</c> when it would escape the root. The reference comes from the on-disk
    /// mapping artifact, which we treat as untrusted for path traversal.
    /// </summary>
    private string? ResolveWithinRoot(string relativePath, string projectRoot)
    {
        string full = _fs.Path.Combine(projectRoot, relativePath);
        // Combine discards the root when the recorded path is absolute, so the containment check
        // is what keeps such paths and ".." segments from reaching the file system.
        if (PathGuard.IsWithinDirectory(full, projectRoot))
        {
            return full;
        }
        _logger.Warning($"Refusing source path outside the project root: {relativePath}");
        return null;
    }

    /// <summary>
    /// Builds a cached source-file reader keyed by the relative path recorded in the report.
    /// Returns <c>null</c> when the file is unavailable.
    /// </summary>
    private Func<string, string[]?> BuildSourceReader(string projectRoot)
    {
        // The cache lives as long as the returned delegate, so each file is read at most once per
        // HTML render, and misses are cached as null. Keys compare with the default ordinal
        // comparer.
        var cache = new Dictionary<string, string[]?>();
        return relativePath =>
        {
            if (cache.TryGetValue(relativePath, out string[]? cached)) { return cached; }
            string? full = ResolveWithinRoot(relativePath, projectRoot);
            string[]? lines = full is not null && _fs.File.Exists(full)
                ? _fs.File.ReadAllLines(full)
                : null;
            cache[relativePath] = lines;
            return lines;
        };
    }
}
