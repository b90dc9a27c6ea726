namespace Miberia.Common.Utils.FileSystemUtils.Interfaces;

/// <summary>
/// File system queries used by the scanners and the path validation, behind an interface so they
/// can be replaced in tests.
/// </summary>
public interface IFileSystem
{
    /// <summary>
    /// Every file under <paramref name="path"/>, recursively, found as the sequence is enumerated.
    /// A folder that cannot be listed is reported to <paramref name="onError"/> and skipped.
    /// </summary>
    IEnumerable<string> EnumerateFiles(string path, Action<string, Exception> onError);

    /// <summary>
    /// Every file under <paramref name="path"/>, recursively; a folder that cannot be listed is
    /// skipped.
    /// </summary>
    IEnumerable<string> EnumerateFiles(string path);

    /// <summary>
    /// Every file under <paramref name="path"/>, recursively, whose extension is
    /// <paramref name="extension"/> (given with or without the dot, any case).
    /// </summary>
    IEnumerable<string> EnumerateFiles(string path, string extension);

    bool DirectoryExists(string path);

    void CreateDirectory(string path);

    void DeleteDirectory(string path, bool recursive);

    /// <summary>
    /// The extension of the file, dot included, or empty when it has none.
    /// </summary>
    string GetExtension(string path);

    /// <summary>
    /// Whether both paths name the same place once made absolute and stripped of trailing
    /// separators (ignoring case where the platform's file system does).
    /// </summary>
    bool ArePathsEqual(string firstPath, string secondPath);

    /// <summary>
    /// False only when the path exists and cannot be read.
    /// </summary>
    bool CanReadPath(string path);

    /// <summary>
    /// True when the folder has no entries or does not exist.
    /// </summary>
    bool IsDirectoryEmpty(string path);

    bool PathHasInvalidChars(string path);

    /// <summary>
    /// True for UNC paths (\\server\share or //server/share).
    /// </summary>
    bool IsNetworkPath(string path);

    /// <summary>
    /// True for a fully qualified path written with the platform's separators.
    /// </summary>
    bool PathHasCorrectSyntax(string path);

    bool PathExceedsMaxLength(string path);
}
