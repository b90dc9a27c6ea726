using System;
using System.Collections.Generic;
using System.IO;
using Miberia.Common.Utils.FileSystemUtils.Interfaces;
using Miberia.Common.Utils.LoggerUtils;

namespace Snowflake.Assessment.GenericScanner.Common.Utils
{
  /// <summary>
  /// Contains methods to manage File descriptors.
  /// </summary>
  public static class FileDescriptorsProvider
  {
    /// <summary>
    /// Fills a list using the set of files to analyze.
    /// </summary>

    public static IEnumerable<FileDescriptor> GetFilesToAnalyze(
      IEnumerable<RootDirectoryDescriptor> rootFolderDescriptors,
      IFileSystem fileSystem,
      ILogger logger)
    {
      // Lazy iterator: files are enumerated and sized only as the caller consumes the sequence.
      foreach (var descriptor in rootFolderDescriptors)
      {
        // Enumeration errors are logged through the callback instead of stopping the whole scan.
        var filesEnumerator = fileSystem.EnumerateFiles(descriptor.RealPath,
          (message, e) => { logger?.LogError(e, message); });
        foreach (var filePath in filesEnumerator)
        {
          var singleFileDescriptor = GetFileDescriptor(descriptor, filePath, fileSystem, logger);
          if (singleFileDescriptor != null) yield return singleFileDescriptor;
        }

      }
    }

    /// <summary>
    /// Builds the file descriptor for a given file path.
    /// </summary>
    public static FileDescriptor GetFileDescriptor(
      RootDirectoryDescriptor descriptor,
      string fullFilePath,
      IFileSystem fileSystem,
      ILogger logger)
    {
      // Log when file could not be analyzed.
      FileDescriptor fileDescriptor = null;
      try
      {
        // Only the leading RealPath is replaced; with root "/a" and display "X", "/a/b/a/c"
        // becomes "X/b/a/c".
        string displayFilePath = fullFilePath.StartsWith(descriptor.RealPath, StringComparison.Ordinal)
          ? descriptor.DisplayPath + fullFilePath.Substring(descriptor.RealPath.Length)
          : fullFilePath;
        // A null extension becomes empty so files without an extension still get a descriptor.
        string extensionName = fileSystem.GetExtension(fullFilePath) ?? "";
        // A size failure never throws here: it logs a warning and yields 0, so such a file is
        // still listed.
        long size = GetFileSize(fullFilePath, logger);
        fileDescriptor = new FileDescriptor(fullFilePath, extensionName, size, displayFilePath);
      }
      catch (Exception e)
      {
        if (logger is not null)
        {
          logger.LogError(e, $"There was an issue with the following file {fullFilePath}, no data will be collected for this file" +
          $" \nThe problem occurred while getting the FileDescriptor.");
        }
      }
      // Returns null when any step threw; callers must skip it, as GetFilesToAnalyze does.
      return fileDescriptor;
    }


    /// <summary>
    /// Gets the file size for a given file path.
    /// </summary>
    public static long GetFileSize(string fullFilePath, ILogger logger)
    {
      try
      {
        return new FileInfo(fullFilePath).Length;
      }
      catch
      {
        if (logger is not null)
        {
          logger.LogWarning($"There was an issue getting the file size for the following file {fullFilePath}.");
        }
        return 0;
      }
    }
  }
}
