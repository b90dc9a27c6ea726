/*
 * Copies, moves, creates, deletes and reads files through one System.IO.Abstractions FileSystem
 * held in a static field. CopyFilesRecursively walks a directory tree. At each level
 * GetDirectories and GetFiles apply the include and exclude name lists, and every chosen file goes
 * through CopyFile, which copies with overwrite or, when deleteSourceFile is set, moves. Most
 * helpers log errors through LoggerHelper.Logger when it is set and report them as false, an empty
 * string or an empty array. GetFileSizeInKilobytes instead throws for a missing file and can take
 * its own IFileSystem.
 */
using System.IO.Abstractions;
using System.Text;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class FilesHelper
{
    private static FileSystem fileSystem = new FileSystem();
    /// <summary>
    /// Separator plus dot, e.g. "/." on Unix, so GetHiddenFiles treats any path segment that starts
    /// with a dot as hidden.
    /// </summary>
    private static readonly string HiddenConst = $"{fileSystem.Path.DirectorySeparatorChar}.";

    /// <summary>
    /// Copy all files from a source directory.
    /// </summary>
    /// <param name="sourcePath">Source directory path.</param>
    /// <param name="targetPath">Target directory path.</param>
    /// <param name="directoriesToInclude">Directories to include.</param>
    /// <param name="extensionsToInclude">Extensions to include.</param>
    /// <param name="filesToInclude">Files to include.</param>
    /// <param name="directoriesToExclude">Directories to exclude.</param>
    /// <param name="extensionsToExclude">Extensions to exclude.</param>
    /// <param name="filesToExclude">Files to exclude.</param>
    public static bool CopyFilesRecursively(string sourcePath, string targetPath,
        IList<string> directoriesToInclude = null, IList<string> extensionsToInclude = null,
        IList<string> filesToInclude = null, IList<string> directoriesToExclude = null,
        IList<string> extensionsToExclude = null, IList<string> filesToExclude = null,
        bool deleteSourceFile = false)
    {
        sourcePath = sourcePath.NormalizePath();
        targetPath = targetPath.NormalizePath();
        // Identical paths are logged as an error yet return true, with nothing copied.
        if (sourcePath == targetPath)
        {
            var messageError = $"Source path '{sourcePath}' and target path '{targetPath}' are equal.";
            LoggerHelper.Logger?.LogError(messageError);
            return true;
        }

        var sourcePathWithDirectorySeparator =
            $"{sourcePath}{fileSystem.Path.DirectorySeparatorChar}";
        // A target inside the source is refused, since the walk would reach the copies it creates;
        // the trailing separator keeps a sibling such as /data2 from matching source /data.
        if (targetPath.StartsWith(sourcePathWithDirectorySeparator))
        {
            var messageError = $"Source path '{sourcePath}' is a substring of '{targetPath}'.";
            LoggerHelper.Logger?.LogError(messageError);
            return false;
        }

        var sourceDirecory = fileSystem.DirectoryInfo.New(sourcePath);
        var targetDirectory = fileSystem.DirectoryInfo.New(targetPath);

        if (sourceDirecory.Exists)
        {
            try
            {
                // Subdirectories go first, each into a same-named subdirectory of the target,
                // which is created even if no file ends up in it. The lists apply again at every
                // level, and the child's bool result is discarded, so this call returns false only
                // for an exception raised at this level.
                var directories = GetDirectories(sourceDirecory, directoriesToInclude, directoriesToExclude);
                foreach (var subDirectory in directories)
                {
                    _ = CopyFilesRecursively(
                        subDirectory.FullName, targetDirectory.CreateSubdirectory(subDirectory.Name).FullName,
                        directoriesToInclude, extensionsToInclude, filesToInclude,
                        directoriesToExclude, extensionsToExclude, filesToExclude, deleteSourceFile);
                }

                var files = GetFiles(sourceDirecory, extensionsToInclude, filesToInclude, extensionsToExclude, filesToExclude);

                foreach (var file in files)
                {
                    // Files land directly in targetPath under their own names; a false from
                    // CopyFile is not checked, while an exception from a move ends this level's
                    // loop.
                    CopyFile(file, targetPath, deleteSourceFile);
                }
            }
            catch (Exception ex)
            {
                var messageError = "It has happened an error copying the files: " + ex.Message;
                LoggerHelper.Logger?.LogError(ex, messageError);
                return false;
            }
        }
        else
        {
            var messageError = $"Directory path '{sourceDirecory.FullName}' was not found.";
            LoggerHelper.Logger?.LogError(messageError);
            return false;
        }
        return true;
    }

    public static bool CopyFile(IFileInfo file, string targetPath, bool deleteSourceFile)
    {
        // The target directory is created if needed, so callers may pass a path that does not
        // exist yet.
        fileSystem.Directory.CreateDirectory(targetPath);
        var filePath = fileSystem.Path.Combine(targetPath, file.Name);

        if (deleteSourceFile)
        {
            // Any existing target is removed first because MoveTo does not overwrite; exceptions
            // from the move are not caught here and reach the caller.
            DeleteFile(filePath);
            file.MoveTo(filePath);
        }
        else
        {
            try
            {
                // Copy mode overwrites an existing target and turns any failure into a logged
                // false.
                file.CopyTo(filePath, overwrite: true);
            }
            catch
            {
                var messageError = $"The file '{file.FullName}' could not be copied to '{targetPath}'.";
                LoggerHelper.Logger?.LogError(messageError);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Retrieves sub-directories that fulfill the inclusion/exclusion rules.
    /// </summary>
    /// <param name="source">Source directory from where to retrieve the sub-directories.</param>
    /// <param name="directoriesToInclude">Directory names to include.</param>
    /// <param name="directoriesToExclude">Directory names to exclude.</param>
    public static IEnumerable<IDirectoryInfo> GetDirectories(IDirectoryInfo source,
        IList<string> directoriesToInclude = null, IList<string> directoriesToExclude = null)
    {
        // Null lists become empty, and an empty list applies no filter.
        directoriesToExclude ??= new List<string>();
        directoriesToInclude ??= new List<string>();

        IEnumerable<IDirectoryInfo> directories = source.GetDirectories();

        // Include runs before exclude, names compare case-insensitively, and a name in both lists
        // is dropped; the filters are lazy and run when the caller enumerates.
        if (directoriesToInclude.Any())
        {
            directories = directories.Where(d => directoriesToInclude
                .Contains(d.Name, StringComparer.OrdinalIgnoreCase));
        }
        if (directoriesToExclude.Any())
        {
            directories = directories.Where(d => !directoriesToExclude
                .Contains(d.Name, StringComparer.OrdinalIgnoreCase));
        }

        return directories;
    }

    /// <summary>
    /// Retrieves files that fulfill the inclusion/exclusion rules.
    /// </summary>
    /// <param name="source">Source directory from where to retrieve the files.</param>
    /// <param name="extensionsToInclude">File extensions to include.</param>
    /// <param name="filesToInclude">File names to include.</param>
    /// <param name="extensionsToExclude">File extensions to exclude.</param>
    /// <param name="filesToExclude">File names to exclude.</param>
    public static IEnumerable<IFileInfo> GetFiles(IDirectoryInfo source,
        IList<string> extensionsToInclude = null, IList<string> filesToInclude = null,
        IList<string> extensionsToExclude = null, IList<string> filesToExclude = null)
    {
        extensionsToExclude ??= new List<string>();
        filesToExclude ??= new List<string>();
        extensionsToInclude ??= new List<string>();
        filesToInclude ??= new List<string>();

        // Each non-empty list narrows the set, so name and extension includes must both match.
        // Extensions carry their dot: with extensionsToInclude [".py"] and filesToExclude
        // ["setup.py"], main.py stays and setup.py is dropped.
        IEnumerable<IFileInfo> files = source.GetFiles();
        if (filesToInclude.Any())
        {
            files = files.Where(f => filesToInclude.Contains(f.Name, StringComparer.OrdinalIgnoreCase));
        }
        if (extensionsToInclude.Any())
        {
            files = files.Where(f => extensionsToInclude.Contains(f.Extension, StringComparer.OrdinalIgnoreCase));
        }
        if (filesToExclude.Any())
        {
            files = files.Where(f => !filesToExclude.Contains(f.Name, StringComparer.OrdinalIgnoreCase));
        }
        if (extensionsToExclude.Any())
        {
            files = files.Where(f => !extensionsToExclude.Contains(f.Extension, StringComparer.OrdinalIgnoreCase));
        }

        return files;
    }

    /// <summary>
    /// Create a file with the given content. 
    /// </summary>    
    public static bool CreateFile(string filePath, string content)
    {
        try
        {
            var directoryPath = fileSystem.Path.GetDirectoryName(filePath);
            // The result is not checked, so a failure here shows up as an exception from
            // File.Create below.
            DirectoriesHelper.CreateDirectory(directoryPath);
            // Used as the stream's buffer size, which must be positive, hence at least 1 for empty
            // content; it counts characters, not encoded bytes.
            var fileSize = Math.Max(1, content.ToArray().Length);
            using var stream = fileSystem.File.Create(filePath, fileSize);
            // GetBytes returns only the encoded text; the encoding's preamble is not part of its
            // output.
            var info = new UTF8Encoding(true).GetBytes(content);
            stream.Write(info, 0, info.Length);
        }
        catch (Exception ex)
        {
            var messageError = $"Invalid file path. The file '{filePath}' could not be created.";
            LoggerHelper.Logger?.LogError(ex, messageError);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Delete a file.
    /// </summary>
    /// <param name="path">Path to be deleted.</param>
    public static bool DeleteFile(string path)
    {
        try
        {
            if (fileSystem.File.Exists(path))
            {
                // Clearing attributes first lets read-only files be deleted; a missing path counts
                // as success.
                fileSystem.File.SetAttributes(path, FileAttributes.Normal);
                fileSystem.File.Delete(path);
            }
        }
        catch (Exception ex)
        {
            var messageError = $"Invalid file path. The path '{path}' could not be deleted.";
            LoggerHelper.Logger?.LogError(ex, messageError);
            return false;
        }
        return true;
    }

    public static bool CopyFile(string sourceFileName, string targetFileName)
    {
        // A missing source returns false without logging; other failures, such as a missing target
        // directory, are logged and also return false.
        if (fileSystem.File.Exists(sourceFileName))
        {
            try
            {
                fileSystem.File.Copy(sourceFileName, targetFileName, overwrite: true);
            }
            catch (Exception ex)
            {
                var message = $"The file '{sourceFileName}' could not be copied to '{targetFileName}'.";
                LoggerHelper.Logger?.LogError(ex, message);
                return false;
            }
            return true;
        }
        return false;
    }

    public static bool MoveFile(string sourceFileName, string targetFileName)
    {
        if (fileSystem.File.Exists(sourceFileName))
        {
            // File.Move fails when the target exists, so the target is deleted first; the result
            // of that deletion is not checked.
            DeleteFile(targetFileName);
            try
            {
                fileSystem.File.Move(sourceFileName, targetFileName);
            }
            catch (Exception ex)
            {
                var message = $"The file '{sourceFileName}' could not be moved to '{targetFileName}'.";
                LoggerHelper.Logger?.LogError(ex, message);
                return false;
            }
            return true;
        }
        return false;
    }

    public static string ReadAllText(string path)
    {
        try
        {
            // Any read failure is logged and returns an empty string, the same as an empty file.
            return fileSystem.File.ReadAllText(path);
        }
        catch (Exception ex)
        {
            var message = $"Invalid file path. The file '{path}' could not be read all";
            LoggerHelper.Logger?.LogError(ex, message);
            return string.Empty;
        }
    }

    public static string[] ReadAllLines(string path)
    {
        try
        {
            // Failures give an empty array, which looks the same as an empty file.
            return fileSystem.File.ReadAllLines(path);
        }
        catch (Exception ex)
        {
            var message = $"Invalid file path. The file '{path}' could not be read all.";
            LoggerHelper.Logger?.LogError(ex, message);
            return Array.Empty<string>();
        }
    }

    /// <summary>
    /// Returns a new GUID name, e.g. "json" gives "&lt;guid&gt;.json"; pass the extension without
    /// its dot, since the dot is added here.
    /// </summary>
    public static string GetFileName(string extension = "")
    {
        if (string.IsNullOrEmpty(extension))
        {
            return $"{Guid.NewGuid()}";
        }
        return $"{Guid.NewGuid()}.{extension}";
    }

    /// <summary>
    /// Gets all the hidden files from the conversion folder.
    /// <param name="files">All the files.</param>
    /// </summary>
    public static IEnumerable<IFileInfo> GetHiddenFiles(IEnumerable<string> files,
        IList<string> filesToExclude = null)
    {
        // Paths are wrapped and tested only on enumeration. A file counts as hidden when any
        // segment of its full path starts with a dot, e.g. "/proj/.git/config", or when it has the
        // Hidden attribute.
        var hiddenFiles = files
            .Select(path => fileSystem.FileInfo.New(path))
            .Where(file => file.FullName.Contains(HiddenConst) || file.Attributes.HasFlag(FileAttributes.Hidden));

        if (filesToExclude != null && filesToExclude.Any())
        {
            // Names compare case-sensitively here, unlike the case-insensitive filters in
            // GetFiles.
            hiddenFiles = hiddenFiles.Where(file => !filesToExclude.Contains(file.Name));
        }

        return hiddenFiles;
    }

    public static double GetFileSizeInKilobytes(string filePath, IFileSystem fileSystem = null)
    {
        // This parameter shadows the static field, so a caller can pass its own IFileSystem; null
        // falls back to the real file system.
        fileSystem ??= new FileSystem();
        if (!fileSystem.File.Exists(filePath))
        {
            throw new FileNotFoundException("File not found", filePath);
        }

        var fileInfo = fileSystem.FileInfo.New(filePath);
        // Divides by 1000, not 1024, e.g. 2048 bytes gives 2.048.
        return fileInfo.Length / (double)1000;
    }

}
