/*
 * Builds the ingestion configuration when the MEF container constructs the resolver, by searching
 * the run's input directories for database-ingestion-config.json. Load filters the candidate
 * directories and asks DatabaseIngestionConfigurationDiscovery for files in each. It hands the
 * single file from the first directory that has any to DatabaseIngestionConfigurationParser.
 * Validation exceptions from either step become ValidationError plus AttemptedFilePath. When no
 * file exists, all three result properties stay null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using IMigrationDataService = Miberia.Snow.Assessment.IMigrationDataService;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// Resolves the Database Ingestion configuration supplied with an ETL run.
/// The file is optional; malformed files are recorded as a validation error
/// instead of aborting the run.
/// </summary>
[Export(typeof(IDatabaseIngestionConfigurationResolver))]
public sealed class DatabaseIngestionConfigurationResolver : IDatabaseIngestionConfigurationResolver
{
    public const string ConfigurationFileName = "database-ingestion-config.json";

    [ImportingConstructor]
    public DatabaseIngestionConfigurationResolver(
        IFileSystemService fileSystemService,
        IMigrationDataService migrationDataService)
    {
        // Prefer the ETL-specific input and use the main input root as a fallback.
        var searchPaths = new[]
        {
            migrationDataService.EtlInputPath,
            migrationDataService.InputPath
        };

        // Only validation exceptions are caught; any other exception type propagates out of the
        // constructor.
        try
        {
            Configuration = Load(fileSystemService, searchPaths, out var attemptedPath);
            AttemptedFilePath = attemptedPath;
        }
        catch (DatabaseIngestionConfigurationValidationException exception)
        {
            AttemptedFilePath = exception.AttemptedPath;
            // FilePath falls back to an empty string when the exception carries no path.
            ValidationError = new DatabaseIngestionConfigurationValidationError(
                exception.AttemptedPath ?? string.Empty,
                exception.Message);
        }
    }

    /// <summary>
    /// Sets the three results directly, with no file-system search.
    /// </summary>
    public DatabaseIngestionConfigurationResolver(
        DatabaseIngestionConfiguration configuration,
        DatabaseIngestionConfigurationValidationError validationError = null,
        string attemptedFilePath = null)
    {
        Configuration = configuration;
        ValidationError = validationError;
        AttemptedFilePath = attemptedFilePath;
    }

    /// <summary>
    /// True only after a successful parse; a validation error or a missing file leaves it false.
    /// </summary>
    public bool HasConfiguration => Configuration is not null;

    public DatabaseIngestionConfiguration Configuration { get; }
    public DatabaseIngestionConfigurationValidationError ValidationError { get; }
    public string AttemptedFilePath { get; }

    private static DatabaseIngestionConfiguration Load(
        IFileSystemService fileSystemService,
        IEnumerable<string> searchPaths,
        out string attemptedFilePath)
    {
        attemptedFilePath = null;
        var directories = new List<string>();
        foreach (var path in searchPaths)
        {
            // Skips blank paths, directories already listed and paths that do not exist. The
            // listed check is case-insensitive, so identical ETL and main inputs are searched only
            // once.
            if (string.IsNullOrWhiteSpace(path) ||
                directories.Contains(path, System.StringComparer.OrdinalIgnoreCase) ||
                !fileSystemService.DirectoryExists(path))
            {
                continue;
            }

            directories.Add(path);
        }

        // Directories are tried in search order, and the first one that contains any file decides
        // the result; later directories are not examined.
        foreach (var directory in directories)
        {
            // Case-insensitive de-duplication and ordinal sorting give a stable list for the count
            // check and the error message.
            var files = DatabaseIngestionConfigurationDiscovery
                .FindFiles(fileSystemService, directory)
                .Distinct(System.StringComparer.OrdinalIgnoreCase)
                .OrderBy(path => path, System.StringComparer.Ordinal)
                .ToArray();

            if (files.Length == 0)
            {
                continue;
            }

            // More than one file is an error, and the "; "-joined list of paths becomes the
            // exception's AttemptedPath.
            if (files.Length > 1)
            {
                var joined = string.Join("; ", files);
                throw new DatabaseIngestionConfigurationValidationException(
                    $"Found {files.Length} '{ConfigurationFileName}' files under the ETL input root. " +
                    $"Exactly one is allowed: {joined}.",
                    attemptedPath: joined);
            }

            attemptedFilePath = files[0];
            try
            {
                return DatabaseIngestionConfigurationParser.Parse(
                    fileSystemService.ReadAllText(attemptedFilePath));
            }
            catch (DatabaseIngestionConfigurationValidationException exception)
            {
                // Rewraps parser errors to attach the file path, which the parser does not
                // receive. The message is passed through unchanged.
                throw new DatabaseIngestionConfigurationValidationException(
                    exception.Message,
                    exception,
                    attemptedFilePath);
            }
        }

        // Reached when no directory yields a file; attemptedFilePath is still null.
        return null;
    }
}
