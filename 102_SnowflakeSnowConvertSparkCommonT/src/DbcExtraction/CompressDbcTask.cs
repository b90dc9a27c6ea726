/*
 * Turns each extracted dbc folder back into a .dbc archive at its original place in the output,
 * then removes the extracted copy. GenerateDbcOutputFiles finds the working folders under
 * outputPath, and inside them every directory whose name ends in .dbc. It maps each such
 * directory's path relative to its working folder onto outputPath, removes top-level .DS_Store
 * files, archives the directory through CreateDbcFile, and deletes it. CreateDbcFile walks the
 * folder, builds forward-slash entry names with EntryFromPath in a pooled char buffer, and writes
 * each file through DoCreateEntryFromFile. When the Jupyter conversion manager is active, the
 * folder is copied as plain files instead.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using Microsoft.Extensions.Logging;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Configuration = Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbcExtraction;

public class CompressDbcTask : DbcExtractionTaskBase
{
    private const char PathSeparatorChar = '/';
    private const string PathSeparatorString = "/";

    public CompressDbcTask() : base("Compressing dbc folders")
    {
    }

    public override bool ExecuteTask()
    {
        GenerateDbcOutputFiles();
        return true;
    }

    /// <summary>
    /// Produces one archive, or one copied folder, per extracted dbc directory.
    /// </summary>
    private static void CreateDbcFile(string sourceDbcDirectory, string targetDbcFilePath)
    {
        // In this mode, targetDbcFilePath receives a folder of plain files rather than a zip, and
        // the manifest.mf file is left out.
        if (Configuration.EnableJupyterConversionManager.IsActive)
        {
            FilesHelper.CopyFilesRecursively(
                sourceDbcDirectory,
                targetDbcFilePath,
                filesToExclude: ["manifest.mf"]);
            return;
        }

        // Only these extensions are archived; the set is case-sensitive, so ".PY" is skipped. A converted SQL
        // notebook is written as .sql (PrettyPrintTaskHelper.GetFilePath), the name it takes in the archive.
        var dbcExtensionsToCopy = new HashSet<string> { ".py", ".python", ".scala", ".sql", ".dbxsql", ".mf" };
        // Entry names are written as UTF-8.
        using var destination = ZipFile.Open(targetDbcFilePath, ZipArchiveMode.Create, System.Text.Encoding.UTF8);
        // The rented array may be longer than 260 characters. EntryFromPath can swap it for a
        // larger one through ref, and the finally block returns whichever array is current.
        var buffer = ArrayPool<char>.Shared.Rent(260);
        try
        {
            var dirInfo = new System.IO.DirectoryInfo(sourceDbcDirectory);
            // The root's full path length is the offset where each entry name begins. For example,
            // with root "/w/a.dbc" (8 characters), "/w/a.dbc/nb/x.py" leaves "/nb/x.py", and
            // EntryFromPath turns that into "nb/x.py".
            var entryOffset = dirInfo.FullName.Length;
            // Directories and files are enumerated together at every depth and are added in order
            // of creation time.
            foreach (var file in dirInfo.GetFileSystemInfos("*", System.IO.SearchOption.AllDirectories)
                         .OrderBy(d => d.CreationTime))
            {
                var entryLength = file.FullName.Length - entryOffset;
                // Each directory gets its own entry ending in '/', so empty folders still appear
                // in the archive.
                if (file is System.IO.DirectoryInfo)
                {
                    var entryDirectory = EntryFromPath(file.FullName, entryOffset, entryLength, ref buffer, appendPathSeparator: true);
                    destination.CreateEntry(entryDirectory);
                    continue;
                }

                if (file is not System.IO.FileInfo)
                {
                    continue;
                }

                if (!dbcExtensionsToCopy.Contains(file.Extension))
                {
                    continue;
                }

                var sourceFileName = file.FullName;
                // The extension check is ordinal and case-sensitive. The .dbxsql file is copied to
                // a .sql file beside it, and that copy is what is archived. The copy stays in the
                // extracted folder, which GenerateDbcOutputFiles deletes afterwards.
                if (file.Extension.Equals(".dbxsql"))
                {
                    sourceFileName = System.IO.Path.ChangeExtension(sourceFileName, ".sql");
                    System.IO.File.Copy(file.FullName, sourceFileName, overwrite: true);
                }
                // The length is recomputed because the name may have changed; ".dbxsql" is 7
                // characters and ".sql" is 4.
                entryLength = sourceFileName.Length - entryOffset;
                var entryName = EntryFromPath(sourceFileName, entryOffset, entryLength, ref buffer);
                DoCreateEntryFromFile(destination, sourceFileName, entryName, CompressionLevel.Fastest);
            }
        }
        finally
        {
            ArrayPool<char>.Shared.Return(buffer);
        }
    }

    private static ZipArchiveEntry DoCreateEntryFromFile(ZipArchive destination, string sourceFileName, string entryName, CompressionLevel? compressionLevel)
    {
        if (destination == null)
        {
            throw new ArgumentNullException(nameof(destination));
        }

        if (sourceFileName == null)
        {
            throw new ArgumentNullException(nameof(sourceFileName));
        }

        if (entryName == null)
        {
            throw new ArgumentNullException(nameof(entryName));
        }

        // FileShare.Read lets other readers open the source while it is being archived.
        using var sourceStream = new System.IO.FileStream(sourceFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, bufferSize: 4096, useAsync: false);
        var entry = compressionLevel.HasValue ?
            destination.CreateEntry(entryName, compressionLevel.Value) :
            destination.CreateEntry(entryName);
        var fileLastWriteTime = System.IO.File.GetLastWriteTime(sourceFileName);
        // ZIP timestamps can only hold the years 1980 to 2107, so any time outside that range is
        // replaced with 1 January 1980.
        if (fileLastWriteTime.Year is < 1980 or > 2107)
        {
            fileLastWriteTime = new DateTime(1980, 1, 1, 0, 0, 0);
        }

        entry.LastWriteTime = fileLastWriteTime;
        using var destinationStream = entry.Open();
        sourceStream.CopyTo(destinationStream);
        return entry;
    }

    /// <summary>
    /// Builds a zip entry name from part of a full path, using buffer as scratch space; buffer may
    /// be replaced with a larger pooled array.
    /// </summary>
    private static string EntryFromPath(string entry, int offset, int length, ref char[] buffer, bool appendPathSeparator = false)
    {
        // Skips leading separators, shrinking length as offset moves forward.
        for (; length > 0; --length)
        {
            if (entry[offset] != System.IO.Path.DirectorySeparatorChar && entry[offset] != System.IO.Path.AltDirectorySeparatorChar)
            {
                break;
            }

            ++offset;
        }

        // A path made only of separators becomes "/" for a directory or an empty string for a
        // file.
        if (length == 0)
        {
            return appendPathSeparator ? PathSeparatorString : string.Empty;
        }

        // A directory name needs one extra slot for the trailing '/'.
        var entryLength = appendPathSeparator ? length + 1 : length;
        EnsureCapacity(ref buffer, entryLength);
        entry.CopyTo(offset, buffer, 0, length);
        // Both platform separators become '/'; for example, "nb\sub" becomes "nb/sub".
        for (var index = 0; index < length; ++index)
        {
            var character = buffer[index];
            if (character == System.IO.Path.DirectorySeparatorChar || character == System.IO.Path.AltDirectorySeparatorChar)
            {
                buffer[index] = PathSeparatorChar;
            }
        }

        if (appendPathSeparator)
        {
            buffer[length] = PathSeparatorChar;
        }

        return new string(buffer, 0, entryLength);
    }

    /// <summary>
    /// Grows the buffer to at least double its length, or to min if that is larger; for example,
    /// 260 with min 600 gives 600. The old contents are not copied, so callers fill the buffer only
    /// after this call.
    /// </summary>
    private static void EnsureCapacity(ref char[] buffer, int min)
    {
        if (buffer.Length < min)
        {
            var capacity = buffer.Length * 2;
            if (capacity < min)
            {
                capacity = min;
            }

            var oldBuffer = buffer;
            buffer = ArrayPool<char>.Shared.Rent(capacity);
            // The old array goes back to the pool once the new one is held through ref.
            ArrayPool<char>.Shared.Return(oldBuffer);
        }
    }

    /// <summary>
    /// Only files directly inside path are removed, not those in subfolders.
    /// </summary>
    private static void RemoveDsStoreFiles(string path)
    {
        var files = System.IO.Directory.GetFiles(path)
                                       .Where(f => f.EndsWith(".DS_Store"));
        foreach (var file in files)
        {
            System.IO.File.Delete(file);
        }
    }

    private void GenerateDbcOutputFiles()
    {
        foreach (var workingFolder in GetPrevWorkingFolderPaths(outputPath))
        {
            var directories = System.IO.Directory.GetDirectories(
                workingFolder,
                "*.dbc",
                System.IO.SearchOption.AllDirectories);

            foreach (var dbcExtractedFolder in directories)
            {
                // The archive goes where the original file was; for example, working folder out/W
                // with out/W/sub/a.dbc yields out/sub/a.dbc.
                var dbcOutputFolderRelativePath = PathsHelper.TrimStartPath(dbcExtractedFolder, workingFolder);
                var finalDbcOutputFolderPath = System.IO.Path.Combine(outputPath, dbcOutputFolderRelativePath);
                var finalDbcOutputDirectory = System.IO.Path.GetDirectoryName(finalDbcOutputFolderPath);

                // With no parent directory, nothing is written or deleted, and an error is logged.
                if (!String.IsNullOrEmpty(finalDbcOutputDirectory))
                {
                    System.IO.Directory.CreateDirectory(finalDbcOutputDirectory);
                    RemoveDsStoreFiles(dbcExtractedFolder);
                    CreateDbcFile(dbcExtractedFolder, finalDbcOutputFolderPath);
                    DirectoriesHelper.DeleteDirectory(dbcExtractedFolder, true);
                }
                else
                {
                    Logger.LogError($"Cannot get Directory Name from {finalDbcOutputFolderPath}");
                }
            }

            // After archiving, empty subfolders are removed, and the working folder itself is
            // deleted once nothing is left in it.
            DirectoriesHelper.DeleteEmptyDirectories(workingFolder, true);
            if (System.IO.Directory.GetFiles(workingFolder).Length == 0 && System.IO.Directory.GetDirectories(workingFolder).Length == 0)
            {
                DirectoriesHelper.DeleteDirectory(workingFolder, false);
            }
        }
    }
}
