/*
 * Implements IFileSystemService by passing each member to the static Environment, Directory, File
 * and Path APIs. Some members add checks: a missing special folder, an empty path list and a path
 * with no parent become exceptions. Delete and move calls do nothing when their source is absent.
 * The class holds no state.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

[ExcludeFromCodeCoverage]
public class FileSystemService : IFileSystemService
{
    public string GetFolderPath(Environment.SpecialFolder folder)
    {
        var cacheDir = Environment.GetFolderPath(folder);

        // Environment.GetFolderPath returns an empty string instead of throwing when the folder is
        // not available on the platform, so that case is turned into an exception here.
        if (cacheDir.Length == 0)
        {
            throw new DirectoryNotFoundException($"Could not get path for folder {folder}");
        }

        return cacheDir;
    }

    public void CreateDirectory(string path)
    {
        try
        {
            Directory.CreateDirectory(path);
        }
        catch (Exception ex)
        {
            // Any failure, such as an invalid path or denied access, is rethrown as IOException
            // naming the path, with the original exception kept as the inner exception.
            throw new IOException("Failed to create directory at " + path + ": " + ex.Message, ex);
        }
    }
    
    public string JoinPaths(params string[] paths)
    {
        if (paths == null || !paths.Any())
        {
            throw new ArgumentException("At least one path must be provided.", nameof(paths));
        }
        
        // Path.Join keeps every segment even when a later one is rooted: Join("a", "/b") gives
        // "a/b", whereas PathCombine below would return "/b".
        return Path.Join(paths);
    }
    
    public string GetParentDirectory(string path)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);

        var parentDirectory = Path.GetDirectoryName(path);
        // GetDirectoryName returns null for a root such as "/" or "C:\", so asking for the parent
        // of a root throws.
        if (parentDirectory == null)
        {
            throw new InvalidOperationException("Path '" + path + "' does not have a parent directory.");
        }

        return parentDirectory;
    }
    
    public bool DirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    public void DeleteFile(string path)
    {
        // A missing file is not an error; the call simply does nothing.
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
        // A missing source makes the call a silent no-op. With overwrite false, an existing
        // destination makes File.Move throw.
        if (File.Exists(sourcePath))
        {
            File.Move(sourcePath, destinationPath, overwrite);
        }
    }
    
    public string PathCombine(params string[] paths)
    {
        return Path.Combine(paths);
    }
    
    public string[] GetFiles(string path)
    {
        return Directory.GetFiles(path);
    }
    
    public FileStream CreateFile(string path, int bufferSize, FileOptions options)
    {
        return File.Create(path, bufferSize, options);
    }
}
