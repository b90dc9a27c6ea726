/*
 * Validates input, ETL input and output folder paths for a front end connected through the CGI
 * adapter, and answers each named request with a FileSystemValidationStatus. Input and submit
 * checks start in the controller's FileSystemValidator. Output checks run the local ValidatePath
 * chain, then permission, equality and emptiness tests on the file system. Each validator returns
 * the first non-OK status it meets, so the order of checks decides which problem is reported.
 */
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.ElectronCGIAdapter;
using Miberia.Common.Utils.FileSystemUtils;
using Miberia.Common.Utils.FileSystemUtils.Interfaces;
using Newtonsoft.Json.Linq;

namespace Snowflake.SnowConvert.Jobs.Services.PathValidation;

public class PathValidationServer : ICgiServer
{
    private readonly IIsolationController _controller;
    private readonly IFileSystem fileSystem;
    /// <summary>
    /// Both constants feed PathExceedsMaxLength: an output path is rejected when its length plus 70
    /// exceeds 504, so output paths over 434 characters fail even if the file system accepts them.
    /// </summary>
    private const int AverageLengthOfRelativeDbPath = 70;
    private const int MaxSqliteDbPathLength = 504;
    /// <summary>
    /// Matched case-insensitively, leading dot included, by PathHasFilesWithExtensions when
    /// validating an ETL folder.
    /// </summary>
    private static readonly string[] EtlSupportedExtensions = [".dtsx", ".conmgr", ".pbit", ".xml"];
    /// <summary>
    /// Extensions that make a regular input folder count as non-empty; one matching file anywhere
    /// below the folder is enough.
    /// </summary>
    private static readonly string[] SourceInputSupportedExtensions = [
        // Teradata
        ".sql", ".dml", ".ddl", ".bteq", ".btq",
        // Teradata TPT
        ".fl", ".fload", ".ml", ".mld", ".mload", ".tp", ".tpump", ".tpt"
    ];

    public PathValidationServer(IIsolationController controller)
    {
        _controller = controller;
        fileSystem = FileSystem.CreateInstance();
    }

    public void SubscribeConnection(IExecutionConnection connection)
    {
        // The input request sends a bare path string, while the other three send a JSON object
        // whose fields are read by name.
        connection.On<string, FileSystemValidationStatus>(
            "validateInputPath",
            ValidateInputPath
        );
        connection.On<JObject, FileSystemValidationStatus>(
            "validateOutputPath",
            parameters =>
            {
                // A missing field gives null here, which ValidateOutputPath passes on to its
                // checks.
                var input = parameters["input"]?.Value<string>();
                var output = parameters["output"]?.Value<string>();
                return ValidateOutputPath(output, input);
            }
        );
        connection.On<JObject, FileSystemValidationStatus>(
            "validatePathsOnSubmit",
            parameters =>
            {
                var input = parameters["input"]?.Value<string>();
                var output = parameters["output"].Value<string>();
                // Submit-time validation is handed wholly to the controller's validator, with no
                // local extension, length or emptiness checks.
                return _controller.FileSystemValidator.ValidatePathsOnSubmit(input, output);
            }
        );
        connection.On<JObject, FileSystemValidationStatus>(
            "validateEtlInputPath",
            parameters =>
            {
                var etlInputPath = parameters["etlInputPath"]?.Value<string>();
                var input = parameters["inputPath"].Value<string>();
                return ValidateEtlInputPath(etlInputPath, input);
            }
        );
    }

    private FileSystemValidationStatus ValidateInputPath(string input)
    {
        var inputStatus = _controller.FileSystemValidator.ValidateInputPath(input);
        if (inputStatus != FileSystemValidationStatus.OK)
        {
            return inputStatus;
        }
        // A readable folder with no file of a supported source extension is reported as
        // EMPTY_DIRECTORY even if it holds other files.
        if (!PathHasFilesWithExtensions(input, SourceInputSupportedExtensions))
        {
            return FileSystemValidationStatus.EMPTY_DIRECTORY;
        }
        return FileSystemValidationStatus.OK;
    }

    private FileSystemValidationStatus ValidateEtlInputPath(string? etlInputPath, string input)
    {
        var status = _controller.FileSystemValidator.ValidateInputPath(etlInputPath);
        if (status != FileSystemValidationStatus.OK)
        {
            return status;
        }
        // The main input path is the base here, so an ETL folder equal to it or inside it, such as
        // C:\src\etl under input C:\src, yields EQUIVALENT_PATHS; a blank input skips this test.
        if (!string.IsNullOrWhiteSpace(input) && ArePathsEquivalentOrNested(input, etlInputPath!))
        {
            return FileSystemValidationStatus.EQUIVALENT_PATHS;
        }
        if (!PathHasFilesWithExtensions(etlInputPath, EtlSupportedExtensions))
        {
            return FileSystemValidationStatus.EMPTY_DIRECTORY;
        }
        return FileSystemValidationStatus.OK;
    }

    /// <summary>
    /// Normalizes a path for prefix comparison: resolves relative segments, canonicalizes directory separators,
    /// and strips a trailing separator (except at filesystem roots such as &quot;C:\&quot; or &quot;/&quot;).
    /// </summary>
    private static string NormalizePathForComparison(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return path;
        }

        try
        {
            // For example, on Windows "C:/src/./etl/" becomes "C:\src\etl", while a root such as
            // "C:\" keeps its separator.
            var nativelyNormalized = Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
            return nativelyNormalized.Replace(
                Path.AltDirectorySeparatorChar,
                Path.DirectorySeparatorChar
            );
        }
        catch
        {
            return path;
        }
    }

    /// <param name="basePath">Discovery / output root.</param>
    /// <param name="pathToCheck">ETL folder or other path to test.</param>
    /// <returns><see langword="true"/> when paths match after <see cref="NormalizePathForComparison"/>, or equal under <see cref="IFileSystem.ArePathsEqual"/>, or <paramref name="pathToCheck"/> lies under <paramref name="basePath"/>.</returns>
    private bool ArePathsEquivalentOrNested(string basePath, string pathToCheck)
    {
        if (fileSystem.ArePathsEqual(basePath, pathToCheck))
        {
            return true;
        }

        var normalizedBase = NormalizePathForComparison(basePath);
        var normalizedCheck = NormalizePathForComparison(pathToCheck);
        // Appending the separator keeps a sibling with a shared prefix out: "C:\src2" does not
        // start with "C:\src\", so it is not treated as nested. The comparison is ordinal, so case
        // differences count here.
        return normalizedCheck.StartsWith(
            normalizedBase + Path.DirectorySeparatorChar,
            StringComparison.Ordinal
        );
    }

    private FileSystemValidationStatus ValidateOutputPath(string? outputPath, string? inputPath)
    {
        var pathStatus = ValidatePath(outputPath, isOutputPath: true);
        if (pathStatus != FileSystemValidationStatus.OK)
        {
            return pathStatus;
        }

        if (!fileSystem.CanReadPath(outputPath))
        {
            return FileSystemValidationStatus.NO_READ_PERMISSION;
        }
        // Only equality with the input is rejected here; an empty input path skips the test.
        if (
            !string.IsNullOrWhiteSpace(inputPath)
            && fileSystem.ArePathsEqual(inputPath, outputPath)
        )
        {
            return FileSystemValidationStatus.EQUIVALENT_PATHS;
        }
        return AccessibleDirectoryIsEmpty(outputPath!)
            ? FileSystemValidationStatus.OK
            : FileSystemValidationStatus.DIRECTORY_IS_NOT_EMPTY;
    }

    private bool AccessibleDirectoryIsEmpty(string outputPath)
    {
        // Any exception from IsDirectoryEmpty counts as empty, so such a path is reported OK.
        try
        {
            return fileSystem.IsDirectoryEmpty(outputPath);
        }
        catch (Exception)
        {
            return true;
        }
    }

    private FileSystemValidationStatus ValidatePath(string? path, bool isOutputPath)
    {
        // Only an empty string maps to DOES_NOT_EXIST; the remaining checks run in order and stop
        // at the first failure.
        if (path == string.Empty)
        {
            return FileSystemValidationStatus.DOES_NOT_EXIST;
        }
        if (PathExceedsMaxLength(path!, isOutputPath))
        {
            return FileSystemValidationStatus.PATH_TOO_LONG;
        }
        if (fileSystem.PathHasInvalidChars(path!))
        {
            return FileSystemValidationStatus.HAS_INVALID_CHARACTERS;
        }
        if (fileSystem.IsNetworkPath(path!))
        {
            return FileSystemValidationStatus.NETWORK_PATH;
        }
        if (!fileSystem.PathHasCorrectSyntax(path!))
        {
            return FileSystemValidationStatus.INCORRECT_SYNTAX;
        }
        return FileSystemValidationStatus.OK;
    }

    private bool PathExceedsMaxLength(string path, bool isOutputPath)
    {
        if (fileSystem.PathExceedsMaxLength(path))
        {
            return true;
        }

        // Extra rule for output paths only, applied when the file system's own limit is not
        // exceeded: a 440-character path gives 440 + 70 = 510, over 504, so it is too long.
        return isOutputPath && path.Length + AverageLengthOfRelativeDbPath > MaxSqliteDbPathLength;
    }

    /// <summary>
    /// Canonical full path with no trailing separator (except roots) for StartsWith checks.
    /// </summary>
    private static string? NormalizeForPrefixChecks(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return path;
        }
        return Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
    }

    /// <summary>
    /// Validates that the supplied path is an existing directory and recursively contains
    /// at least one file whose extension matches one of the provided extensions.
    /// </summary>
    /// <param name="path">Directory to inspect.</param>
    /// <param name="extensions">Case-insensitive extensions including the dot (for example, ".dtsx").</param>
    /// <returns><c>true</c> when a matching file exists; otherwise <c>false</c>.</returns>
    public bool PathHasFilesWithExtensions(string? path, IEnumerable<string> extensions)
    {
        try
        {
            // A missing directory gives false, which callers report as EMPTY_DIRECTORY.
            if (!Directory.Exists(path!))
            {
                return false;
            }
            var allowed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var ext in extensions)
            {
                if (!string.IsNullOrWhiteSpace(ext))
                {
                    allowed.Add(ext);
                }
            }
            // Searches all subfolders lazily and returns on the first match, so a large tree is
            // walked only until a supported file is found.
            foreach (var file in Directory.EnumerateFiles(path!, "*", SearchOption.AllDirectories))
            {
                // Extension includes the leading dot
                var ext = Path.GetExtension(file);
                // GetExtension yields only the last extension, so "model.backup.sql" matches
                // ".sql".
                if (!string.IsNullOrEmpty(ext) && allowed.Contains(ext))
                {
                    return true;
                }
            }

            return false;
        }
        catch (Exception)
        {
            // Never consider nonexistent or unauthorized to pass
            return false;
        }
    }

    public string Prefix => "path-validation";
}
