/*
 * Finds the .twb and .tds files that the repointing engine wrote under the project's engine output
 * folder and copies them into the project's repointing output folder. InspectOutput walks the
 * engine folder and all its subfolders and returns the matching files as a sorted list of paths
 * relative to that folder. PromoteOutput takes that summary, joins each relative path back onto
 * the same folder, and copies the files with their subfolder layout kept. Both methods log
 * exceptions as warnings and return them as failed Results instead of throwing.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Seldavex;

public sealed class SeldavexOutputPromotionService : ISeldavexOutputPromotionService
{
    /// <summary>
    /// Matched without regard to case, so "A.TWB" counts; Path.GetExtension returns the leading
    /// dot, which is why each entry carries one.
    /// </summary>
    private static readonly HashSet<string> SupportedExtensions = new(StringComparer.OrdinalIgnoreCase)
    {
        ".twb",
        ".tds",
    };

    private readonly IFileSystemService _fileSystemService;
    private readonly ILogger<SeldavexOutputPromotionService> _logger;

    public SeldavexOutputPromotionService(
        IFileSystemService fileSystemService,
        ILogger<SeldavexOutputPromotionService> logger)
    {
        _fileSystemService = fileSystemService;
        _logger = logger;
    }

    public Result<EngineSeldavexSummary> InspectOutput(CurrentProjectPaths projectPaths)
    {
        var source = ProjectPaths.GetSeldavexRepointingEngineOutputPath(projectPaths.ProjectRoot);
        try
        {
            // A missing engine folder is not an error: it yields the empty summary instead of a
            // failure.
            if (!_fileSystemService.DirectoryExists(source))
            {
                return Result<EngineSeldavexSummary>.Success(EngineSeldavexSummary.Empty);
            }

            // Sorting on full paths before making them relative keeps the list order the same from
            // run to run; for example, a file x.tds in subfolder b of the source comes out as "b"
            // joined with "x.tds", the form PromoteOutput joins back onto the source folder.
            var outputFiles = _fileSystemService.GetFiles(source, "*", SearchOption.AllDirectories)
                .Where(path => SupportedExtensions.Contains(Path.GetExtension(path)))
                .OrderBy(path => path, StringComparer.OrdinalIgnoreCase)
                .Select(path => Path.GetRelativePath(source, path))
                .ToArray();

            return Result<EngineSeldavexSummary>.Success(new EngineSeldavexSummary(outputFiles));
        }
        catch (Exception exception)
        {
            _logger.LogWarning(exception, "Failed to inspect Seldavex engine output at {Source}", source);
            return Result<EngineSeldavexSummary>.Failure(
                "CVT0033",
                ("Path", source),
                ("Error", exception.Message));
        }
    }

    public Result PromoteOutput(CurrentProjectPaths projectPaths, EngineSeldavexSummary summary)
    {
        // With nothing processed, no copy runs and the destination folder is not touched.
        if (!summary.HasProcessedItems)
        {
            return Result.Success();
        }

        var source = ProjectPaths.GetSeldavexRepointingEngineOutputPath(projectPaths.ProjectRoot);
        var destination = ProjectPaths.GetSeldavexRepointingOutputPath(projectPaths.ProjectRoot);
        // The relative entries from InspectOutput are resolved against the engine folder again, so
        // both methods must be given the same project root.
        var sourceFiles = summary.OutputFiles
            .Select(path => Path.Combine(source, path))
            .ToArray();

        try
        {
            // Waits for the asynchronous copy to finish because this method is synchronous;
            // overwrite: true replaces any files already at the destination.
            var copyResult = _fileSystemService.CopyFilesPreservingStructureAsync(
                    source,
                    sourceFiles,
                    destination,
                    overwrite: true)
                .GetAwaiter()
                .GetResult();

            // A copy that reports failure without throwing gets the same failure code as a thrown
            // exception, with a generic message when the copy gives no error detail.
            if (!copyResult.Ok)
            {
                return Result.Failure(
                    "CVT0032",
                    ("Destination", destination),
                    ("Error", copyResult.Error?.Message ?? "File copy failed"));
            }

            return Result.Success();
        }
        catch (Exception exception)
        {
            _logger.LogWarning(exception, "Failed to promote Seldavex output to {Destination}", destination);
            return Result.Failure(
                "CVT0032",
                ("Destination", destination),
                ("Error", exception.Message));
        }
    }
}
