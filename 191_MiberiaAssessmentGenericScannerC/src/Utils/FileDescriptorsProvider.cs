/*
 * Turns root folders into file descriptors lazily. Each root is enumerated through the file
 * system, and every file becomes a descriptor with its real path, display path, extension and
 * size. Files whose descriptor fails are logged and skipped. Because GetFilesToAnalyze is an
 * iterator, nothing is enumerated until the caller walks the result.
 */
using Miberia.Assessment.GenericScanner.Common.Interfaces;
using Miberia.Common.Utils.FileSystemUtils.Interfaces;
using Miberia.Common.Utils.LoggerUtils;
using System;
using System.Collections.Generic;
using System.IO;

namespace Miberia.Assessment.GenericScanner.Common.Utils
{
    public static class FileDescriptorsProvider
    {
        public static IEnumerable<FileDescriptor> GetFilesToAnalyze(IEnumerable<RootDirectoryDescriptor> rootFolderDescriptors, IFileSystem fileSystem, ILogger logger)
        {
            foreach (RootDirectoryDescriptor descriptor in rootFolderDescriptors)
            {
                // Errors passed to the enumeration callback are logged, and a null logger drops
                // them.
                IEnumerable<string> rawFiles = fileSystem.EnumerateFiles(descriptor.RealPath, (message, e) => { logger?.LogError(e, message); });
                foreach (string fullFilePath in rawFiles)
                {
                    FileDescriptor fileDescriptor = GetFileDescriptor(descriptor, fullFilePath, fileSystem, logger);
                    // Null means building the descriptor failed and the failure was already
                    // logged, so the file is skipped.
                    if (fileDescriptor != null)
                    {
                        yield return fileDescriptor;
                    }
                }
            }
        }

        /// <summary>
        /// Any exception produces a logged error and a null result instead of propagating.
        /// </summary>
        public static FileDescriptor GetFileDescriptor(RootDirectoryDescriptor descriptor, string fullFilePath, IFileSystem fileSystem, ILogger logger)
        {
            FileDescriptor fileDescriptor = null;
            try
            {

                // Swaps the leading real root for the display root; real root text appearing
                // again deeper in the path is left as it is.
                string displayPath = fullFilePath.StartsWith(descriptor.RealPath, StringComparison.Ordinal)
                    ? descriptor.DisplayPath + fullFilePath.Substring(descriptor.RealPath.Length)
                    : fullFilePath;
                // A null extension becomes empty, because the FileDescriptor constructor
                // lowercases it.
                string extension = fileSystem.GetExtension(fullFilePath) ?? "";
                long size = GetFileSize(fullFilePath, logger);

                fileDescriptor = new FileDescriptor(fullFilePath, extension, size, displayPath);
            }
            catch (Exception e)
            {
                logger?.LogError(e, $"There was an issue with the following file {fullFilePath}, no data will be collected for this file \n" + "The problem occurred while getting the FileDescriptor.");
            }
            return fileDescriptor;
        }

        /// <summary>
        /// Reads the length from disk, and any failure, such as a missing file, logs a warning and
        /// returns 0, so the file still gets a descriptor.
        /// </summary>
        public static long GetFileSize(string fullFilePath, ILogger logger)
        {
            try
            {
                var fileInfo = new FileInfo(fullFilePath);
                return fileInfo.Length;
            }
            catch
            {
                logger?.LogWarning($"There was an issue getting the file size for the following file {fullFilePath}.", null);
                return 0;
            }
        }
    }
}
