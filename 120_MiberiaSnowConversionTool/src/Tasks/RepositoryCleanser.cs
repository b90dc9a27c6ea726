/*
 * Empties the EF storage folders under outputFolder/.miberia/CommonEF. For each storage folder, it
 * deletes the files directly inside it, then any .lck files at any depth below it. The directories
 * themselves are kept. A file that cannot be deleted is logged as a warning and skipped. Errors
 * while listing folders are caught once and logged, so the cleanup never throws to its caller.
 */
namespace Miberia.Snow.ConversionTool.Tasks;

using global::Miberia.Common.Utils;
using Microsoft.Extensions.Logging;
using System;
using System.IO;

public static class RepositoryCleanser
{
    public static void CleanupEFRepo(ILogger logger, string outputFolder)
    {
        try
        {
            var efRepoPath = Path.Combine(outputFolder, ".miberia", "CommonEF");
            if (Directory.Exists(efRepoPath))
            {
                var storageFolders = Directory.GetDirectories(efRepoPath);
                foreach (var storageFolder in storageFolders)
                {
                    DeleteFileSystemStorage(storageFolder, logger);
                    // Runs after the top-level files are gone, so it mainly reaches .lck files in
                    // nested subfolders, plus any top-level lock file whose earlier deletion
                    // failed.
                    DeleteDbLckFile(storageFolder, logger);
                }
            }
        }
        catch (Exception ex)
        {
            var message = $"Unable to clean the EF cache repo: {ex.Message}";
            if (logger != null)
            {
                logger.LogWarning(message);
            }
        }
    }

    private static void DeleteFileSystemStorage(string path, ILogger logger = null)
    {
        var filesToDelete = Directory.GetFiles(path);
        foreach (var file in filesToDelete)
        {
            DeleteFile(file, logger);
        }
    }

    private static void DeleteDbLckFile(string path, ILogger logger = null)
    {
        // Enumerated lazily, so the listing and the deletions interleave.
        var lockFiles = Directory.EnumerateFiles(path, "*.lck", SearchOption.AllDirectories);
        foreach (var lockFile in lockFiles)
        {
            if (!string.IsNullOrEmpty(lockFile))
            {
                DeleteFile(lockFile, logger);
            }
        }
    }

    private static void DeleteFile(string file, ILogger logger = null)
    {
        try
        {
            // Attributes are reset to Normal first, so read-only files can also be deleted.
            File.SetAttributes(file, FileAttributes.Normal);
            File.Delete(file);
        }
        catch (Exception ex)
        {
            // Only the exception message is logged; the caller's loop continues with the next
            // file.
            var message = $"Unable to delete file. {ex.Message}";
            if (logger != null)
            {
                logger.LogWarning(message);
            }
        }
    }
}
