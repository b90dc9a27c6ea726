using System.IO.Abstractions;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Testbed.Spec;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Best-effort atomic persistence of testbed view artifacts under
/// <c>.scai/testbed/</c>. A write failure is logged but
/// never fails the command: the artifact is a cache, and the authoritative
/// <c>validation-report.json</c> (version-fenced) is written by the engine
/// itself during Validate.
///
/// The directory is derived from the ViewPaths — not hard-coded.
/// </summary>
internal static class TestbedArtifactWriter
{
    public static void TryWriteGenerateSummary(string projectRoot, string json, ILogger logger,
        IFileSystem? fileSystem = null) =>
        TryWrite(projectRoot, json, logger, fileSystem, TestbedViewPaths.GenerateSummary);

    public static void TryWriteReadinessView(string projectRoot, string json, ILogger logger,
        IFileSystem? fileSystem = null) =>
        TryWrite(projectRoot, json, logger, fileSystem, TestbedViewPaths.ReadinessView);

    public static void TryWriteEnrichmentView(string projectRoot, string json, ILogger logger,
        IFileSystem? fileSystem = null) =>
        TryWrite(projectRoot, json, logger, fileSystem, TestbedViewPaths.EnrichmentView);

    public static void TryWriteUnsolvedView(string projectRoot, string json, ILogger logger,
        IFileSystem? fileSystem = null) =>
        TryWrite(projectRoot, json, logger, fileSystem, TestbedViewPaths.UnsolvedView);

    /// <summary>
    /// Returns whether the per-object artifact was persisted, so the caller can act on a failed
    /// write.
    /// </summary>
    public static bool TryWriteObjectUnsolvedView(string projectRoot, string artifactsPath, string json,
        ILogger logger, IFileSystem? fileSystem = null) =>
        TryWrite(projectRoot, json, logger, fileSystem, TestbedViewPaths.ObjectUnsolvedView(artifactsPath));

    /// <summary>
    /// Returns whether the per-object artifact was persisted, so the caller can act on a failed
    /// write.
    /// </summary>
    public static bool TryWriteObjectReadinessView(string projectRoot, string artifactsPath, string json,
        ILogger logger, IFileSystem? fileSystem = null) =>
        TryWrite(projectRoot, json, logger, fileSystem, TestbedViewPaths.ObjectReadinessView(artifactsPath));

    public static void TryWriteObjectEnrichmentView(string projectRoot, string artifactsPath, string json,
        ILogger logger, IFileSystem? fileSystem = null) =>
        TryWrite(projectRoot, json, logger, fileSystem, TestbedViewPaths.ObjectEnrichmentView(artifactsPath));

    /// <summary>
    /// Removes a stale enrichment artifact after a run whose diff produced no
    /// writable rows (or failed before reaching enrichment). Best-effort, same
    /// as writes: an artifact the run did not refresh must not linger, and the
    /// decision to clear lives only in the command that OWNS the write (the
    /// enrich path, unscoped only) — a shared side effect in a generic helper
    /// would let validate or a scoped run silently erase the only record of a
    /// completed enrichment.
    /// </summary>
    public static void TryClearEnrichmentView(string projectRoot, ILogger logger,
        IFileSystem? fileSystem = null) =>
        TryClear(projectRoot, logger, fileSystem, TestbedViewPaths.EnrichmentView);

    public static void TryClearObjectEnrichmentView(string projectRoot, string artifactsPath, ILogger logger,
        IFileSystem? fileSystem = null) =>
        TryClear(projectRoot, logger, fileSystem, TestbedViewPaths.ObjectEnrichmentView(artifactsPath));

    private static void TryClear(string projectRoot, ILogger logger, IFileSystem? fileSystem,
        IReadOnlyList<string> view)
    {
        // With no injected file system this uses the real disk; tests can pass a mock instead.
        var fs = fileSystem ?? new FileSystem();
        var path = TestbedViewPaths.Resolve(fs, projectRoot, view);
        try
        {
            // Only an existing file is deleted. Any failure is logged, never thrown, so clearing
            // cannot fail the command.
            if (fs.File.Exists(path)) fs.File.Delete(path);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Unable to remove stale testbed artifact {Path}", path);
        }
    }

    private static bool TryWrite(string projectRoot, string json, ILogger logger, IFileSystem? fileSystem,
        IReadOnlyList<string> view)
    {
        var fs = fileSystem ?? new FileSystem();
        var path = TestbedViewPaths.Resolve(fs, projectRoot, view);
        // The temp file sits next to the target, so the final Move stays within one directory. The
        // GUID suffix keeps concurrent writers from sharing a temp file.
        var tempPath = $"{path}.{Guid.NewGuid():N}.tmp";
        try
        {
            var directory = fs.Path.GetDirectoryName(path);
            // GetDirectoryName can return null or empty for a bare path. CreateDirectory does
            // nothing if the directory already exists.
            if (!string.IsNullOrEmpty(directory)) fs.Directory.CreateDirectory(directory);
            // The full JSON goes to the temp file first, so a failed write leaves the previous
            // artifact untouched.
            fs.File.WriteAllText(tempPath, json);
            // Move, not copy/delete: a copy-then-delete window could interleave
            // with a concurrent reader and expose a missing artifact.
            fs.File.Move(tempPath, path, overwrite: true);
            // True only after the temp file has replaced the target.
            return true;
        }
        catch (Exception ex)
        {
            // Any failure, from directory creation to the move, is downgraded to a warning and
            // reported as false.
            logger.LogWarning(ex, "Unable to persist testbed artifact {Path}", path);
            // A leftover temp file is removed if possible. A cleanup failure is only logged at
            // debug level, so the persist warning stays the visible message.
            try { fs.File.Delete(tempPath); } catch (Exception cleanup) { logger.LogDebug(cleanup, "Unable to remove testbed artifact temp file {Temp}", tempPath); }
            return false;
        }
    }
}
