using Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.FileManagement;

public interface IFileSystemService
{
    /// <summary>
    /// Refuses a non-empty destination, and the Result carries the count of copied files.
    /// </summary>
    Task<Result<int>> CopyDirectoryAsync(CopyOperationParams copyOperationParams);

    /// <summary>
    /// Copies a file or directory to a destination directory, preserving the tree under its own name.
    /// Like <see cref="CopyDirectoryAsync"/> it refuses a non-empty destination, so callers route sources
    /// through this instead of a bare recursive copy. <paramref name="excludePath"/> skips one path inside a
    /// directory copy (e.g. the destination itself).
    /// </summary>
    Task<Result<int>> CopyPathToDirectoryAsync(
        string sourcePath,
        string destinationDirectory,
        bool allowNonEmptyDestination = false,
        string? excludePath = null);

    /// <summary>
    /// Copies the named files from <paramref name="baseRoot"/> into <paramref name="destination"/>,
    /// preserving each file's layout relative to <paramref name="baseRoot"/>. Paths are relative to
    /// <paramref name="baseRoot"/>, forward-slash separated, and matched case-insensitively (archives
    /// store POSIX case while Windows reports backslash, mixed-case paths). Neither location is created
    /// eagerly. An existing, non-empty <paramref name="destination"/> is refused (mirroring
    /// <see cref="CopyDirectoryAsync"/>); an empty one is treated as not yet imported into. Every file
    /// must exist and stay inside <paramref name="baseRoot"/>; nothing is written unless all are valid.
    /// </summary>
    Task<Result<int>> CopyFilesPreservingStructureAsync(
        string baseRoot,
        IEnumerable<string> absoluteFiles,
        string destination,
        bool overwrite);
    /// <summary>
    /// Thin wrappers over file system calls, kept behind this interface so callers can be tested.
    /// </summary>
    bool FileExists(string filePath);
    bool DirectoryExists(string directoryPath);
    void CreateDirectory(string path);
    /// <summary>
    /// With recursive false, the directory is expected to be empty.
    /// </summary>
    void DeleteDirectory(string path, bool recursive = false);
    /// <summary>
    /// Non-throwing counterpart of DeleteDirectory, returning whether the directory was deleted.
    /// </summary>
    bool TryDeleteDirectory(string path, bool recursive = false);
    bool TryClearDirectoryContents(string directoryPath);
    void MoveDirectory(string sourceDirName, string destDirName);
    /// <summary>
    /// With overwrite false, an existing destination file is not replaced.
    /// </summary>
    void MoveFile(string sourceFileName, string destFileName, bool overwrite = false);
    string[] GetFiles(string path, string searchPattern, SearchOption searchOption);
    string[] GetFiles(string path, string searchPattern);
    string GetDirectoryName(string path);
    string GetExtension(string path);
    string GetFileName(string path);
    string CombinePath(params string[] paths);
    DateTime GetLastWriteTimeUtc(string path);

    /// <summary>
    /// File creation time in UTC. Prefer <see cref="GetLastWriteTimeUtc"/> for
    /// "newest project row" semantics (mirrors Python: <c>os.path.getmtime</c>).
    /// </summary>
    DateTime GetCreationTimeUtc(string path);
    /// <summary>
    /// Files that exist in both source and destination, used to detect a copy that would overwrite.
    /// </summary>
    void DeleteFile(string path);
    IReadOnlyList<string> FindConflictingFiles(string source, string destination);

    /// <summary>
    /// Reads every line of a text file, throwing <see cref="System.IO.FileNotFoundException"/>
    /// (the "missing" category subagents branch on) when <paramref name="path"/> does not exist —
    /// so callers need not pre-check existence.
    /// </summary>
    string[] ReadAllLines(string path);

    /// <summary>
    /// Reads a whole text file as UTF-8, throwing <see cref="System.IO.FileNotFoundException"/>
    /// (the "missing" category subagents branch on) when <paramref name="path"/> does not
    /// exist — so callers need not pre-check existence. Mirrors
    /// <see cref="ReadAllLines"/>'s missing-path contract with the raw-text shape SARIF/JSON
    /// consumers need (Python <c>open().read()</c> parity).
    /// </summary>
    string ReadAllText(string path);

    /// <summary>
    /// Resolves a filesystem link target without reading content, including dangling
    /// links whose target does not exist. Missing paths and non-link paths return null.
    /// </summary>
    string? ResolveLinkTarget(string path);

    /// <summary>
    /// Opens a file as a seekable stream with share mode <see cref="FileShare.Delete"/> added,
    /// so the platform's generated project file locks can be replaced while an open (locked) project
    /// target view stays usable: a handle opened after a delete/replace still resolves to it, and a
    /// saved database would otherwise never update.
    ///
    /// Reparse-point policy differs with access mode:
    /// <list type="bullet">
    ///   <item><see cref="OpenRead"/> resolves file reparse points (symlinks), so reading through a
    ///   symlinked config-folder <c>scai.db</c> returns the real file — cloud-saved projects behind
    ///   the asdf/pyenv config symlinks stay readable.</item>
    ///   <item><see cref="OpenWrite"/> and <see cref="OpenExclusive"/> never follow reparse points,
    ///   so a symlinked destination cannot make a write truncate a target outside the project tree.
    ///   The one exception is a dangling symlink still on its first hop whose target is confirmed
    ///   nonexistent: there is nothing to redirect the write toward, neither where the link lives
    ///   nor anywhere else, so creating its target is resolved through and allowed.</item>
    /// </list>
    /// </summary>
    Stream OpenRead(string path);

    /// <summary>
    /// Opens a file for writing (create, truncate). Reparse points are never resolved: a
    /// writable file's content lives behind its first path hop, which for a symlink is the
    /// link — truncating through it would clobber a target outside the project tree. The one
    /// exception: a dangling symlink still on its first hop whose target is confirmed
    /// nonexistent resolves to the target's scope (otherwise no file could ever be created
    /// through such a link).
    /// </summary>
    Stream OpenWrite(string path);

    /// <summary>
    /// Opens a file exclusively — no other handle on it may coexist for the stream's life — for
    /// do-or-not gating by an append-only lock lane. Creates the file when missing; the open/Create
    /// exclusion IS the lane's atomic NEW signal. Reparse points are never resolved: the
    /// exclusion is path-scoped, so a link swapped in mid-hold would leave the target outside
    /// the project tree both ungated and unguarded against truncation.
    /// </summary>
    Stream OpenExclusive(string path);

    /// <summary>
    /// File length in bytes, following reparse points (the physical content a read returns).
    /// Missing paths return 0 (Python <c>os.path.getsize</c> parity, without an existence
    /// pre-check — the value-level handling needs no temporal guard). This cheap metadata
    /// read is what lets a migration sample candidate tables head-only: stat the lengths
    /// once, then read each sample-path file only up to its own indexed table count.
    /// </summary>
    long GetFileLength(string path);

    /// <summary>
    /// Writes text to a file (create, truncate). Throws
    /// <see cref="DirectoryNotFoundException"/> when the parent directory does not exist
    /// (Python <c>open(p, "w")</c> parity): unlike an atomic write-through-temp-file helper,
    /// this writes the file itself, so a missing parent must fail cleanly rather than strand
    /// orphan temp files in a ghost directory.
    /// The write mode is <see cref="OpenWrite"/>'s: reparse points are never resolved — a
    /// dangling symlink's missing target scope is a genuine hole (the link lives there, so
    /// the scope existed even for the probe) and still rejects the write cleanly.
    /// </summary>
    void WriteAllText(string path, string contents);

    /// <summary>
    /// Lists the directories directly under <paramref name="path"/> (absolute paths).
    /// A missing, non-directory, unreadable, or null/whitespace <paramref name="path"/> all
    /// collapse to an empty array — never an open/read failure — mirroring
    /// <see cref="ReadAllLines"/>'s tolerance of missing inputs.
    /// </summary>
    string[] GetDirectories(string path);

    /// <summary>
    /// Verifies the current process can create a file under
    /// <paramref name="directory"/> and remove only that exact sentinel.
    /// </summary>
    Result VerifyDirectoryWriteAccess(string directory);

    /// <summary>
    /// Total byte length of the regular files beneath <paramref name="path"/> — recursive,
    /// following the same reparse-point policy as <see cref="GetFileLength"/> — for
    /// user-facing footprint accounting (e.g. the staged-project escalation line). A missing,
    /// unreadable, or null/whitespace <paramref name="path"/> collapses to 0 rather than
    /// throwing, mirroring <see cref="GetDirectories"/>'s tolerance.
    /// </summary>
    long GetDirectorySize(string path);
}
