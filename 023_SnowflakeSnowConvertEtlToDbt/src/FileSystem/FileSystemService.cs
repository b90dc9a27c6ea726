/*
 * Implements IFileSystemService as the MEF export by passing each call to System.IO's File,
 * Directory, Path and FileStream. Most methods add only a guard or a translated exception around
 * the framework call. Delete and move requests for paths that do not exist do nothing instead of
 * throwing. The class keeps no state of its own, so every call works straight on the host file
 * system.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Snowflake.SnowConvert.EtlToDbt.FileSystem;

[ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.Export(typeof(IFileSystemService))]
public class FileSystemService : IFileSystemService
{
    public string GetFolderPath(Environment.SpecialFolder folder)
    {
        var path = Environment.GetFolderPath(folder);

        // Environment.GetFolderPath returns an empty string rather than throwing when the folder
        // cannot be resolved, so an empty result is turned into an exception here.
        if (path.Length == 0)
        {
            throw new DirectoryNotFoundException($"Could not get path for folder {folder}");
        }

        return path;
    }

    public void CreateDirectory(string path)
    {
        try
        {
            Directory.CreateDirectory(path);
        }
        catch (Exception ex)
        {
            // Any failure is rethrown as IOException carrying the path, with the original
            // exception kept as the inner exception, so callers only need to catch IOException.
            throw new IOException($"Failed to create directory at {path}: {ex.Message}", ex);
        }
    }

    public string GetFileNameExtension(string fileName)
    {
        return Path.GetExtension(fileName);
    }

    public string JoinPaths(params string[] paths)
    {
        if (paths == null || paths.Length == 0)
        {
            throw new ArgumentException("At least one path must be provided.", nameof(paths));
        }

        // Path.Join concatenates segments as given; unlike Path.Combine below, a rooted later
        // segment does not discard the segments before it.
        return Path.Join(paths);
    }

    public string GetParentDirectory(string path)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        // Path.GetDirectoryName returns null for a root such as "C:\" or "/", which is reported as
        // an InvalidOperationException instead of passing null on.
        var directoryName = Path.GetDirectoryName(path)
                            ?? throw new InvalidOperationException($"Path '{path}' does not have a parent directory.");
        return directoryName;
    }

    public string GetRelativePath(string relativeTo, string path)
    {
        return Path.GetRelativePath(relativeTo, path);
    }

    public bool DirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    public void DeleteFile(string path)
    {
        // A missing file is ignored, so deleting the same path twice is not an error.
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    public void DeleteDirectory(string path, bool recursive = true)
    {
        if (Directory.Exists(path))
        {
            Directory.Delete(path, recursive);
        }
    }

    public void MoveFile(string sourcePath, string destinationPath, bool overwrite = false)
    {
        // When the source file does not exist the call returns without moving anything and without
        // reporting it.
        if (File.Exists(sourcePath))
        {
            File.Move(sourcePath, destinationPath, overwrite);
        }
    }

    public string PathCombine(params string[] paths)
    {
        // Path.Combine drops every earlier segment once it meets a rooted one, so ("a", "/b")
        // gives "/b".
        return Path.Combine(paths);
    }

    public string[] GetFiles(string path, string? searchPattern = null, EnumerationOptions? enumerationOptions = null)
    {
        // enumerationOptions is only used together with a searchPattern; passed alone, it is
        // ignored and the plain listing is returned.
        if (searchPattern != null && enumerationOptions != null)
        {
            return Directory.GetFiles(path, searchPattern, enumerationOptions);
        }
        else if (searchPattern != null)
        {
            return Directory.GetFiles(path, searchPattern);
        }
        else
        {
            return Directory.GetFiles(path);
        }
    }

    public Stream CreateFile(string path, int bufferSize, FileOptions options)
    {
        return File.Create(path, bufferSize, options);
    }

    public Stream OpenRead(string path, int bufferSize, FileOptions options)
    {
        // FileShare.Read lets other readers open the file at the same time but refuses writers
        // while this stream is open.
        return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize, options);
    }

    public TextReader CreateFileReader(string path)
    {
        return new StreamReader(path);
    }

    public TextWriter CreateFileWriter(string path)
    {
        return new StreamWriter(path);
    }

    public bool FileExists(string path)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        return File.Exists(path);
    }

    public void WriteAllText(string path, string contents)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path); 
        File.WriteAllText(path, contents);
    }

    public string ReadAllText(string path)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        // Checking first gives a FileNotFoundException whose message names the path.
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("File not found at " + path);
        }

        return File.ReadAllText(path);
    }

    public string GetFileNameWithoutExtension(string path)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        return Path.GetFileNameWithoutExtension(path);
    }
    
    public IEnumerable<string> GetDirectories(string path)
    {
        return Directory.GetDirectories(path);
    }

    public string GetFileName(string path) => Path.GetFileName(path);

    public string GetDirectoryName(string path) => Path.GetDirectoryName(path);

    public void FileCopy(string sourceFileName, string targetFileName, bool overwrite = false)
    {
        File.Copy(sourceFileName, targetFileName, overwrite);
    }

    public string GetFullPath(string path) => Path.GetFullPath(path);
}
