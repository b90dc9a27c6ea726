/*
 * Checks each submitted conversion path in order and returns a failure code for the first path
 * that is missing as a directory, is an empty directory, or is longer than 256 characters; if none
 * fails, it returns success with OK.
 */
using System.IO;
using Miberia.Common.Contracts.Controller;
using Snowflake.SnowConvert.Results;


namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

public static class FileSystemValidatorExt
{
    /// <summary>
    /// This limit is compared against the raw string length, so a 257-character path fails even
    /// when the directory exists and has content.
    /// </summary>
    private const int MaxPathLength = 256;

    public static Result<FileSystemValidationStatus> ValidatePathsOnSubmit(
        this IFileSystemValidator fileSystemValidator,
        string[] conversionPaths)
    {
        // An empty array skips the loop and yields success.
        foreach (var path in conversionPaths)
        {
            if (!Directory.Exists(path))
            {
                return Result<FileSystemValidationStatus>.Failure("CVT0001", new (string, object)[] { ("path", path) });
            }
            var directory = new DirectoryInfo(path);
            // A directory holding only an empty subfolder counts as non-empty, because
            // subdirectories are enumerated too.
            if (!directory.EnumerateFileSystemInfos().Any())
            {
                return Result<FileSystemValidationStatus>.Failure("CVT0018", new (string, object)[] { ("path", path) });
            }

            if (path.Length > MaxPathLength)
            {
                return Result<FileSystemValidationStatus>.Failure("CVT0020", new (string, object)[] { ("path", path) });
            }
        }
        return Result<FileSystemValidationStatus>.Success(FileSystemValidationStatus.OK);
    }
}
