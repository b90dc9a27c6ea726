using System.IO.Abstractions;
using System.IO.Enumeration;
using Miberia.Common.Utils.CsvUtils;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class FileSystemUtils
{
    /// <summary>
    /// Gets the full path without the extension.
    /// For the file: "C:/Users/User/Documents/file.txt"<br/>
    /// Will return: "C:\Users\User\Documents\file"<br/>
    /// * Note: Will return the File's directory on the filePath's directory separator, the extension it's off.
    /// </summary>
    /// <param name="filePath">Full file path</param>
    public static string? GetFullPathWithoutExtension(
        string? filePath,
        char? normalizedDirectorySeparator = null,
        IFileSystem? fileSystem = null)
    {
        if (string.IsNullOrWhiteSpace(filePath)) return filePath;

        normalizedDirectorySeparator ??= (fileSystem ?? new FileSystem()).Path.DirectorySeparatorChar;
        
        fileSystem ??= new FileSystem();
        
        // Normalizes the directory separators
        var pathWithDirectoriesSeparated = 
            ChangeDirectorySeparator(filePath, fileSystem: fileSystem);
        var directoryPath = fileSystem.Path.GetDirectoryName(pathWithDirectoriesSeparated)!;
        var fileName = fileSystem.Path.GetFileNameWithoutExtension(pathWithDirectoriesSeparated);
        // Use the unique slash type
        return ChangeDirectorySeparator(fileSystem.Path.Combine(directoryPath, fileName),
            directorySeparator: normalizedDirectorySeparator.Value);
    }

    /// <summary>
    /// Changes all the separators from a filePath directory. This function doesn't check if the current separator it's correct.
    /// </summary>
    /// <param name="path">The current filePath</param>
    /// <param name="directorySeparator">The new separator</param>
    /// <param name="fileSystem"></param>
    private static string? ChangeDirectorySeparator(this string? path,
        char? directorySeparator = default,
        IFileSystem? fileSystem = null)
    {
        if (string.IsNullOrWhiteSpace(path)) return path;

        fileSystem ??= new FileSystem();

        // Makes the parameter optional, so if directorySeparator is not added, it'll use the one defined by the system
        // Path.DirectorySeparatorChar returns the directory operation system's separator
        directorySeparator ??= fileSystem.Path.DirectorySeparatorChar;

        // Do a naive replace of both kinds of separators
        return path
            .Replace('\\', directorySeparator.Value)
            .Replace('/', directorySeparator.Value);
    }

    /// <summary>
    /// Gets the directory name from a full path.
    /// If is a file, it will return the directory where this file is.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="fileSystem"></param>
    /// <returns></returns>
    public static string GetDirectoryName(string? path, IFileSystem? fileSystem = null)
    {
        if (string.IsNullOrWhiteSpace(path)) return path;

        fileSystem = fileSystem ?? new FileSystem();

        var filePath = path.ChangeDirectorySeparator(fileSystem: fileSystem);
        if (fileSystem.Path.HasExtension(filePath))
        {
            filePath = fileSystem.Path.GetDirectoryName(fileSystem.Path.GetFullPath(filePath)); // If the path will be a file, this will get the directory where this file is
        }

        return new DirectoryInfo(filePath!).Name;
    }

    /// <summary>
    /// Checks whether the path contains a segment that starts with a dot.
    /// </summary>
    public static bool IsHiddenStartingDot(string? path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return false;
        }

        // A leading "." or ".." is a relative-path step, not a hidden segment.
        var firstSegment = path.Split('/', '\\')[0];
        return (firstSegment.StartsWith('.') && firstSegment != "." && firstSegment != "..") || path.Contains("\\.") || path.Contains("/.");
    }
    
    /// <summary>
    /// Gets the file extensions from the files inside the specified path.
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static IEnumerable<string> GetFileExtensions(string? path, IFileSystem? fileSystem = null)
    {
        fileSystem ??= new FileSystem();
        try
        {
            if (!fileSystem.Directory.Exists(path))
            {
                return new HashSet<string>();
            }

            var extensions = fileSystem.Directory.GetFiles(path, "*", SearchOption.AllDirectories)
                .Select(file => fileSystem.Path.GetExtension(file))
                .Where(extension => !string.IsNullOrEmpty(extension))
                .Select(extension => extension.ToLower())
                .Distinct();

            return extensions;
        }
        catch (Exception)
        {
            return new HashSet<string>();
        }
    }
    
    /// <summary>
    /// The reader is handed back through out, so the caller must dispose it.
    /// </summary>
    public static IEnumerable<string[]> ReadAllLinesCsv(string? resourcePath, out CsvReader reader)
    {
        reader = new CsvReader(resourcePath);
        return reader.ReadToEnd();
    }
}
