/*
 * Declares the file system operations the migrator needs, so an implementation such as
 * FileSystemService can be used in place of direct System.IO calls.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

/// <summary>
/// An abstraction for interacting with file system operations.
/// </summary>
public interface IFileSystemService
{
    string GetFolderPath(Environment.SpecialFolder folder);

    void CreateDirectory(string path);

    string JoinPaths(params string[] paths);

    string GetParentDirectory(string path);

    bool DirectoryExists(string path);
    
    void DeleteFile(string path);

    void DeleteDirectory(string path, bool recursive = true);

    void MoveFile(string sourcePath, string destinationPath, bool overwrite = false);

    /// <summary>
    /// Kept apart from JoinPaths because the two may treat rooted later segments differently, as
    /// FileSystemService does.
    /// </summary>
    string PathCombine(params string[] paths);
    
    string[] GetFiles(string path);
    
    FileStream CreateFile(string path, int bufferSize, FileOptions options);
}
