/*
 * Gathers the supporting SQL files (stages, file formats, tables, functions, procedures) that
 * converted ETL output needs deployed, by walking from each converted root up to the project root
 * and scanning `etl_configuration`, `file_formats` and `stages` folders at every level. Before any
 * file is collected, a gate reads the newest database manifest and looks for a single ingestion
 * config to decide whether files named `landing_tables` are kept. The collection steps share one
 * artifact list plus case-insensitive sets of seen files and seen folders, so overlapping walks
 * add each file and scan each folder once. The list goes through
 * `SupportingArtifact.InDeployOrder` and is returned with the gate decision; `DiskProbes` routes
 * the gate's listing and reading through replaceable delegates.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

public static class SupportingArtifactResolver
{
    /// <summary>
    /// Looked for in every directory of the walk; `stages` and `file_formats` are also looked for
    /// inside each `etl_configuration` folder.
    /// </summary>
    private const string EtlConfigDirName = "etl_configuration";
    private const string FileFormatsDirName = "file_formats";
    private const string StagesDirName = "stages";

    private const string DatabaseIngestionConfigFileName = "database-ingestion-config.json";
    private const string DatabaseManifestFileName = "database-manifest.json";
    private const string DatabaseIngestionArtifactsDirName = "database-ingestion";

    // `IgnoreInaccessible` keeps one unreadable subdirectory from aborting the whole search.
    private static readonly EnumerationOptions RecursiveSearch = new()
    {
        RecurseSubdirectories = true,
        IgnoreInaccessible = true
    };

    /// <param name="etlConvertedRoots">
    /// Output roots of converted ETL sources. Each root is walked up to the project root for a bundle.
    /// </param>
    /// <param name="projectRoot">
    /// Project root the walk stops at.
    /// </param>
    /// <param name="etlInputPath">
    /// Non-ETL code conversion's own input (usually the database-code folder holding
    /// `database-ingestion-config.json`). It's in the ingestion config search set.
    /// </param>
    /// <param name="logger">
    /// Records why a config or manifest had to be skipped.
    /// </param>
    public static SupportingArtifactResolution Resolve(
        IEnumerable<string> etlConvertedRoots,
        string projectRoot,
        string? etlInputPath = null,
        ILogger? logger = null)
        => Resolve(etlConvertedRoots, projectRoot, etlInputPath, logger, DiskProbes.Default);

    /// <summary>
    /// Does the work for the public overload, which passes `DiskProbes.Default`; this overload
    /// takes the probes as a parameter.
    /// </summary>
    internal static SupportingArtifactResolution Resolve(
        IEnumerable<string> etlConvertedRoots,
        string projectRoot,
        string? etlInputPath,
        ILogger? logger,
        DiskProbes probes)
    {
        var artifacts = new List<SupportingArtifact>();
        // Both sets compare case-insensitively and persist across all converted roots, so two
        // roots that share ancestors do not scan the shared folders again.
        var seenFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var seenDirs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Normalized so the equality test in `WalkUp` matches even when the caller's project root
        // has a trailing separator.
        var normalizedProjectRoot = NormalizeDir(projectRoot);
        // Decide before adding anything: landing tables are filtered out while collecting.
        var gate = DecideSnapshotLanding(normalizedProjectRoot, etlInputPath, logger, probes);
        var includeSnapshotLanding = gate.Deploy;

        // Roots are processed in the caller's order, which fixes the list order handed to
        // `InDeployOrder`.
        foreach (var convertedRoot in etlConvertedRoots)
        {
            if (string.IsNullOrWhiteSpace(convertedRoot))
                continue;

            // For start /p/out/etl with project root /p this visits /p/out/etl, /p/out and /p, in
            // that order.
            foreach (var dir in WalkUp(convertedRoot, normalizedProjectRoot))
            {
                // Within one directory the bundle is scanned before the sibling `file_formats` and
                // `stages` folders.
                TryAddBundle(
                    Path.Combine(dir, EtlConfigDirName),
                    artifacts,
                    seenFiles,
                    seenDirs,
                    includeSnapshotLanding);

                TryAddFileFormats(
                    Path.Combine(dir, FileFormatsDirName),
                    artifacts,
                    seenFiles,
                    seenDirs,
                    includeSnapshotLanding);

                TryAddStages(
                    Path.Combine(dir, StagesDirName),
                    artifacts,
                    seenFiles,
                    seenDirs,
                    includeSnapshotLanding);
            }
        }

        // The gate is returned whether or not landing tables deploy, so callers can report its
        // reason.
        return new SupportingArtifactResolution(
            SupportingArtifact.InDeployOrder(artifacts, File.ReadAllText, null).ToList(),
            gate);
    }

    private static IEnumerable<string> WalkUp(string startPath, string normalizedProjectRoot)
    {
        // A start path that names an existing file begins the walk at that file's folder.
        var current = File.Exists(startPath)
            ? NormalizeDir(Path.GetDirectoryName(startPath) ?? startPath)
            : NormalizeDir(startPath);
        // Caps the walk at 64 directories; a start outside the project root never matches it and
        // climbs until `Directory.GetParent` returns null or the cap is hit.
        var guard = 0;

        while (!string.IsNullOrEmpty(current) && guard++ < 64)
        {
            yield return current;

            // The project root itself is yielded before the walk stops, so its own folders are
            // scanned.
            if (string.Equals(current, normalizedProjectRoot, StringComparison.OrdinalIgnoreCase))
                yield break;

            var parent = Directory.GetParent(current);
            if (parent is null)
                yield break;

            current = NormalizeDir(parent.FullName);
        }
    }

    private static void TryAddBundle(
        string etlConfigDir,
        List<SupportingArtifact> artifacts,
        HashSet<string> seenFiles,
        HashSet<string> seenDirs,
        bool deploySnapshotLandingTables)
    {
        // `seenDirs.Add` returns false for a bundle already scanned from another root or level,
        // which skips it entirely.
        if (!Directory.Exists(etlConfigDir) || !seenDirs.Add(NormalizeDir(etlConfigDir)))
            return;

        // The nested `stages` and `file_formats` folders are registered in `seenDirs` too, and are
        // added ahead of the bundle's tables, functions and procedures.
        TryAddStages(
            Path.Combine(etlConfigDir, StagesDirName),
            artifacts,
            seenFiles,
            seenDirs,
            deploySnapshotLandingTables);

        TryAddFileFormats(
            Path.Combine(etlConfigDir, FileFormatsDirName),
            artifacts,
            seenFiles,
            seenDirs,
            deploySnapshotLandingTables);

        // These three folders are scanned flat and not recorded in `seenDirs`; repeated files are
        // still dropped by `seenFiles`.
        AddSqlFiles(Path.Combine(etlConfigDir, "tables"), "table", artifacts, seenFiles, deploySnapshotLandingTables);
        AddSqlFiles(Path.Combine(etlConfigDir, "functions"), "function", artifacts, seenFiles, deploySnapshotLandingTables);
        AddSqlFiles(Path.Combine(etlConfigDir, "procedures"), "procedure", artifacts, seenFiles, deploySnapshotLandingTables);
    }

    private static SnapshotGateDecision DecideSnapshotLanding(
        string projectRoot,
        string? etlInputPath,
        ILogger? logger,
        DiskProbes probes)
    {
        // Collects the first failure reason for the decision; a plain negative result such as no
        // manifest notes nothing, leaving the reason null.
        var problems = new GateProblems(logger);
        var manifestPath = FindNewestManifest(projectRoot, problems, probes);

        // Short-circuits: the ingestion config search runs only after a manifest is found and
        // reports snapshot landing.
        var deployLandingTables = manifestPath is not null
            && ManifestAppliesSnapshotLanding(manifestPath, problems, probes)
            && HasIngestionConfig(projectRoot, etlInputPath, problems, probes);

        // A positive decision carries no reason or path.
        return deployLandingTables
            ? new SnapshotGateDecision(
                true,
                null,
                null)
            : new SnapshotGateDecision(
                false,
                problems.FirstReason,
                problems.FirstPath);
    }

    /// <summary>
    /// Prefers the newest run folder's manifest under `artifacts/database-ingestion`, then falls back to
    /// a manifest directly in that folder or in `snowflake/_etl`.
    /// </summary>
    private static string? FindNewestManifest(
        string projectRoot,
        GateProblems problems,
        DiskProbes probes)
    {
        // Resolves to `<projectRoot>/artifacts/database-ingestion`.
        var searchDir = Path.Combine(projectRoot, "artifacts", DatabaseIngestionArtifactsDirName);
        if (Directory.Exists(searchDir))
        {
            // Only run folders returned by probes.EnumerateRunDirectories are listed.
            try
            {
                // Takes the manifest whose full path sorts last by ordinal comparison, e.g. run
                // folders `a` and `b` both holding a manifest give `b`. `FirstOrDefault` forces
                // the lazy listing inside the `try`, so listing errors are caught here.
                var runDir = probes.EnumerateRunDirectories(searchDir)
                    .Select(run => Path.Combine(run, DatabaseManifestFileName))
                    .Where(File.Exists)
                    .OrderByDescending(path => path, StringComparer.Ordinal)
                    .FirstOrDefault();

                // `runDir` holds a manifest file path, not a folder.
                if (runDir is not null)
                {
                    return runDir;
                }
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                // Other exception types propagate to the caller.
                problems.Note(
                    $"the conversion run folders could not be listed: {exception.Message}",
                    searchDir);

                problems.Logger?.LogWarning(
                    exception,
                    "Could not list conversion runs under {Directory}; looking for {FileName} outside the run folders instead, which can change whether snapshot landing tables deploy",
                    searchDir,
                    DatabaseManifestFileName);
            }
        }

        // Reached when the search folder is absent, no run folder holds a manifest, or listing
        // failed; returns null when neither fallback file exists.
        return new[]
        {
            Path.Combine(searchDir, DatabaseManifestFileName),
            Path.Combine(projectRoot, "snowflake", "_etl", DatabaseManifestFileName)
        }.FirstOrDefault(File.Exists);
    }

    /// <summary>
    /// True only when exactly one ingestion config is found in the first search root that has any.
    /// Zero means there is nothing to ingest; more than one is ambiguous.
    /// </summary>
    private static bool HasIngestionConfig(
        string projectRoot,
        string? etlInputPath,
        GateProblems problems,
        DiskProbes probes)
    {
        // Search roots are `etlInputPath` then `source`, each combined with the project root; an
        // absolute `etlInputPath` replaces the root. `Distinct` drops `source` when `etlInputPath`
        // resolves to the same folder, and missing folders are skipped.
        foreach (var searchRoot in new[] { etlInputPath, "source" }
            .Where(root => !string.IsNullOrWhiteSpace(root))
            .Select(root => NormalizeDir(Path.Combine(projectRoot, root!)))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Where(Directory.Exists))
        {
            string[] found;
            try
            {
                // The default probe searches recursively and skips unreadable subfolders.
                found = probes.FindIngestionConfigs(searchRoot);
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                problems.Note(
                    $"{DatabaseIngestionConfigFileName} could not be searched for: {exception.Message}",
                    searchRoot);

                problems.Logger?.LogWarning(
                    exception,
                    "Could not search {Root} for {FileName}; skipping it, which can change whether snapshot landing tables deploy",
                    searchRoot,
                    DatabaseIngestionConfigFileName);

                // A root that cannot be searched is noted, and the next root is still tried.
                continue;
            }

            if (found.Length == 0)
            {
                // An empty root falls through to the next, so `source` is consulted only when the
                // input folder has no config.
                continue;
            }

            // Two or more configs in the first root that has any stops the search with false;
            // later roots are not checked.
            if (found.Length > 1)
            {
                problems.Note(
                    $"conversion accepts exactly one {DatabaseIngestionConfigFileName}, but {found.Length} were found",
                    searchRoot);

                problems.Logger?.LogWarning(
                    "Found {Count} {FileName} files under {Root}; conversion accepts exactly one, so snapshot landing tables are not deployed",
                    found.Length,
                    DatabaseIngestionConfigFileName,
                    searchRoot);

                return false;
            }

            return true;
        }

        // No root held a config; this case notes no problem.
        return false;
    }

    /// <summary>
    /// True when the manifest's ingestion configuration is applied and at least one object is ingested
    /// in snapshot mode.
    /// </summary>
    private static bool ManifestAppliesSnapshotLanding(
        string manifestPath,
        GateProblems problems,
        DiskProbes probes)
    {
        try
        {
            // The manifest is read whole through the probe and parsed once; the `using` releases
            // the document on every return.
            using var document = JsonDocument.Parse(probes.ReadManifest(manifestPath));
            var root = document.RootElement;

            if (root.ValueKind != JsonValueKind.Object)
                return WarnMalformed(manifestPath, "its root is not a JSON object", problems);

            // A manifest without `ingestionConfiguration` is a normal negative and is not reported
            // as malformed.
            if (!root.TryGetProperty("ingestionConfiguration", out var configuration))
                return false;

            if (configuration.ValueKind != JsonValueKind.Object)
                return WarnMalformed(manifestPath, "ingestionConfiguration is not a JSON object", problems);

            // State must be exactly `applied`, case-sensitive; a missing or non-string state, or a
            // missing `objects`, gives false without a note.
            if (!string.Equals(
                    ReadString(configuration, "state"),
                    "applied",
                    StringComparison.Ordinal)
                || !root.TryGetProperty("objects", out var objects))
            {
                return false;
            }

            if (objects.ValueKind != JsonValueKind.Array)
                return WarnMalformed(manifestPath, "objects is not a JSON array", problems);

            var snapshotLanding = false;
            // Scans every entry even after a match: one non-object entry or non-object `ingestion`
            // makes the whole manifest malformed, e.g. an `objects` array of a snapshot entry
            // followed by `5` yields false.
            foreach (var manifestObject in objects.EnumerateArray())
            {
                if (manifestObject.ValueKind != JsonValueKind.Object)
                    return WarnMalformed(manifestPath, "an objects entry is not a JSON object", problems);

                // Entries without `ingestion` are skipped; a match needs both `state` equal to
                // `ingestion` and `mode` equal to `snapshot`, exactly.
                if (manifestObject.TryGetProperty("ingestion", out var ingestion))
                {
                    if (ingestion.ValueKind != JsonValueKind.Object)
                        return WarnMalformed(manifestPath, "an objects entry's ingestion is not a JSON object", problems);

                    snapshotLanding |= string.Equals(
                            ReadString(ingestion, "state"),
                            "ingestion",
                            StringComparison.Ordinal)
                        && string.Equals(
                            ReadString(ingestion, "mode"),
                            "snapshot",
                            StringComparison.Ordinal);
                }
            }

            return snapshotLanding;
        }
        catch (JsonException exception)
        {
            // Covers invalid JSON from `JsonDocument.Parse`.
            return WarnMalformed(manifestPath, "it is not valid JSON", problems, exception);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // Read failures are noted with the manifest path and yield false rather than throwing.
            problems.Note(
                $"{DatabaseManifestFileName} could not be read: {exception.Message}",
                manifestPath);

            problems.Logger?.LogWarning(
                exception,
                "Could not read {FileName} at {Path}; snapshot landing tables are not deployed",
                DatabaseManifestFileName,
                manifestPath);

            return false;
        }
    }

    /// <summary>
    /// Records and logs why the manifest is ignored, so snapshot landing tables are not deployed.
    /// </summary>
    /// <returns>Always false.</returns>
    private static bool WarnMalformed(
        string manifestPath,
        string reason,
        GateProblems problems,
        Exception? exception = null)
    {
        // Only the first noted problem survives in `GateProblems`, so a later note here does not
        // replace an earlier reason.
        problems.Note($"{DatabaseManifestFileName} is ignored because {reason}", manifestPath);

        // `exception` is null for structural problems and set only for invalid JSON.
        problems.Logger?.LogWarning(
            exception,
            "Ignoring {FileName} at {Path} because {Reason}; snapshot landing tables are not deployed",
            DatabaseManifestFileName,
            manifestPath,
            reason);

        return false;
    }

    /// <summary>
    /// Returns null when the property is missing or not a string, so a numeric `state` never equals
    /// the expected text.
    /// </summary>
    private static string? ReadString(JsonElement element, string name)
        => element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()
            : null;

    private static void TryAddFileFormats(
        string fileFormatsDir,
        List<SupportingArtifact> artifacts,
        HashSet<string> seenFiles,
        HashSet<string> seenDirs,
        bool deploySnapshotLandingTables)
    {
        // Guarded by `seenDirs` like the bundle, so a `file_formats` folder reached twice is
        // scanned once.
        if (!Directory.Exists(fileFormatsDir) || !seenDirs.Add(NormalizeDir(fileFormatsDir)))
            return;

        // The only recursive scan: SQL files in any subfolder of `file_formats` are included.
        AddSqlFiles(fileFormatsDir, "fileFormat", artifacts, seenFiles, deploySnapshotLandingTables, recursive: true);
    }

    private static void TryAddStages(
        string stagesDir,
        List<SupportingArtifact> artifacts,
        HashSet<string> seenFiles,
        HashSet<string> seenDirs,
        bool deploySnapshotLandingTables)
    {
        // Same one-time guard as the file formats folder; stage files are taken from the top level
        // only.
        if (!Directory.Exists(stagesDir) || !seenDirs.Add(NormalizeDir(stagesDir)))
            return;

        AddSqlFiles(stagesDir, "stage", artifacts, seenFiles, deploySnapshotLandingTables);
    }

    /// <param name="recursive">
    /// Only `file_formats/` is searched recursively; every other folder is flat.
    /// </param>
    private static void AddSqlFiles(
        string dir,
        string category,
        List<SupportingArtifact> artifacts,
        HashSet<string> seenFiles,
        bool deploySnapshotLandingTables,
        bool recursive = false)
    {
        if (!Directory.Exists(dir))
            return;

        var searchOption = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

        foreach (var sqlPath in Directory.EnumerateFiles(dir, "*.sql", searchOption))
        {
            // Files that `EtlDeploySidecarFiles.IsSidecar` flags are not deployed as artifacts.
            if (EtlDeploySidecarFiles.IsSidecar(sqlPath))
                continue;

            // When the gate is closed, any file named `landing_tables` (any case) is dropped,
            // whatever folder or category it came from.
            if (!deploySnapshotLandingTables
                && string.Equals(
                    Path.GetFileNameWithoutExtension(sqlPath),
                    "landing_tables",
                    StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Deduplication uses the full path, so a file reached twice keeps the category from
            // its first visit.
            var fullPath = Path.GetFullPath(sqlPath);
            if (!seenFiles.Add(fullPath))
                continue;

            artifacts.Add(new SupportingArtifact
            {
                Path = fullPath,
                Category = category
            });
        }
    }

    /// <summary>
    /// Resolves relative paths against the current directory and trims a trailing separator, so
    /// `/p/out/` and `/p/out` compare equal.
    /// </summary>
    private static string NormalizeDir(string path)
        => Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));

    /// <summary>
    /// First problem wins — that is the cause.
    /// </summary>
    private sealed class GateProblems
    {
        public GateProblems(ILogger? logger)
        {
            Logger = logger;
        }

        public ILogger? Logger { get; }

        public string? FirstReason { get; private set; }
        public string? FirstPath { get; private set; }

        /// <summary>
        /// Both fields are set on the first call and ignored afterwards, so the reason and path
        /// always describe the same problem.
        /// </summary>
        public void Note(string reason, string path)
        {
            FirstReason ??= reason;
            FirstPath ??= path;
        }
    }

    /// <summary>
    /// One seam for every file these probes touch, so a genuine access failure can be forced in tests.
    /// </summary>
    internal sealed record DiskProbes(
        Func<string, IEnumerable<string>> EnumerateRunDirectories,
        Func<string, string[]> FindIngestionConfigs,
        Func<string, string> ReadManifest)
    {
        /// <summary>
        /// Run folders are the immediate subfolders only, ingestion configs are searched
        /// recursively with `RecursiveSearch`, and the manifest is read as one string.
        /// </summary>
        public static DiskProbes Default { get; } = new(
            Directory.EnumerateDirectories,
            (string searchRoot) => Directory.GetFiles(
                searchRoot,
                DatabaseIngestionConfigFileName,
                RecursiveSearch),
            File.ReadAllText);
    }
}
