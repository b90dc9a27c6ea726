/*
 * Prepares a folder of DataStage exports for migration. It first scans every `.dsx` file
 * recursively and checks the first 4096 bytes of each for a header marker and a supported
 * exporting tool. Each `.dsx` file that passes has its units collected, and truncated ones are
 * rejected. Only after all `.dsx` files are collected are accepted exports grouped by destination
 * root, so that collision marking and catalogue stems can see every file sharing a root before any
 * unit is written. `.pjb` files and `.json` files recognised as Cp4d flows are then copied
 * unchanged, database ingestion configuration files are copied, and the run's totals are returned.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;
public sealed class DsxWorkspaceArranger
{
    /// <summary>
    /// May be null; every log call uses `?.`, so a null logger only silences logging.
    /// </summary>
    private readonly ILogger? logger;
    private readonly IFileSystemService fileSystem;
    public DsxWorkspaceArranger(ILogger? logger, IFileSystemService fileSystem)
    {
        this.logger = logger;
        this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
    }
    /// <summary>
    /// The `scanned` total counts both `.dsx` files and single-job exports. IO or access errors on
    /// one file are logged, counted as `Deviant` rejections, and do not stop the run; any other
    /// exception escapes.
    /// </summary>
    public DsxArrangeResult PrepareForMigration(string inputPath, string processedPath, string reportsPath, string executionTimestamp)
    {
        var scanned = 0;
        var unitsWrittenByKind = new Dictionary<DsxUnitKind, int>();
        var rejectionsByReason = new Dictionary<DsxRejectionReason, int>();
        var counters = new RunCounters();
        // An empty or missing input folder returns an all-zero result before the overlap guard
        // runs and before any report or output is created.
        if (string.IsNullOrEmpty(inputPath) || !fileSystem.DirectoryExists(inputPath))
        {
            return new DsxArrangeResult(0, 0, 0, unitsWrittenByKind, rejectionsByReason, 0, 0, 0, 0);
        }
        // Runs before the report writer is created, so an overlapping layout fails without writing
        // anything.
        PathContainmentGuard.EnsureNoOverlap(inputPath, processedPath, "DataStage Arrange");
        // Disposed when the method returns, after both the `.dsx` writes and the single-job copies
        // have reported.
        using var report = new DsxArrangeReportWriter(fileSystem, reportsPath, executionTimestamp);
        var accepted = new List<AcceptedExport>();
        // Shared across all files of the run, so later files with the same tool instance ID
        // resolve to the same project folder.
        var projectFolders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var file in fileSystem.GetFiles(inputPath, "*.dsx", new EnumerationOptions { RecurseSubdirectories = true, MatchCasing = MatchCasing.CaseInsensitive }))
        {
            scanned++;
            var relative = fileSystem.GetRelativePath(inputPath, file);
            try
            {
                // A null return means the file was rejected; `AcceptFile` has already reported and
                // counted it.
                var export = AcceptFile(file, relative, processedPath, report, rejectionsByReason, counters, projectFolders);
                if (export != null)
                {
                    accepted.Add(export);
                }
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                logger?.LogError(ex, "[Arrange-Dsx] Error arranging {File}", relative);
                rejectionsByReason[DsxRejectionReason.Deviant] = rejectionsByReason.GetValueOrDefault(DsxRejectionReason.Deviant) + 1;
                counters.FilesRejected++;
            }
        }
        // Writing is deferred to here because collisions between units must be judged across every
        // accepted file that shares a unit root.
        WriteAccepted(accepted, report, unitsWrittenByKind, rejectionsByReason, counters);
        // Single-job exports are not parsed or validated. Each one counts as arranged once copied
        // to the same relative path under the processed folder.
        foreach (var export in SingleJobExports(inputPath))
        {
            scanned++;
            var relative = fileSystem.GetRelativePath(inputPath, export);
            try
            {
                CopyFile(export, fileSystem.PathCombine(processedPath, relative));
                counters.FilesArranged++;
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                logger?.LogError(ex, "[Arrange-Dsx] Error copying {File}", relative);
                rejectionsByReason[DsxRejectionReason.Deviant] = rejectionsByReason.GetValueOrDefault(DsxRejectionReason.Deviant) + 1;
                counters.FilesRejected++;
            }
        }
        DatabaseIngestionConfigurationFileCopier.Copy(fileSystem, inputPath, processedPath);
        logger?.LogInformation("[Arrange-Dsx] Run summary: {Scanned} file(s) scanned, {Arranged} arranged, {Rejected} rejected.", scanned, counters.FilesArranged, counters.FilesRejected);
        return new DsxArrangeResult(scanned, counters.FilesArranged, counters.FilesRejected, unitsWrittenByKind, rejectionsByReason, counters.UnitsNotWritten, counters.NameSubstitutions, counters.GapsAbsent, counters.GapsNotFound);
    }
    /// <summary>
    /// Checks run in order: header marker, then supported tool, then truncation. A file without a
    /// header is only reported and not copied anywhere. Unsupported-tool and truncated files are
    /// also copied under `_Unresolved`, keeping their relative path.
    /// </summary>
    private AcceptedExport? AcceptFile(string file, string relative, string processedPath, DsxArrangeReportWriter report, Dictionary<DsxRejectionReason, int> rejections, RunCounters counters, Dictionary<string, string> projectFolders)
    {
        var prefix = ReadPrefix(file);
        if (!DsxHeaderRecognizer.HasHeaderMarker(prefix))
        {
            report.RejectedFile(relative, DsxRejectionReason.NoHeader);
            rejections[DsxRejectionReason.NoHeader] = rejections.GetValueOrDefault(DsxRejectionReason.NoHeader) + 1;
            counters.FilesRejected++;
            return null;
        }
        if (!DsxHeaderRecognizer.HasSupportedExportingTool(prefix))
        {
            CopyToUnresolved(file, relative, processedPath);
            report.RejectedFile(relative, DsxRejectionReason.UnsupportedTool);
            rejections[DsxRejectionReason.UnsupportedTool] = rejections.GetValueOrDefault(DsxRejectionReason.UnsupportedTool) + 1;
            counters.FilesRejected++;
            return null;
        }
        var splitter = new DsxFileSplitter(logger, fileSystem, report);
        // Only collects the model; nothing is written until `WriteAccepted` runs.
        var model = splitter.Collect(file);
        if (model.Truncated)
        {
            CopyToUnresolved(file, relative, processedPath);
            report.RejectedFile(relative, DsxRejectionReason.Truncated);
            rejections[DsxRejectionReason.Truncated] = rejections.GetValueOrDefault(DsxRejectionReason.Truncated) + 1;
            counters.FilesRejected++;
            return null;
        }
        var sourceStem = fileSystem.GetFileNameWithoutExtension(file);
        var unitRoot = ResolveUnitRoot(processedPath, relative, sourceStem, prefix, projectFolders);
        return new AcceptedExport(file, relative, unitRoot, model);
    }
    private string ResolveUnitRoot(string processedPath, string relative, string sourceStem, byte[] prefix, Dictionary<string, string> projectFolders)
    {
        var fileStemFolder = FileStemFolder(processedPath, relative, sourceStem);
        var toolInstanceId = DsxHeaderRecognizer.ReadToolInstanceId(prefix);
        if (string.IsNullOrWhiteSpace(toolInstanceId))
        {
            return fileStemFolder;
        }
        var projectFolder = FileNameSanitizer.Sanitize(toolInstanceId, true);
        if (!projectFolders.TryGetValue(projectFolder, out var chosenName))
        {
            chosenName = projectFolder;
            projectFolders[projectFolder] = chosenName;
        }
        var candidate = fileSystem.PathCombine(processedPath, chosenName);
        // If the sanitised ID would resolve outside the processed root, the file-stem folder is
        // used instead.
        if (!PathContainmentGuard.IsContained(processedPath, candidate))
        {
            logger?.LogWarning("[Arrange-Dsx] ToolInstanceID '{ToolInstanceId}' escapes the processed root. Keeping the file-stem folder for {File}.", toolInstanceId, relative);
            return fileStemFolder;
        }
        return candidate;
    }
    private string FileStemFolder(string processedPath, string relative, string sourceStem)
    {
        // A file at the input root has no directory part, so it maps to `processed/<stem>`.
        var parent = fileSystem.GetDirectoryName(relative) ?? string.Empty;
        return fileSystem.PathCombine(processedPath, parent, sourceStem);
    }
    /// <summary>
    /// Groups exports by unit root, ignoring case. Within each group it marks collisions over the
    /// units of every file, assigns catalogue stems, then writes each export. A failure on one
    /// export is counted as `Deviant` and does not stop the rest of the group.
    /// </summary>
    private void WriteAccepted(List<AcceptedExport> accepted, DsxArrangeReportWriter report, Dictionary<DsxUnitKind, int> unitsWritten, Dictionary<DsxRejectionReason, int> rejections, RunCounters counters)
    {
        var byProject = new Dictionary<string, List<AcceptedExport>>(StringComparer.OrdinalIgnoreCase);
        foreach (var export in accepted)
        {
            if (!byProject.TryGetValue(export.UnitRoot, out var group))
            {
                group = new List<AcceptedExport>();
                byProject[export.UnitRoot] = group;
            }
            group.Add(export);
        }
        var splitter = new DsxFileSplitter(logger, fileSystem, report);
        foreach (var group in byProject.Values)
        {
            var identities = new List<DsxUnitIdentity>();
            foreach (var export in group)
            {
                identities.AddRange(export.Model.Units);
            }
            DsxFileCollector.MarkCollisionGroups(identities);
            AssignCatalogueStems(group);
            foreach (var export in group)
            {
                try
                {
                    var written = splitter.Write(export.File, export.Relative, export.UnitRoot, export.Model, export.CatalogueStem);
                    // Incremented only after a successful write, so a failed export is counted
                    // once, as a rejection.
                    counters.FilesArranged++;
                    foreach (var (kind, count) in written.UnitsWritten)
                    {
                        unitsWritten[kind] = unitsWritten.GetValueOrDefault(kind) + count;
                    }
                    counters.UnitsNotWritten += written.UnitsNotWritten;
                    counters.NameSubstitutions += written.NameSubstitutions;
                    counters.GapsAbsent += written.RequirementGapsCatalogueAbsent;
                    counters.GapsNotFound += written.RequirementGapsNameNotFound;
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
                {
                    logger?.LogError(ex, "[Arrange-Dsx] Error arranging {File}", export.Relative);
                    rejections[DsxRejectionReason.Deviant] = rejections.GetValueOrDefault(DsxRejectionReason.Deviant) + 1;
                    counters.FilesRejected++;
                }
            }
        }
    }
    /// <summary>
    /// Must run before `splitter.Write`, because that call reads `CatalogueStem`. Exports in one
    /// group whose file stems match, ignoring case, each get a suffix hashed from their UTF-8
    /// relative path. For example, `x/jobs.dsx` and `y/JOBS.dsx` become `jobs_&lt;hash of
    /// x/jobs.dsx&gt;` and `jobs_&lt;hash of y/JOBS.dsx&gt;`. A stem that is unique in the group
    /// stays unchanged.
    /// </summary>
    private void AssignCatalogueStems(List<AcceptedExport> group)
    {
        var byStem = new Dictionary<string, List<AcceptedExport>>(StringComparer.OrdinalIgnoreCase);
        foreach (var export in group)
        {
            var stem = fileSystem.GetFileNameWithoutExtension(export.File);
            if (!byStem.TryGetValue(stem, out var sharing))
            {
                sharing = new List<AcceptedExport>();
                byStem[stem] = sharing;
            }
            sharing.Add(export);
        }
        foreach (var sharing in byStem.Values)
        {
            // Every export sharing a stem takes the casing of the first one in the list; only the
            // hash suffix tells them apart.
            var sourceStem = fileSystem.GetFileNameWithoutExtension(sharing[0].File);
            if (sharing.Count == 1)
            {
                sharing[0].CatalogueStem = sourceStem;
                continue;
            }
            foreach (var export in sharing)
            {
                var hash = DsxUnitFileNameBuilder.HashSuffix(Encoding.UTF8.GetBytes(export.Relative));
                export.CatalogueStem = sourceStem + "_" + hash;
            }
        }
    }
    /// <summary>
    /// Returns the bytes from a single read of up to 4096. Shorter results are trimmed, so an empty
    /// file yields an empty array.
    /// </summary>
    private byte[] ReadPrefix(string path)
    {
        using var stream = fileSystem.OpenRead(path, 4096, FileOptions.SequentialScan);
        var buffer = new byte[4096];
        var length = stream.Read(buffer, 0, buffer.Length);
        return length == buffer.Length ? buffer : buffer[..length];
    }
    private void CopyToUnresolved(string file, string relative, string processedPath)
    {
        CopyFile(file, fileSystem.PathCombine(processedPath, "_Unresolved", relative));
    }
    private void CopyFile(string file, string destination)
    {
        // Creates the destination's parent folders first, so nested relative paths can be written.
        fileSystem.CreateDirectory(fileSystem.GetDirectoryName(destination) ?? string.Empty);
        using var source = fileSystem.OpenRead(file, 65536, FileOptions.SequentialScan);
        using var target = fileSystem.CreateFile(destination, 65536, FileOptions.SequentialScan);
        source.CopyTo(target);
    }
    /// <summary>
    /// Evaluated lazily: `.json` files are sniffed as the caller iterates. Unreadable `.json` files
    /// are logged and skipped, not counted as rejections.
    /// </summary>
    private IEnumerable<string> SingleJobExports(string inputPath)
    {
        var options = new EnumerationOptions { RecurseSubdirectories = true, MatchCasing = MatchCasing.CaseInsensitive };
        return fileSystem.GetFiles(inputPath, "*.pjb", options).Concat(fileSystem.GetFiles(inputPath, "*.json", options).Where(IsCp4dFlow));
    }
    private bool IsCp4dFlow(string file)
    {
        return Cp4dFlowFileSniffing.IsCp4dFlowFile(fileSystem, file, ex => logger?.LogWarning(ex, "[Arrange-Dsx] Skipping unreadable json file {File}", file));
    }
    /// <summary>
    /// Carries one accepted `.dsx` export from collection to writing. `CatalogueStem` stays empty
    /// until `AssignCatalogueStems` fills it.
    /// </summary>
    private sealed class AcceptedExport
    {
        public AcceptedExport(string file, string relative, string unitRoot, DsxFileModel model)
        {
            File = file;
            Relative = relative;
            UnitRoot = unitRoot;
            Model = model;
            CatalogueStem = string.Empty;
        }
        public string File
        {
            get;
        }
        public string Relative
        {
            get;
        }
        public string UnitRoot
        {
            get;
        }
        public DsxFileModel Model
        {
            get;
        }
        public string CatalogueStem
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Mutable totals passed to the helper methods so they all add to the same run summary; the
    /// fields map one-to-one onto the returned result.
    /// </summary>
    private sealed record RunCounters
    {
        public int FilesArranged
        {
            get; set;
        }
        public int FilesRejected
        {
            get; set;
        }
        public int UnitsNotWritten
        {
            get; set;
        }
        public int NameSubstitutions
        {
            get; set;
        }
        public int GapsAbsent
        {
            get; set;
        }
        public int GapsNotFound
        {
            get; set;
        }
    }
}
