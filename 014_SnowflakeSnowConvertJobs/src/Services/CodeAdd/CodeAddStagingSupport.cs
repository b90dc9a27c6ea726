/*
 * Deletes every file that any plan marked invalid from staging, and logs each failed delete
 * without stopping.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Small shared helpers for the code-add handler family.
/// </summary>
public static class CodeAddStagingSupport
{
    public static void RemoveInvalidStagedFiles(
        IReadOnlyList<CodeAddSourcePlan> plans,
        IFileSystemService fileSystemService,
        ILogger? logger
    )
    {
        foreach (CodeAddSourcePlan plan in plans)
        {
            foreach (CodeAddInvalidFile invalid in plan.InvalidFiles)
            {
                // Each delete is tried on its own, so one failure does not leave the remaining
                // invalid files in staging.
                try
                {
                    fileSystemService.DeleteFile(invalid.AbsolutePath);
                }
                catch (Exception ex)
                {
                    // With a null logger the exception is dropped silently and the loop moves on
                    // to the next file.
                    logger?.LogError(ex, "Failed to delete invalid staged file {Path}", invalid.AbsolutePath);
                }
            }
        }
    }
}
