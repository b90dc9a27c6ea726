using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.Assessment.Testbed.Models;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
///     Emits the artifacts after the loop has built them, and plans which file each object lands in.
/// </summary>
[Export(typeof(ICustomReport))]
[method: ImportingConstructor]
public class TestbedMiningArtifactsWriter(IMigrationDataService migrationDataService,
    [ImportMany] IEnumerable<ITestbedObjectSource> sources) : ICustomReport
{
    private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        // Source code rides in strings; don't escape it into \uXXXX.
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    /// <inheritdoc />
    public string ReportName => "Testbed";

    /// <summary>
    ///     Plans one artifact file per emitted object, then builds and writes each of them.
    /// </summary>
    public bool GenerateReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel,
        ILogger logger, string reportPath)
    {
        var projectPath = migrationDataService.ProjectPath;
        var artifactsPath = migrationDataService.ArtifactsPath;
        // Without both paths there is nowhere to plan files, so nothing is written, yet the report
        // still counts as generated.
        if (string.IsNullOrEmpty(projectPath) || string.IsNullOrEmpty(artifactsPath))
        {
            return true;
        }

        var written = WriteAll(PlanOneFilePerObject(projectPath, artifactsPath, logger), logger);
        if (written > 0)
        {
            logger.LogInformation("[Testbed] Wrote {Count} artifact(s).", written);
        }

        return true;
    }

    /// <summary>
    ///     Builds and writes every planned artifact in parallel and counts the ones actually written.
    /// </summary>
    private static int WriteAll(IEnumerable<PlannedArtifact> artifacts, ILogger logger)
    {
        var written = 0;
        // Artifacts are built and written concurrently, so the count is only ever raised through
        // Interlocked.
        Parallel.ForEach(artifacts, artifact =>
        {
            try
            {
                // A builder returning null means there is nothing to write; it is not counted and
                // not logged.
                if (artifact.Emit.Build() is not { } item)
                {
                    return;
                }
                var directory = Path.GetDirectoryName(artifact.FilePath);
                // A file path with no directory part cannot be created, so it is skipped with a
                // warning instead of being written.
                if (string.IsNullOrEmpty(directory))
                {
                    logger.LogWarning("[Testbed] Wrote no artifact for {ObjectId}: {Path} has no directory.",
                        artifact.Emit.ObjectId, artifact.FilePath);
                    return;
                }
                Directory.CreateDirectory(directory);
                File.WriteAllText(artifact.FilePath, JsonSerializer.Serialize(item, item.GetType(), JsonOptions));
                Interlocked.Increment(ref written);
            }
            catch (Exception exception)
            {
                logger.LogWarning(exception,
                    "[Testbed] Failed to build or write artifact for {ObjectId}: {Message}",
                    artifact.Emit.ObjectId, exception.Message);
            }
        });
        return written;
    }

    /// <summary>
    ///     Where each object goes: next to its source on the OBJECTS side, one file per object. One
    ///     source file defining several objects (a package and its body) would otherwise fold them into
    ///     one artifact - those get named apart instead, and objects that still land on one file are
    ///     all left unwritten, so none is written over by another.
    /// </summary>
    private IEnumerable<PlannedArtifact> PlanOneFilePerObject(string projectRoot, string artifactsPath,
        ILogger logger)
        => sources.SelectMany(source => source.Enumerate())
            .Select(emit => new PlannedArtifact(Emit: emit,
                FilePath: TestbedArtifactPaths.GetArtifactFilePath(projectRoot, artifactsPath, emit.SourceRelativePath)))
            .Where(artifact => !string.IsNullOrEmpty(artifact.FilePath))
            .GroupBy(artifact => artifact.FilePath, StringComparer.OrdinalIgnoreCase)
            .SelectMany(sharedPath => NameAfterObjectIdWhenShared(sharedPath, logger))
            .GroupBy(artifact => artifact.FilePath, StringComparer.OrdinalIgnoreCase)
            .SelectMany(ownPath => KeepWhenOneObjectOwnsTheFile(ownPath, logger));

    /// <summary>
    ///     Two artifacts landing on one file means two objects claim the same id, and whichever wrote
    ///     last would silently own the file, so the conflict is logged and all of them are left unwritten.
    /// </summary>
    private static IEnumerable<PlannedArtifact> KeepWhenOneObjectOwnsTheFile(
        IGrouping<string, PlannedArtifact> ownPath, ILogger logger)
    {
        // Skip(1).Any() checks for a second member without counting the whole group.
        if (!ownPath.Skip(1).Any())
        {
            return ownPath;
        }
        // Every claimant is dropped, not just the later ones, so which object survives never
        // depends on thread timing.
        logger.LogWarning(
            "[Testbed] Wrote no artifact for {ObjectIds}: their object ids map to the same file {Path}.",
            string.Join(", ", ownPath.Select(artifact => artifact.Emit.ObjectId)), ownPath.Key);
        return [];
    }

    /// <summary>
    ///     Objects compiled from one source file would all be planned onto the same artifact file, since
    ///     the source path is all an emitter has. When several share it, each is written under a file
    ///     named after its own object id instead.
    /// </summary>
    private static IEnumerable<PlannedArtifact> NameAfterObjectIdWhenShared(
        IGrouping<string, PlannedArtifact> sharedPath, ILogger logger)
    {
        // A lone object keeps the plain path beside its source.
        if (!sharedPath.Skip(1).Any())
        {
            return sharedPath;
        }
        logger.LogWarning(
            "[Testbed] {Count} objects come from one source file, so each is written under its object id instead of {Path}: {ObjectIds}",
            sharedPath.Count(), sharedPath.Key, string.Join(", ", sharedPath.Select(artifact => artifact.Emit.ObjectId)));
        // The renamed paths are grouped again by the caller, so two objects whose ids still give
        // one file are caught there and left unwritten.
        return sharedPath.Select(artifact => artifact with
        {
            FilePath = TestbedArtifactPaths.GetObjectArtifactFilePath(artifact.FilePath, artifact.Emit.ObjectId)
        });
    }

    /// <param name="Emit">The object to build.</param>
    /// <param name="FilePath">Its artifact file path on disk: OBJECTS-side, one file per object.</param>
    private sealed record PlannedArtifact(TestbedObjectToEmit Emit, string FilePath);
}
