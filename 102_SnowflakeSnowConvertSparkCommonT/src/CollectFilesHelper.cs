/*
 * Builds file inventory records and resolves module names to source file paths for the files under
 * an input folder. GetFileId and GetModuleSymbolFullNameToFilePathDictionary both trim the input
 * folder from the start of each path and then apply PathUtils working-folder cut-outs. The
 * dictionary builder keeps one path per module name, choosing by extension when names collide.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Tasks
{
    public static class CollectFilesHelper
    {
        /// <summary>
        /// Copies the file's metrics into the inventory item, storing the numeric size, character
        /// length and line count as strings via ToString; fileId is passed to the constructor
        /// twice.
        /// </summary>
        public static FileInventoryItem GenerateFileInventoryItem(FileInformation file, string projectId, string fileId, string sessionId, string executionId, string originFilePath) =>
            new FileInventoryItem(fileId, projectId, fileId, sessionId, executionId)
            {
                Extension = file.Extension,
                Bytes = file.Size.ToString(),
                CharacterLenght = file.CharacterLength.ToString(),
                LinesOfCode = file.LinesOfCode.ToString(),
                ParseResult = file.ParseResult,
                Technology = file.Technology,
                Ignored = file.Ignored,
                OriginFilePath = originFilePath
            };

        /// <summary>
        /// The id is the path relative to inputPath, after PathUtils.CutOutDbcWorkingFolderPath has
        /// been applied to it.
        /// </summary>
        public static string GetFileId(string fileFullname, string inputPath)
        {
            var relativeFilePath = PathsHelper.TrimStartPath(fileFullname, inputPath);
            var cutOutDbcWorkingFolderPath = PathUtils.CutOutDbcWorkingFolderPath(relativeFilePath);
            return cutOutDbcWorkingFolderPath;
        }

        /// <summary>
        /// Keys are the folder's directory name, a dot, then the relative path without extension
        /// built with '.' as separator, so same-named files that differ only in extension collide.
        /// </summary>
        public static IDictionary<string, string> GetModuleSymbolFullNameToFilePathDictionary(string folderPath, ILogger logger = null, IFileSystem fileSystem = null)
        {
            // Without an injected file system the real disk is used; tests can pass a mock
            // instead.
            fileSystem ??= new FileSystem();
            IDictionary<string, string> moduleNameToFilePath = new Dictionary<string, string>();
            // Searches all subdirectories and keeps only files with an extension in
            // SourceCodeExtensions, compared with the invariant culture, that are not hidden by a
            // leading dot. The query is lazy and runs in the foreach below.
            var filesPathCandidates = fileSystem.Directory.GetFiles(folderPath, "*.*", System.IO.SearchOption.AllDirectories)
                .Where(fileFullPath => FileExtensions.SourceCodeExtensions.Contains(fileSystem.Path.GetExtension(fileFullPath), StringComparer.InvariantCulture)
                    && !Snowflake.SnowConvert.SparkSnowCommon.Utils.FileSystemUtils.IsHiddenStartingDot(fileFullPath))
                .Select(fileFullPath => PathsHelper.TrimStartPath(fileFullPath, folderPath))
                .Select(PathUtils.CutOutConvertedNotebooksWorkingFolderPath)
                .Select(PathUtils.CutOutDbcWorkingFolderPath);

            var directoryName = FileSystemUtils.GetDirectoryName(folderPath, fileSystem);
            foreach (var inputFilePath in filesPathCandidates)
            {
                var moduleFullName = $"{directoryName}.{FileSystemUtils.GetFullPathWithoutExtension(inputFilePath, '.', fileSystem)}";
                // For duplicates, we prioritize files by their extension
                // ex: a/b/a.py will be preprioritized over a/b/a.scala
                if (!moduleNameToFilePath.TryGetValue(moduleFullName, out var currInputFilePath))
                {
                    moduleNameToFilePath.Add(moduleFullName, inputFilePath);
                }
                else
                {
                    // The path already stored stays unless the extension rule below picks the
                    // incoming one.
                    var overrideFilePath = currInputFilePath;
                    var currentExtension = fileSystem.Path.GetExtension(currInputFilePath);
                    var inputExtension = fileSystem.Path.GetExtension(inputFilePath);
                    // Two files with the same extension leave the first stored path in place.
                    if (currentExtension != inputExtension)
                    {
                        // A .py path always replaces another extension; an .ipynb path replaces
                        // anything but .py. For example, stored .scala with incoming .ipynb
                        // switches to .ipynb, while stored .py with incoming .ipynb keeps .py.
                        overrideFilePath = inputExtension switch
                        {
                            ".py" => inputFilePath,
                            ".ipynb" when currentExtension != ".py" => inputFilePath,
                            _ => overrideFilePath
                        };
                    }
                    // The warning is logged for every collision, even when the stored path ends up
                    // unchanged.
                    logger?.LogWarning("The module name '{moduleFullName}' matches multiple file paths. The '{prevInputFilePath}' file path will be replaced with '{newInputFilePath}'.", moduleFullName, currInputFilePath, overrideFilePath);
                    moduleNameToFilePath[moduleFullName] = overrideFilePath;
                }
            }
            return moduleNameToFilePath;
        }
    }
}
