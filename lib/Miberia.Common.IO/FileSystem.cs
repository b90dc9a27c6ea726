// Miberia.Common.IO.FileSystem is not in the first commit. Its callers (057 FileSystemStorage, the loader
// providers of 046, 107, 193 and 219, the repository) use it to list the files of a folder that match a
// pattern without allocating a string per entry, to open file streams, to set and clear the read-only
// attribute and last write time through an open handle, and to know whether file names are case
// sensitive on this machine.
using System.IO.Enumeration;
using Microsoft.Win32.SafeHandles;

namespace Miberia.Common.IO;

/// <summary>Makes a result from a file's name, attributes and last write time (UTC).</summary>
public delegate T FileSelector<T>(in ReadOnlySpan<char> filename, FileAttributes attributes, DateTime lastWriteTime);

/// <summary>Tells whether a file (by name and attributes) is wanted.</summary>
public delegate bool FileFilter(in ReadOnlySpan<char> filename, FileAttributes attributes);

/// <summary>File operations over the machine's file system.</summary>
public class FileSystem
{
    private static FileSystem instance;

    protected FileSystem()
    {
        IsCaseSensitive = ProbeCaseSensitivity();
        FilenameComparer = IsCaseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase;
    }

    /// <summary>The file system of this machine.</summary>
    public static FileSystem GetInstance()
    {
        if (instance == null)
            Interlocked.CompareExchange(ref instance, new FileSystem(), null);
        return instance;
    }

    /// <summary>Whether two file names that differ only in case name different files.</summary>
    public bool IsCaseSensitive { get; }

    /// <summary>Compares file names as this file system does.</summary>
    public StringComparer FilenameComparer { get; }

    /// <summary>
    /// The files (not folders) directly in <paramref name="folder"/> whose name matches
    /// <paramref name="pattern"/> ('*' any run of characters, '?' exactly one character) and passes
    /// <paramref name="filter"/>, each turned into a result by <paramref name="selector"/>. A missing
    /// folder has no files.
    /// </summary>
    public IEnumerable<T> ListFiles<T>(string folder, string pattern, FileSelector<T> selector, FileFilter filter = null)
    {
        ArgumentNullException.ThrowIfNull(selector);
        if (!Directory.Exists(folder))
            return [];
        bool ignoreCase = !IsCaseSensitive;
        return new FileSystemEnumerable<T>(folder,
            (ref FileSystemEntry entry) => selector(entry.FileName, entry.Attributes, entry.LastWriteTimeUtc.UtcDateTime),
            new EnumerationOptions { RecurseSubdirectories = false, IgnoreInaccessible = true, MatchType = MatchType.Simple, AttributesToSkip = 0 })
        {
            ShouldIncludePredicate = (ref FileSystemEntry entry) =>
                !entry.IsDirectory
                && (pattern == null || FileSystemName.MatchesSimpleExpression(pattern, entry.FileName, ignoreCase))
                && (filter == null || filter(entry.FileName, entry.Attributes)),
        };
    }

    /// <summary>Opens a file stream (asynchronous I/O when <paramref name="useAsync"/>).</summary>
    public FileStream OpenFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options, bool useAsync)
    {
        if (useAsync)
            options |= FileOptions.Asynchronous;
        if (mode is FileMode.Create or FileMode.CreateNew or FileMode.OpenOrCreate && access != FileAccess.Read)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
        }
        return new FileStream(path, mode, access, share, Math.Max(bufferSize, 1), options);
    }

    /// <summary>Clears the attributes of the file (read-only among them).</summary>
    public void ResetFileAttributes(string path) => File.SetAttributes(path, FileAttributes.Normal);

    /// <summary>Clears the attributes of the open file (read-only among them).</summary>
    public void ResetFileAttributes(SafeFileHandle handle) => File.SetAttributes(handle, FileAttributes.Normal);

    /// <summary>Marks the open file read-only.</summary>
    public void SetReadonlyAttribute(SafeFileHandle handle) =>
        File.SetAttributes(handle, (File.GetAttributes(handle) & ~FileAttributes.Normal) | FileAttributes.ReadOnly);

    /// <summary>Sets the last write time of the open file (a local or unspecified time is taken as UTC).</summary>
    public void SetLastWriteTime(SafeFileHandle handle, DateTime lastWriteTime) =>
        File.SetLastWriteTimeUtc(handle, lastWriteTime.Kind == DateTimeKind.Local ? lastWriteTime.ToUniversalTime() : DateTime.SpecifyKind(lastWriteTime, DateTimeKind.Utc));

    /// <summary>Whether the temporary folder tells upper- from lower-case names.</summary>
    private static bool ProbeCaseSensitivity()
    {
        try
        {
            var name = "mcio-" + Guid.NewGuid().ToString("N") + "-a";
            var probe = Path.Combine(Path.GetTempPath(), name);
            using (File.Create(probe, 1, FileOptions.DeleteOnClose))
                return !File.Exists(Path.Combine(Path.GetTempPath(), name.ToUpperInvariant()));
        }
        catch (IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
        return !(OperatingSystem.IsWindows() || OperatingSystem.IsMacOS());
    }
}
