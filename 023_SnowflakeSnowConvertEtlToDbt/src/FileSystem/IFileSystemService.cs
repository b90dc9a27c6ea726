using System;
using System.Collections.Generic;
using System.IO;

namespace Snowflake.SnowConvert.EtlToDbt.FileSystem;

public interface IFileSystemService
{
    string GetFolderPath(Environment.SpecialFolder folder);

    void CreateDirectory(string path);

    string JoinPaths(params string[] paths);

    string GetFileNameExtension(string fileName);

    string GetParentDirectory(string path);
    string GetRelativePath(string relativeTo, string path);
    bool DirectoryExists(string path);

    /// <summary>
    /// Deletes a file at the specified path. If the file doesn't exist, no action is taken.
    /// </summary>
    /// <param name="path">The path of the file to delete.</param>
    void DeleteFile(string path);

    /// <summary>
    /// Deletes a directory at the specified path. If the directory doesn't exist, no action is taken.
    /// </summary>
    /// <param name="path">The path of the directory to delete.</param>
    /// <param name="recursive">Whether to recursively delete subdirectories and files. Default is true.</param>
    void DeleteDirectory(string path, bool recursive = true);

    /// <summary>
    /// Moves a file from source path to destination path. If the destination file exists and
    /// <paramref name="overwrite"/> is false, an error is thrown.
    /// </summary>
    /// <param name="sourcePath">The path of the source file.</param>
    /// <param name="destinationPath">The path of the destination file.</param>
    /// <param name="overwrite">When true, an existing destination file can be overwritten. Default is false</param>
    void MoveFile(string sourcePath, string destinationPath, bool overwrite = false);
    /// <summary>
    /// This joins path segments. JoinPaths above takes the segments as an array instead.
    /// </summary>
    string PathCombine(params string[] paths);
    /// <summary>
    /// Null pattern and options mean an unfiltered listing with default enumeration behaviour.
    /// </summary>
    string[] GetFiles(
        string path,
        string searchPattern = null,
        EnumerationOptions enumerationOptions = null
    );
    /// <summary>
    /// bufferSize and options pass through to the underlying file stream. The returned stream is
    /// owned by the caller and must be disposed.
    /// </summary>
    Stream CreateFile(string path, int bufferSize, FileOptions options);
    /// <summary>
    /// The caller must dispose the returned read stream.
    /// </summary>
    Stream OpenRead(string path, int bufferSize, FileOptions options);
    /// <summary>
    /// The caller must dispose the returned reader.
    /// </summary>
    TextReader CreateFileReader(string path);
    bool FileExists(string path);
    void WriteAllText(string path, string contents);
    string ReadAllText(string path);
    string GetFileNameWithoutExtension(string path);
    string GetFileName(string path);
    IEnumerable<string> GetDirectories(string current);
    /// <summary>
    /// The caller must dispose the returned writer so buffered text is flushed.
    /// </summary>
    TextWriter CreateFileWriter(string path);
    string GetDirectoryName(string path);

    /// <summary>
    /// Copies an existing file to a new file. Overwriting a file of the same name is allowed.
    /// </summary>
    /// <param name="sourceFileName">The file to copy. </param>
    /// <param name="targetFileName">The name of the destination file. </param>
    /// <param name="overwrite">
    /// Determines whether to allow an existing file to be overwritten (<see langword="true" />) or throw an exception if the file is present (<see langword="false" />).
    /// The default is <see langword="false" />.
    /// </param>
    /// <exception cref="FileNotFoundException"><paramref name="sourceFileName" /> was not found.</exception>
    /// <exception cref="IOException"><paramref name="targetFileName" /> already exists when <paramref name="overwrite" /> is <see langword="false" /></exception>
    void FileCopy(string sourceFileName, string targetFileName, bool overwrite = false);

    /// <summary>
    /// A relative path resolves against the process's current directory, not the output directory.
    /// </summary>
    string GetFullPath(string path);
}
