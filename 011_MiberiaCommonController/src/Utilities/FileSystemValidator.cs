/*
 * Each check returns a status code instead of throwing: the path text is checked first (blank,
 * invalid characters, unresolvable, too long or on a network), and only then is the file system
 * probed through the injected IFileSystem. ValidatePathsOnSubmit chains the input check and then
 * the output check and returns the first status that is not OK. Read and write access are tested
 * by really opening the file or by creating and deleting a probe file, so the write check touches
 * the output folder. Extensions are matched against the same normalized set FileSystemManager
 * builds, so an empty product extension list accepts any file.
 */
using System.IO;
using System.IO.Abstractions;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Controller.Model;

namespace Miberia.Common.Controller.Utilities;

/// <summary>
/// Checks the input and output paths of a run for the product: the input must be a readable file
/// or non-empty folder holding at least one file of the product's extensions; the output must be
/// a writable folder (or one still to be created) other than the input.
/// </summary>
public class FileSystemValidator : IFileSystemValidator
{
    /// <summary>
    /// Compared with the full path after GetFullPath, so a short relative path can still fail once
    /// it is resolved against the current folder.
    /// </summary>
    private const int MaxPathLength = 260;

    private readonly IFileSystem fileSystem;
    private readonly HashSet<string> supportedExtensions;

    /// <summary>A null file system means the machine's own.</summary>
    public FileSystemValidator(ProductSettings productSettings, IFileSystem? fileSystem)
    {
        ArgumentNullException.ThrowIfNull(productSettings);
        this.fileSystem = fileSystem ?? new FileSystem();
        // "sql", "*.SQL" and ".sql" all become ".sql" in a case-insensitive set; an empty set
        // makes IsSupported accept every file.
        supportedExtensions = FileSystemManager.NormalizeExtensions(productSettings.SupportedExtensions);
    }

    public FileSystemValidationStatus ValidateInputPath(string inputPath)
    {
        var status = ValidatePathText(inputPath);
        if (status != FileSystemValidationStatus.OK)
        {
            return status;
        }

        // A file input only needs a supported extension and to be openable; a folder input needs
        // at least one entry and, when extensions are configured, a supported file somewhere below
        // it.
        if (fileSystem.File.Exists(inputPath))
        {
            if (!IsSupported(inputPath))
            {
                return FileSystemValidationStatus.INVALID_EXTENSION;
            }

            return CanRead(inputPath) ? FileSystemValidationStatus.OK : FileSystemValidationStatus.NO_READ_PERMISSION;
        }

        if (!fileSystem.Directory.Exists(inputPath))
        {
            return FileSystemValidationStatus.DOES_NOT_EXIST;
        }

        try
        {
            // Subfolders count as entries, so a folder holding only empty subfolders passes this
            // check and then fails the extension check only when extensions are configured.
            if (!fileSystem.Directory.EnumerateFileSystemEntries(inputPath).Any())
            {
                return FileSystemValidationStatus.EMPTY_DIRECTORY;
            }

            if (supportedExtensions.Count > 0
                && !fileSystem.Directory.EnumerateFiles(inputPath, "*", SearchOption.AllDirectories).Any(IsSupported))
            {
                return FileSystemValidationStatus.INVALID_EXTENSION;
            }
        }
        catch (Exception ex) when (ex is UnauthorizedAccessException or System.Security.SecurityException)
        {
            // Access and security errors during enumeration are reported as missing read
            // permission.
            return FileSystemValidationStatus.NO_READ_PERMISSION;
        }
        catch (IOException)
        {
            // Other I/O errors during enumeration get the same status.
            return FileSystemValidationStatus.NO_READ_PERMISSION;
        }

        return FileSystemValidationStatus.OK;
    }

    public FileSystemValidationStatus ValidateOutputPath(string inputPath, string outputPath)
    {
        var status = ValidatePathText(outputPath);
        if (status != FileSystemValidationStatus.OK)
        {
            return status;
        }

        // Equivalence is checked before existence, so an output equal to the input reports
        // EQUIVALENT_PATHS even when that path is a file.
        if (AreEquivalent(inputPath, outputPath))
        {
            return FileSystemValidationStatus.EQUIVALENT_PATHS;
        }

        if (fileSystem.File.Exists(outputPath))
        {
            return FileSystemValidationStatus.PATH_IS_NOT_DIRECTORY;
        }

        if (!fileSystem.Directory.Exists(outputPath))
        {
            // Returned as is here; ValidatePathsOnSubmit treats it as OK.
            return FileSystemValidationStatus.DOES_NOT_EXIST;
        }

        return CanWrite(outputPath) ? FileSystemValidationStatus.OK : FileSystemValidationStatus.NO_WRITE_PERMISSION;
    }

    public FileSystemValidationStatus ValidatePathsOnSubmit(string inputPath, string outputPath)
    {
        var inputStatus = ValidateInputPath(inputPath);
        if (inputStatus != FileSystemValidationStatus.OK)
        {
            return inputStatus;
        }

        // A missing output folder is created by the run.
        var outputStatus = ValidateOutputPath(inputPath, outputPath);
        // Every other output status, such as EQUIVALENT_PATHS or PATH_IS_NOT_DIRECTORY, still
        // fails the submit.
        return outputStatus == FileSystemValidationStatus.DOES_NOT_EXIST ? FileSystemValidationStatus.OK : outputStatus;
    }

    private FileSystemValidationStatus ValidatePathText(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return FileSystemValidationStatus.INCORRECT_SYNTAX;
        }

        // The invalid characters come from the real platform's Path, not from the injected file
        // system.
        if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
        {
            return FileSystemValidationStatus.HAS_INVALID_CHARACTERS;
        }

        string fullPath;
        try
        {
            fullPath = fileSystem.Path.GetFullPath(path);
        }
        catch (PathTooLongException)
        {
            return FileSystemValidationStatus.PATH_TOO_LONG;
        }
        catch (Exception ex) when (ex is ArgumentException or NotSupportedException or System.Security.SecurityException)
        {
            return FileSystemValidationStatus.INCORRECT_SYNTAX;
        }

        if (fullPath.Length > MaxPathLength)
        {
            return FileSystemValidationStatus.PATH_TOO_LONG;
        }

        if (IsNetworkPath(fullPath))
        {
            return FileSystemValidationStatus.NETWORK_PATH;
        }

        return FileSystemValidationStatus.OK;
    }

    private static bool IsNetworkPath(string fullPath)
    {
        // Paths with two leading separators of either kind count as network paths on every
        // platform.
        if (fullPath.StartsWith(@"\\", StringComparison.Ordinal) || fullPath.StartsWith("//", StringComparison.Ordinal))
        {
            return true;
        }

        // Only on Windows is the drive type looked up; elsewhere any path without two leading
        // separators counts as local.
        if (OperatingSystem.IsWindows())
        {
            var root = Path.GetPathRoot(fullPath);
            if (!string.IsNullOrEmpty(root))
            {
                try
                {
                    return new DriveInfo(root).DriveType == DriveType.Network;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }
        }

        return false;
    }

    private bool IsSupported(string filePath)
        => supportedExtensions.Count == 0 || supportedExtensions.Contains(fileSystem.Path.GetExtension(filePath));

    private bool AreEquivalent(string first, string second)
    {
        if (string.IsNullOrWhiteSpace(first) || string.IsNullOrWhiteSpace(second))
        {
            return false;
        }

        try
        {
            // Linux compares case-sensitively and other systems ignore case; trailing separators
            // are trimmed, so "C:\out\" equals "C:\out".
            var comparison = OperatingSystem.IsLinux() ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return string.Equals(
                fileSystem.Path.TrimEndingDirectorySeparator(fileSystem.Path.GetFullPath(first)),
                fileSystem.Path.TrimEndingDirectorySeparator(fileSystem.Path.GetFullPath(second)),
                comparison);
        }
        catch (Exception ex) when (ex is ArgumentException or NotSupportedException or PathTooLongException)
        {
            // A path that cannot be resolved counts as not equivalent.
            return false;
        }
    }

    private bool CanRead(string filePath)
    {
        try
        {
            // FileShare.ReadWrite lets the check succeed on a file that another process already
            // holds open for writing.
            using var stream = fileSystem.File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            return true;
        }
        catch (Exception ex) when (ex is UnauthorizedAccessException or IOException or System.Security.SecurityException)
        {
            return false;
        }
    }

    private bool CanWrite(string directoryPath)
    {
        // The random name keeps the probe from colliding with an existing file, and the probe is
        // deleted as soon as its creation succeeds.
        var probe = fileSystem.Path.Combine(directoryPath, ".write-probe-" + Guid.NewGuid().ToString("N") + ".tmp");
        try
        {
            using (fileSystem.File.Create(probe))
            {
            }

            fileSystem.File.Delete(probe);
            return true;
        }
        catch (Exception ex) when (ex is UnauthorizedAccessException or IOException or System.Security.SecurityException)
        {
            return false;
        }
    }
}
