using Miberia.Common.Utils.FileSystemUtils.Interfaces;

namespace Miberia.Common.Utils.FileSystemUtils;

/// <summary>
/// <see cref="IFileSystem"/> over the real disk.
/// </summary>
public class FileSystem : IFileSystem
{
    /// <summary>
    /// Longest path Windows accepts without the long-path prefix; other systems allow 4096.
    /// </summary>
    private const int WindowsMaxPathLength = 260;
    private const int UnixMaxPathLength = 4096;

    private static readonly char[] WindowsInvalidPathChars = ['<', '>', '"', '|', '?', '*'];

    protected FileSystem()
    {
    }

    public static IFileSystem CreateInstance() => new FileSystem();

    public IEnumerable<string> EnumerateFiles(string path, Action<string, Exception> onError)
    {
        var pending = new Stack<string>();
        pending.Push(path);
        while (pending.Count > 0)
        {
            var directory = pending.Pop();
            string[] files;
            string[] subdirectories;
            try
            {
                files = Directory.GetFiles(directory);
                subdirectories = Directory.GetDirectories(directory);
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or System.Security.SecurityException)
            {
                onError?.Invoke($"The folder {directory} could not be read.", exception);
                continue;
            }

            Array.Sort(files, StringComparer.Ordinal);
            foreach (var file in files)
            {
                yield return file;
            }

            Array.Sort(subdirectories, StringComparer.Ordinal);
            for (var index = subdirectories.Length - 1; index >= 0; index--)
            {
                pending.Push(subdirectories[index]);
            }
        }
    }

    public IEnumerable<string> EnumerateFiles(string path) => EnumerateFiles(path, (Action<string, Exception>)null);

    public IEnumerable<string> EnumerateFiles(string path, string extension)
    {
        var wanted = string.IsNullOrEmpty(extension) || extension.StartsWith('.') ? extension : "." + extension;
        return EnumerateFiles(path).Where(file => string.Equals(GetExtension(file), wanted, StringComparison.OrdinalIgnoreCase));
    }

    public bool DirectoryExists(string path) => Directory.Exists(path);

    public void CreateDirectory(string path) => Directory.CreateDirectory(path);

    public void DeleteDirectory(string path, bool recursive) => Directory.Delete(path, recursive);

    public string GetExtension(string path) => Path.GetExtension(path) ?? string.Empty;

    public bool ArePathsEqual(string firstPath, string secondPath)
    {
        if (firstPath is null || secondPath is null)
        {
            return firstPath == secondPath;
        }

        var comparison = OperatingSystem.IsLinux() ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        return string.Equals(Normalize(firstPath), Normalize(secondPath), comparison);
    }

    public bool CanReadPath(string path)
    {
        try
        {
            if (Directory.Exists(path))
            {
                using var entries = Directory.EnumerateFileSystemEntries(path).GetEnumerator();
                entries.MoveNext();
                return true;
            }

            if (File.Exists(path))
            {
                using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                return true;
            }

            return true;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or System.Security.SecurityException)
        {
            return false;
        }
    }

    public bool IsDirectoryEmpty(string path) =>
        !Directory.Exists(path) || !Directory.EnumerateFileSystemEntries(path).Any();

    public bool PathHasInvalidChars(string path)
    {
        if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
        {
            return true;
        }

        if (!OperatingSystem.IsWindows())
        {
            return false;
        }

        // A colon is allowed only right after the drive letter.
        var root = Path.GetPathRoot(path) ?? string.Empty;
        var rest = path.Substring(root.Length);
        return rest.IndexOfAny(WindowsInvalidPathChars) >= 0 || rest.Contains(':');
    }

    public bool IsNetworkPath(string path) =>
        path.StartsWith(@"\\", StringComparison.Ordinal) || path.StartsWith("//", StringComparison.Ordinal);

    public bool PathHasCorrectSyntax(string path)
    {
        if (string.IsNullOrWhiteSpace(path) || !Path.IsPathFullyQualified(path))
        {
            return false;
        }

        return OperatingSystem.IsWindows() || !path.Contains('\\');
    }

    public bool PathExceedsMaxLength(string path)
    {
        var limit = OperatingSystem.IsWindows() ? WindowsMaxPathLength : UnixMaxPathLength;
        try
        {
            return Path.GetFullPath(path).Length >= limit;
        }
        catch (PathTooLongException)
        {
            return true;
        }
    }

    private static string Normalize(string path) =>
        Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
}
