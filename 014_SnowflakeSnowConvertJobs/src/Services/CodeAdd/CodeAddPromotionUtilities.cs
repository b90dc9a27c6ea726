using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Checks shared by the handlers before they promote files into the project.
/// </summary>
public static class CodeAddPromotionUtilities
{
    /// <summary>
    /// Fails (ADD0007) when a file of <paramref name="sourceDirectory"/> would land on an existing
    /// file of <paramref name="destinationDirectory"/> and overwriting was not asked for; the first
    /// conflicts are named in the error.
    /// </summary>
    public static Result CheckForConflicts(
        IFileSystemService fileSystemService,
        string sourceDirectory,
        string destinationDirectory,
        bool overwrite,
        int maxConflictsToDisplay)
    {
        if (overwrite || !fileSystemService.DirectoryExists(sourceDirectory))
        {
            return Result.Success();
        }

        var relativePaths = fileSystemService
            .GetFiles(sourceDirectory, "*", SearchOption.AllDirectories)
            .Select(file => Path.GetRelativePath(sourceDirectory, file));
        return CheckForConflicts(fileSystemService, relativePaths, destinationDirectory, overwrite, maxConflictsToDisplay);
    }

    /// <summary>
    /// Fails (ADD0007) when one of <paramref name="relativePaths"/> already exists under
    /// <paramref name="destinationDirectory"/> and overwriting was not asked for.
    /// </summary>
    public static Result CheckForConflicts(
        IFileSystemService fileSystemService,
        IEnumerable<string> relativePaths,
        string destinationDirectory,
        bool overwrite,
        int maxConflictsToDisplay)
    {
        if (overwrite || !fileSystemService.DirectoryExists(destinationDirectory))
        {
            return Result.Success();
        }

        var conflicts = relativePaths
            .Where(relative => fileSystemService.FileExists(Path.Combine(destinationDirectory, relative)))
            .Select(relative => relative.Replace('\\', '/'))
            .OrderBy(relative => relative, StringComparer.Ordinal)
            .ToList();
        if (conflicts.Count == 0)
        {
            return Result.Success();
        }

        var shown = conflicts.Take(Math.Max(1, maxConflictsToDisplay)).ToList();
        var listed = string.Join(", ", shown) + (conflicts.Count > shown.Count ? $" (and {conflicts.Count - shown.Count} more)" : string.Empty);
        return Result.Failure(ScErrors.Add.DestinationHasConflicts, ("Conflicts", listed), ("ConflictCount", conflicts.Count));
    }
}
