/*
 * Clears each immediate subfolder of outputFolder/.miberia/CommonEF in two passes. The first pass
 * deletes the files that sit directly in the subfolder. The second pass deletes every ".lck" file
 * found at any depth below it. Any exception, including one raised partway through, ends the whole
 * cleanup and is only logged as a warning.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    /// <summary>
    /// Removes cached files left under the output folder's ".miberia/CommonEF" cache after a run.
    /// </summary>
    public static class RepositoryCleanser
    {
        public static void CleanupEFRepo(ILogger logger, string outputFolder)
        {
            // A single try covers every subfolder. One failing delete therefore leaves the
            // remaining subfolders untouched.
            try
            {
                string path = Path.Combine(outputFolder, ".miberia", "CommonEF");
                if (Directory.Exists(path))
                {
                    foreach (var folder in Directory.GetDirectories(path))
                    {
                        // This pass covers only top-level files. The ".lck" pass that follows is
                        // what reaches lock files in nested subfolders.
                        DeleteFileSystemStorage(folder);
                        DeleteDbLckFile(folder);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The null-conditional call lets a caller
                // pass no logger.
                logger?.LogWarning("Unable to clean the EF cache repo: {Message}", ex.Message);
            }
        }

        private static void DeleteFileSystemStorage(string path)
        {
            foreach (var file in Directory.GetFiles(path))
            {
                DeleteFile(file);
            }
        }

        private static void DeleteDbLckFile(string path)
        {
            // SearchOption.AllDirectories walks the whole subtree under the folder. The results
            // are enumerated lazily while the files are being deleted.
            var dblck = Directory.EnumerateFiles(path, "*.lck", SearchOption.AllDirectories);
            foreach (var file in dblck)
            {
                if (!string.IsNullOrEmpty(file))
                {
                    DeleteFile(file);
                }
            }
        }

        private static void DeleteFile(string file) => FilesHelper.DeleteFile(file);
    }
}
