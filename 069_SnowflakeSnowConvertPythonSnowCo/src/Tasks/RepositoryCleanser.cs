using System;
using System.IO;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <summary>
/// Cleans up the EF repository files.
/// </summary>
public static class RepositoryCleanser
{
  /// <summary>
  /// Cleans up the EF repository files in the .miberia/CommonEF folder.
  /// </summary>
  /// <param name="logger">The logger instance for error reporting.</param>
  /// <param name="outputFolder">The root folder path to clean.</param>
  public static void CleanupEFRepo(ILogger logger, string outputFolder)
  {
    // Any failure while listing folders is caught and logged as a warning, so cleanup never stops
    // the conversion.
    try
    {
      var efLocalRepo = Path.Combine(
        outputFolder,
        ".miberia", "CommonEF");
      // When the cache folder is absent there is nothing to clean and the method returns quietly.
      if (Directory.Exists(efLocalRepo))
      {
        var repos = Directory.GetDirectories(efLocalRepo);
        foreach (var repo in repos)
        {
          // Only files directly inside each repository folder are removed here; nested lock files
          // are handled by the next call.
          DeleteFileSystemStorage(repo, logger);
          // This searches subfolders as well, reaching lock files that the flat pass above leaves
          // behind.
          DeleteDbLckFile(repo, logger);
        }
      }
    }
    catch(Exception e)
    {
      logger?.LogWarning("[SMA] Unable to clean the EF cache repo: {Message}", e.Message);
    }
  }

  /// <summary>
  /// Deletes file system storage files from the specified path.
  /// </summary>
  /// <param name="path">The directory path to clean.</param>
  /// <param name="logger">The logger instance for error reporting.</param>
  private static void DeleteFileSystemStorage(string path, ILogger logger = null)
  {
    var files = Directory.GetFiles(path);
    foreach (var file in files)
    {
      DeleteFile(file, logger);
    }
  }

  /// <summary>
  /// Deletes database lock files (.lck) from the specified path recursively.
  /// </summary>
  /// <param name="path">The directory path to search for lock files.</param>
  /// <param name="logger">The logger instance for error reporting.</param>
  private static void DeleteDbLckFile(string path, ILogger logger = null)
  {
    // The enumeration is lazy, so a folder removed or locked mid-walk throws from the loop and is
    // caught by the caller's handler.
    var lckFiles = Directory.EnumerateFiles(path, "*.lck", SearchOption.AllDirectories);
    foreach (var lckFile in lckFiles)
    {
      if (!string.IsNullOrEmpty(lckFile))
      {
        DeleteFile(lckFile, logger);
      }
    }
  }

  /// <summary>
  /// Deletes a single file, setting its attributes to normal first.
  /// </summary>
  /// <param name="file">The file path to delete.</param>
  /// <param name="logger">The logger instance for error reporting.</param>
  private static void DeleteFile(string file, ILogger logger = null)
  {
    try
    {
      // Clearing read-only or other attributes first lets File.Delete remove files it would
      // otherwise refuse.
      File.SetAttributes(file, FileAttributes.Normal);
      File.Delete(file);
    }
    catch(Exception ex)
    {
      // A failed delete is logged and skipped so the remaining files are still attempted.
      logger?.LogWarning("[SMA] Unable to delete file: {Message}", ex.Message);
    }
  }
}
