/*
 * Wraps System.IO file and directory operations behind IFileSystemService and adds tolerant
 * deletion, conflict detection, write-access probing and parallel tree copying. TryDeleteDirectory
 * returns a bool rather than throwing, retries locked or read-only trees on Windows, and is reused
 * both when clearing a directory and when a copy removes its source afterwards. The copy entry
 * points validate their inputs and normalize paths with Path.GetFullPath. Directory trees go to
 * CopyDirectoryWithCountAsync, which applies an optional exclusion, checks the destination and
 * spreads file copies across processor-count workers. Most copy methods turn exceptions into
 * Result failures that carry error codes instead of letting them escape.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.FileManagement;

public class FileSystemService : IFileSystemService
{
    /// <summary>
    /// Fixed name of the empty file that VerifyDirectoryWriteAccess writes and then deletes to
    /// prove the directory is writable. File.WriteAllText replaces any existing file with this
    /// name.
    /// </summary>
    private const string PermissionProbeFileName = ".scai-permission-check";
    /// <summary>
    /// Upper bound on delete tries in TryDeleteDirectory. With 3, a directory that stays locked on
    /// Windows waits 500 ms and then 1000 ms before the third failure is reported.
    /// </summary>
    private const int MaxDeleteAttempts = 3;
    private readonly ILogger<FileSystemService> _logger;

    /// <summary>
    /// Uses NullLogger, so every log call in this class does nothing when this constructor is
    /// chosen.
    /// </summary>
    public FileSystemService() : this(NullLogger<FileSystemService>.Instance)
    {
    }

    public FileSystemService(ILogger<FileSystemService> logger)
    {
        _logger = logger;
    }

    public bool FileExists(string filePath) => File.Exists(filePath);

    public bool DirectoryExists(string directoryPath) => Directory.Exists(directoryPath);

    public void CreateDirectory(string path) => Directory.CreateDirectory(path);

    public void DeleteDirectory(string path, bool recursive = false) =>
        Directory.Delete(path, recursive);

    /// <summary>
    /// Clears FileAttributes.ReadOnly on every file inside a directory tree so that
    /// a subsequent recursive delete does not fail with UnauthorizedAccessException
    /// on Windows.
    /// </summary>
    internal void ClearReadOnlyAttributes(string path)
    {
        try
        {
            // Only files are visited, so directories keep their own attributes. The enumeration is
            // lazy, so an error on one entry stops the loop and any later files keep ReadOnly.
            foreach (var file in Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories))
            {
                var attrs = File.GetAttributes(file);
                if (attrs.HasFlag(FileAttributes.ReadOnly))
                {
                    // Removes only the ReadOnly bit and keeps other attributes such as Hidden.
                    File.SetAttributes(file, attrs & ~FileAttributes.ReadOnly);
                }
            }
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // Failures are logged at debug level and swallowed. The caller's next delete attempt
            // surfaces any problem that remains.
            _logger.LogDebug(ex, "Could not clear read-only attributes under {Path}", path);
        }
    }

    /// <summary>
    /// Binds the real platform check and Directory.Delete to the injectable overload below.
    /// </summary>
    public bool TryDeleteDirectory(string path, bool recursive = false)
        => TryDeleteDirectory(path, recursive, OperatingSystem.IsWindows(), Directory.Delete);

    /// <summary>
    /// Deletes a directory and returns false instead of throwing. On Windows, a delete
    /// that fails with IOException (for example because a sync client holds a lock) is
    /// retried with an increasing delay, and a recursive delete that fails with
    /// UnauthorizedAccessException clears read-only attributes before retrying.
    /// The delete itself is injected so tests can exercise the Windows retry branches
    /// without running on Windows.
    /// </summary>
    internal bool TryDeleteDirectory(
        string path, bool recursive, bool isWindows, Action<string, bool> delete)
    {
        // Each pass either returns or, in the two retryable Windows cases, falls through to the
        // next attempt. Off Windows, any IOException or UnauthorizedAccessException ends the loop
        // on the first attempt.
        for (int attempt = 1; attempt <= MaxDeleteAttempts; attempt++)
        {
            try
            {
                delete(path, recursive);
                return true;
            }
            // A locked directory on Windows is retried a bounded number of times
            // with an increasing delay.
            catch (IOException ex) when (isWindows && attempt < MaxDeleteAttempts)
            {
                // Linear back-off: attempt 1 sleeps 500 ms and attempt 2 sleeps 1000 ms. Attempt 3
                // fails this filter and lands in the next catch, which returns false.
                var delayMs = attempt * 500;
                _logger.LogDebug(ex,
                    "Directory delete attempt {Attempt}/{Max} failed due to IO lock, retrying in {Delay}ms: {Path}",
                    attempt, MaxDeleteAttempts, delayMs, path);
                // Blocks the calling thread, including when reached from CopyDirectoryAsync
                // through deleteSourceAfterCopy.
                Thread.Sleep(delayMs);
            }
            catch (IOException ex)
            {
                _logger.LogWarning(ex, "Could not delete directory due to IO lock/contention: {Path}", path);
                return false;
            }
            // On Windows, recursive Directory.Delete fails partway through subdirectories
            // whose entries carry FileAttributes.ReadOnly. Clear the attribute and retry.
            catch (UnauthorizedAccessException ex)
                when (isWindows && recursive && attempt < MaxDeleteAttempts)
            {
                _logger.LogDebug(ex,
                    "Clearing read-only attributes before retrying the delete: {Path}", path);
                // No sleep here: the next attempt runs as soon as the attributes are cleared. A
                // non-recursive delete skips this branch because the filter requires recursive.
                ClearReadOnlyAttributes(path);
            }
            catch (UnauthorizedAccessException ex)
            {
                _logger.LogWarning(ex, "Could not delete directory due to permission issue: {Path}", path);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception type, such as an argument or path error, is reported on the
                // first attempt without a retry.
                _logger.LogWarning(ex, "Could not delete directory due to an unexpected error: {Path}", path);
                return false;
            }
        }
        return false;
    }

    public bool TryClearDirectoryContents(string directoryPath)
    {
        // A blank or missing directory counts as already clear and yields true.
        if (string.IsNullOrWhiteSpace(directoryPath) || !Directory.Exists(directoryPath))
        {
            return true;
        }

        try
        {
            // Subdirectories are removed first, each recursively through TryDeleteDirectory with
            // its Windows retries. Its false result is not consulted, so a directory that stays
            // behind does not change the return value.
            foreach (var subDirectory in Directory.GetDirectories(directoryPath))
            {
                TryDeleteDirectory(subDirectory, recursive: true);
            }

            // Per-file IO and permission errors are logged and skipped, so one locked file does
            // not stop the remaining files from being removed.
            foreach (var file in Directory.GetFiles(directoryPath))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException ex)
                {
                    _logger.LogWarning(ex, "Could not delete file while clearing directory: {Path}", file);
                }
                catch (UnauthorizedAccessException ex)
                {
                    _logger.LogWarning(ex, "Could not delete file while clearing directory: {Path}", file);
                }
            }

            return true;
        }
        catch (Exception ex)
        {
            // Reached when listing the directory itself fails, for example because it vanished or
            // access was denied during enumeration.
            _logger.LogWarning(ex, "Could not clear directory contents: {Path}", directoryPath);
            return false;
        }
    }

    public void MoveDirectory(string sourceDirName, string destDirName) =>
        Directory.Move(sourceDirName, destDirName);

    public void MoveFile(string sourceFileName, string destFileName, bool overwrite = false) =>
        File.Move(sourceFileName, destFileName, overwrite);

    public string[] GetFiles(string path, string searchPattern, SearchOption searchOption) =>
        Directory.GetFiles(path, searchPattern, searchOption);

    public string[] GetFiles(string path, string searchPattern) =>
        Directory.GetFiles(path, searchPattern);

    public string? GetDirectoryName(string path) => Path.GetDirectoryName(path);

    public string GetExtension(string path) => Path.GetExtension(path);

    public string GetFileName(string path) => Path.GetFileName(path);

    public string CombinePath(params string[] paths) => Path.Combine(paths);

    public DateTime GetLastWriteTimeUtc(string path) => File.GetLastWriteTimeUtc(path);

    public DateTime GetCreationTimeUtc(string path) => File.GetCreationTimeUtc(path);

    public void DeleteFile(string path) => File.Delete(path);

    public string[] ReadAllLines(string path) => File.ReadAllLines(path);

    public string ReadAllText(string path) => File.ReadAllText(path);

    /// <summary>
    /// Returns null when the path does not exist or is not a reparse point. Otherwise it returns
    /// the fully qualified final target.
    /// </summary>
    public string? ResolveLinkTarget(string path)
    {
        FileAttributes attrs;

        try
        {
            attrs = File.GetAttributes(path);
        }
        catch (FileNotFoundException)
        {
            return null;
        }
        catch (DirectoryNotFoundException)
        {
            return null;
        }

        if (!attrs.HasFlag(FileAttributes.ReparsePoint))
        {
            return null;
        }

        // The Directory flag picks the matching resolver. returnFinalTarget follows a link that
        // points at another link through to the last target.
        var target = attrs.HasFlag(FileAttributes.Directory)
            ? Directory.ResolveLinkTarget(path, returnFinalTarget: true)
            : File.ResolveLinkTarget(path, returnFinalTarget: true);

        // A reparse point whose target cannot be resolved raises an IOException rather than
        // returning null, so null keeps meaning "not a link".
        return target?.FullName
            ?? throw new IOException($"Filesystem link could not be resolved: {path}");
    }

    public Stream OpenRead(string path) => File.OpenRead(path);

    /// <summary>
    /// File.Create truncates an existing file to zero length or creates a new one.
    /// </summary>
    public Stream OpenWrite(string path) => File.Create(path);

    /// <summary>
    /// FileShare.None makes other opens of the file fail while this stream is held. OpenOrCreate
    /// keeps existing contents instead of truncating them.
    /// </summary>
    public Stream OpenExclusive(string path) =>
        new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

    public long GetFileLength(string path) => new FileInfo(path).Length;

    public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);

    /// <summary>
    /// Returns the relative paths of source files that already exist at the same relative location
    /// under destination. If either directory is missing, it returns an empty list.
    /// </summary>
    public IReadOnlyList<string> FindConflictingFiles(string source, string destination)
    {
        if (!Directory.Exists(source) || !Directory.Exists(destination))
        {
            return Array.Empty<string>();
        }

        var destRelativeFiles = Directory.EnumerateFiles(destination, "*", SearchOption.AllDirectories)
            .Select(f => Path.GetRelativePath(destination, f))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        return Directory.EnumerateFiles(source, "*", SearchOption.AllDirectories)
            .Select(f => Path.GetRelativePath(source, f))
            .Where(destRelativeFiles.Contains)
            .ToList();
    }

    /// <summary>
    /// Copies a whole tree and reports how many files were copied. Exceptions become Result
    /// failures whose codes are chosen by exception type.
    /// </summary>
    public async Task<Result<int>> CopyDirectoryAsync(CopyOperationParams copyOperationParams)
    {
        var source = copyOperationParams.Source;
        var destination = copyOperationParams.Destination;
        var excludePath = copyOperationParams.ExcludePath;
        var allowNonEmptyDestination = copyOperationParams.AllowNonEmptyDestination;
        var deleteSourceAfterCopy = copyOperationParams.DeleteSourceAfterCopy;
        if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(destination))
        {
            return Result<int>.Failure("FDS0006", ("source", source), ("destination", destination));
        }

        try
        {
            // Throws DirectoryNotFoundException for a missing source, and a plain Exception for a
            // non-empty destination when that is not allowed. The catches below map both cases.
            var totalFilesCopied = await CopyDirectoryWithCountAsync(source, destination, excludePath, allowNonEmptyDestination);

            if (deleteSourceAfterCopy && Directory.Exists(source))
            {
                // Removing the source is best effort: if TryDeleteDirectory returns false, the
                // result is still a success with the copied count.
                TryDeleteDirectory(source, recursive: true);
            }

            return Result<int>.Success(totalFilesCopied);
        }
        catch (DirectoryNotFoundException ex)
        {
            // DirectoryNotFoundException derives from IOException, so this catch must stay ahead
            // of the IOException catch to keep its own code.
            return Result<int>.Failure("FDS0001", ("path", ex.Message));
        }
        catch (UnauthorizedAccessException ex)
        {
            return Result<int>.Failure("FDS0003", ("details", ex.Message));
        }
        catch (IOException ex)
        {
            return Result<int>.Failure("FDS0004", ("details", ex.Message));
        }
        catch (Exception ex) when (ex.Message.Contains("Destination directory already exists"))
        {
            // Matches the message text thrown by ValidateSourceAndDestination. If that message is
            // reworded, the non-empty-destination case falls to the generic failure below instead.
            return Result<int>.Failure("FDS0002", ("destination", destination));
        }
        catch (Exception ex)
        {
            return Result<int>.Failure("FDS0005", ("details", ex.Message));
        }
    }

    /// <summary>
    /// A single file is copied into the destination directory under its own name. A directory is
    /// delegated to CopyDirectoryAsync.
    /// </summary>
    public async Task<Result<int>> CopyPathToDirectoryAsync(
        string sourcePath,
        string destinationDirectory,
        bool allowNonEmptyDestination = false,
        string? excludePath = null)
    {
        if (string.IsNullOrEmpty(sourcePath) || string.IsNullOrEmpty(destinationDirectory))
        {
            return Result<int>.Failure(
                "FDS0006",
                ("source", sourcePath), ("destination", destinationDirectory));
        }

        // Resolved outside the try, so anything Path.GetFullPath throws reaches the caller instead
        // of becoming a Result.
        var resolvedSource = Path.GetFullPath(sourcePath);
        var resolvedDestination = Path.GetFullPath(destinationDirectory);

        try
        {
            if (File.Exists(resolvedSource))
            {
                // Applies the same emptiness rule that ValidateSourceAndDestination uses for
                // trees, so a file cannot land in a populated folder unless that is allowed.
                if (!allowNonEmptyDestination
                    && Directory.Exists(resolvedDestination)
                    && Directory.EnumerateFileSystemEntries(resolvedDestination).Any())
                {
                    return Result<int>.Failure(
                        "FDS0002",
                        ("destination", resolvedDestination));
                }

                Directory.CreateDirectory(resolvedDestination);
                var destFile = Path.Combine(resolvedDestination, Path.GetFileName(resolvedSource));
                // Because overwrite is true, an existing file with the same name is replaced when
                // allowNonEmptyDestination lets the copy proceed.
                await Task.Run(() => File.Copy(resolvedSource, destFile, overwrite: true));
                return Result<int>.Success(1);
            }

            if (Directory.Exists(resolvedSource))
            {
                // The delegated call already turns its own exceptions into Results, so only the
                // file branch relies on the catches here.
                return await CopyDirectoryAsync(new CopyOperationParams
                {
                    Source = resolvedSource,
                    Destination = resolvedDestination,
                    ExcludePath = excludePath,
                    AllowNonEmptyDestination = allowNonEmptyDestination
                });
            }

            // Neither a file nor a directory exists at the resolved path.
            return Result<int>.Failure("FDS0001", ("path", resolvedSource));
        }
        catch (UnauthorizedAccessException ex)
        {
            return Result<int>.Failure("FDS0003", ("details", ex.Message));
        }
        catch (IOException ex)
        {
            return Result<int>.Failure("FDS0004", ("details", ex.Message));
        }
    }

    /// <summary>
    /// Copies a chosen set of absolute files and recreates each file's path, taken relative to
    /// baseRoot, beneath destination.
    /// </summary>
    public async Task<Result<int>> CopyFilesPreservingStructureAsync(
        string baseRoot,
        IEnumerable<string> absoluteFiles,
        string destination,
        bool overwrite)
    {
        if (string.IsNullOrEmpty(baseRoot) || string.IsNullOrEmpty(destination))
        {
            return Result<int>.Failure(
                "FDS0006",
                ("source", baseRoot), ("destination", destination));
        }

        // A null sequence is treated as empty. An empty set succeeds with 0 before any directory
        // is created.
        var files = absoluteFiles?.ToList() ?? new List<string>();
        if (files.Count == 0)
        {
            return Result<int>.Success(0);
        }

        var resolvedBase = Path.GetFullPath(baseRoot);
        var resolvedDestination = Path.GetFullPath(destination);

        try
        {
            Directory.CreateDirectory(resolvedDestination);

            // All targets are checked before any copy starts, so one existing file fails the call
            // with nothing written. Example: base /in, file /in/a/b.sql and destination /out lead
            // to a check of /out/a/b.sql.
            if (!overwrite)
            {
                foreach (var sourceFile in files)
                {
                    var relative = Path.GetRelativePath(resolvedBase, sourceFile);
                    var candidate = Path.Combine(resolvedDestination, relative);
                    if (File.Exists(candidate))
                    {
                        return Result<int>.Failure(
                            "FDS0002",
                            ("destination", candidate));
                    }
                }
            }

            var parallelOptions = new ParallelOptions
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };

            await Parallel.ForEachAsync(files, parallelOptions, async (sourceFile, cancellationToken) =>
            {
                var relativePath = Path.GetRelativePath(resolvedBase, sourceFile);
                var destFile = Path.Combine(resolvedDestination, relativePath);
                var parent = Path.GetDirectoryName(destFile)
                    ?? throw new InvalidOperationException($"Cannot resolve parent directory for '{destFile}'");
                Directory.CreateDirectory(parent);
                // Copies with overwrite enabled because the pre-check above has already enforced
                // the no-overwrite rule.
                await Task.Run(() => File.Copy(sourceFile, destFile, overwrite: true), cancellationToken);
            });

            // The count is the number of input paths, which equals the number of copies made when
            // the loop completes without throwing.
            return Result<int>.Success(files.Count);
        }
        catch (UnauthorizedAccessException ex)
        {
            return Result<int>.Failure("FDS0003", ("details", ex.Message));
        }
        catch (IOException ex)
        {
            return Result<int>.Failure("FDS0004", ("details", ex.Message));
        }
        catch (Exception ex)
        {
            return Result<int>.Failure("FDS0005", ("details", ex.Message));
        }
    }

    /// <summary>
    /// Unlike the Result-returning overload, this one lets exceptions propagate and always requires
    /// an empty or missing destination.
    /// </summary>
    public async Task CopyDirectoryAsync(string source, string destination, string? excludePath = null)
    {
        await CopyDirectoryWithCountAsync(source, destination, excludePath);
    }

    public string[] GetDirectories(string path) => Directory.GetDirectories(path);

    public long GetDirectorySize(string path)
    {
        if (!Directory.Exists(path))
        {
            throw new DirectoryNotFoundException($"Directory not found: {path}");
        }

        // Sums the byte lengths of every file in the tree. Directory entries themselves add
        // nothing.
        return Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories)
            .Sum(f => new FileInfo(f).Length);
    }

    public Result VerifyDirectoryWriteAccess(string directory)
    {
        try
        {
            // A relative path is refused with the same permission error, so the probe never
            // depends on the current working directory.
            if (!Path.IsPathRooted(directory))
            {
                return BuildPermissionDeniedError(directory);
            }

            // Creates the directory as a side effect, so a successful check leaves it in place
            // even if it did not exist before.
            Directory.CreateDirectory(directory);
            var probeFile = Path.Combine(directory, PermissionProbeFileName);
            File.WriteAllText(probeFile, string.Empty);
            File.Delete(probeFile);
            return Result.Success();
        }
        catch (Exception ex)
        {
            // Every failure, whatever its type, is reported as the same permission error. The real
            // exception appears only in the log.
            _logger.LogError(ex, "Unexpected error accessing directory: {Directory}", directory);
            return BuildPermissionDeniedError(directory);
        }
    }

    private static Result BuildPermissionDeniedError(string directory) =>
        Result.Failure("INT0005", ("directory", directory));

    /// <summary>
    /// Returns the number of files enumerated after exclusion, which is the same set handed to the
    /// parallel copy.
    /// </summary>
    private async Task<int> CopyDirectoryWithCountAsync(string source, string destination, string? excludePath = null, bool allowNonEmpty = false)
    {
        var normalizedSource = Path.GetFullPath(source);
        var normalizedDestination = Path.GetFullPath(destination);
        var normalizedExcludePath = excludePath != null ? Path.GetFullPath(excludePath) : null;

        // Only apply the exclude when it lives *strictly inside* the source tree.
        if (normalizedExcludePath != null &&
            !IsStrictlyNestedIn(normalizedExcludePath, normalizedSource))
        {
            // Example: with source /data/src, an exclude of /data/src/out filters everything under
            // that folder. An exclude equal to /data/src itself is dropped here, since it would
            // otherwise remove every file.
            normalizedExcludePath = null;
        }

        ValidateSourceAndDestination(normalizedSource, normalizedDestination, allowNonEmpty);

        // Materialized once, so the count returned and the files copied come from the same
        // enumeration.
        var allFiles = EnumerateFiles(normalizedSource, normalizedExcludePath).ToList();
        await ParallelCopyDirectory(allFiles, normalizedSource, normalizedDestination);

        return allFiles.Count;
    }

    /// <summary>
    /// Returns true when <paramref name="candidate"/> is a strict child of
    /// <paramref name="container"/> (not equal to it and not a sibling that
    /// just shares a name prefix).
    /// </summary>
    private static bool IsStrictlyNestedIn(string candidate, string container)
    {
        if (string.Equals(candidate, container, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Trimming and then appending exactly one separator turns /data/src into /data/src/. As a
        // result, /data/src/x counts as nested but /data/src2/x does not.
        var containerWithSep = container.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
            + Path.DirectorySeparatorChar;
        return candidate.StartsWith(containerWithSep, StringComparison.OrdinalIgnoreCase);
    }

    private static IEnumerable<string> EnumerateFiles(string pathToCheck, string? excludePath = null)
    {
        if (excludePath == null)
        {
            return Directory.EnumerateFiles(pathToCheck, "*", SearchOption.AllDirectories);
        }

        // Enumerated paths are normalized with Path.GetFullPath so they compare correctly against
        // the already normalized exclude path.
        return Directory.EnumerateFiles(pathToCheck, "*", SearchOption.AllDirectories)
            .Select(Path.GetFullPath)
            .Where(file => !IsPathExcluded(file, excludePath));
    }

    /// <summary>
    /// True when the path is the excluded path itself or lies beneath it as a directory. The
    /// comparison ignores case.
    /// </summary>
    private static bool IsPathExcluded(string pathToCheck, string excludePath)
    {
        if (string.Equals(pathToCheck, excludePath, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        var excludePathWithSeparator = excludePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                                           + Path.DirectorySeparatorChar;

        return pathToCheck.StartsWith(excludePathWithSeparator, StringComparison.OrdinalIgnoreCase);
    }

    private static void ValidateSourceAndDestination(string source, string destination, bool allowNonEmpty = false)
    {
        if (!Directory.Exists(source))
        {
            throw new DirectoryNotFoundException($"Source directory not found: {source}");
        }

        // An existing destination holding any file or subdirectory blocks the copy unless
        // allowNonEmpty is set. A missing or empty destination is accepted.
        if (!allowNonEmpty
            && Directory.Exists(destination)
            && Directory.EnumerateFileSystemEntries(destination).Any())
        {
            // CopyDirectoryAsync relies on both this plain Exception type and this exact message
            // text to report the non-empty-destination code.
            throw new Exception($"Destination directory already exists and is not empty: {destination}");
        }

        // The destination is created before copying, so an empty source still yields an existing,
        // empty destination.
        Directory.CreateDirectory(destination);
    }

    private static async Task ParallelCopyDirectory(IEnumerable<string> files, string source, string destination)
    {
        var parallelOptions = new ParallelOptions
        {
            MaxDegreeOfParallelism = Environment.ProcessorCount
        };

        // Each worker takes the file's path relative to the source root and mirrors it under the
        // destination, creating parent folders as needed. Existing files are overwritten, which
        // can only happen when a non-empty destination was allowed.
        await Parallel.ForEachAsync(files, parallelOptions, async (sourceFile, cancellationToken) =>
        {
            var relativePath = Path.GetRelativePath(source, sourceFile);
            var destFile = Path.Combine(destination, relativePath);
            var parent = Path.GetDirectoryName(destFile)
                ?? throw new InvalidOperationException($"Cannot resolve parent directory for '{destFile}'");
            Directory.CreateDirectory(parent);

            // File.Copy is synchronous, so Task.Run moves it onto the thread pool. The loop's
            // token, which is signalled when another iteration fails, can only cancel copies that
            // have not yet started.
            await Task.Run(() => File.Copy(sourceFile, destFile, overwrite: true), cancellationToken);
        });
    }
}
