using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

/// <summary>
/// Runs SSIS package version upgrade on a full-copy directory prior to migration.
/// Copies the relevant files of the input tree and replaces each .dtsx file with a version-upgraded copy.
/// </summary>
public class SsisPackageVersionUpgradeRunner
{
    private readonly ILogger? logger;
    private readonly IFileSystemService fileSystemService;
    private readonly SsisPackageUpgrader packageUpgrader;

    private const string DtsxExtension = ".dtsx";
    private const string IspacExtension = ".ispac";
    private const string UpgradedDirSuffix = "_upgraded";
    private const string UpgradedPackagesDirName = "UpgradedPackages";

    /// <summary>
    /// SSIS extensions that are copied into the output folder.
    /// </summary>
    private static readonly HashSet<string> RelevantSsisExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        DtsxExtension,
        ".conmgr",
        ".params",
        IspacExtension,
    };

    /// <summary>
    /// Directory search options that match file extensions case-insensitively,
    /// so that extensions like <c>.dtsx</c> or <c>.DTSX</c> are both found.
    /// </summary>
    private static readonly EnumerationOptions CaseInsensitiveMatch = new()
    {
        MatchCasing = MatchCasing.CaseInsensitive,
    };

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisPackageVersionUpgradeRunner"/> class.
    /// </summary>
    /// <param name="logger">Optional logger instance.</param>
    /// <param name="fileSystemService">The file system abstraction.</param>
    public SsisPackageVersionUpgradeRunner(
        ILogger? logger,
        IFileSystemService fileSystemService)
    {
        this.logger = logger;
        this.fileSystemService = fileSystemService;
        this.packageUpgrader = new SsisPackageUpgrader(fileSystemService);
    }

    /// <summary>
    /// Copies the input directory tree to the output directory, upgrading any .dtsx files
    /// whose PackageFormatVersion or embedded task assembly versions are below the minimum supported version.
    /// Files requiring upgrade are modified in place in the output directory.
    /// </summary>
    /// <param name="inputDirectory">Path to the input directory containing SSIS project files.</param>
    /// <param name="outputDirectory">Path to the output directory where processed files will be placed.</param>
    /// <returns>Summary of the upgrade operations performed.</returns>
    public SsisVersionUpgradeSummary PrepareForMigration(string inputDirectory, string outputDirectory)
    {
        var summary = new SsisVersionUpgradeSummary
        {
            OutputDirectory = outputDirectory,
        };

        // A null or empty input is not an error: an empty summary comes back and nothing is
        // written to the output directory.
        if (string.IsNullOrEmpty(inputDirectory) || !fileSystemService.DirectoryExists(inputDirectory))
        {
            logger?.LogWarning("SSIS Version Upgrade: Input directory does not exist or is empty: {Directory}", inputDirectory);
            return summary;
        }

        // Checked only after the input check, so a missing input with no output still returns
        // quietly instead of throwing.
        if (string.IsNullOrEmpty(outputDirectory))
        {
            throw new ArgumentException("Output directory must be specified.", nameof(outputDirectory));
        }

        // Runs before any copy, because CopyDirectoryTree deletes the output directory
        // recursively; overlapping paths could wipe the input tree.
        PathContainmentGuard.EnsureNoOverlap(inputDirectory, outputDirectory, "SSIS Version Upgrade");

        logger?.LogInformation("SSIS Version Upgrade: Preparing packages from '{Input}' into '{Output}'", inputDirectory, outputDirectory);

        // Any exception from here on, such as a failed copy, becomes a summary warning instead of
        // escaping, so callers must check Warnings as well as FilesFailed.
        try
        {
            // Step 1: Copy the entire input directory tree into the output directory
            CopyDirectoryTree(inputDirectory, outputDirectory);

            // Step 2: Upgrade any .dtsx files (modify in place in the output directory)
            var dtsxFiles = FindDtsxFiles(outputDirectory);
            logger?.LogInformation("SSIS Version Upgrade: Found {Count} DTSX file(s) to process", dtsxFiles.Count);

            // Each file is handled on its own, so one failing package does not stop the rest from
            // being processed.
            foreach (var dtsxFile in dtsxFiles)
            {
                var result = PrepareFileForMigration(dtsxFile, inputDirectory, outputDirectory);
                summary.Results.Add(result);
                summary.TotalFilesProcessed++;

                // A failed result whose file still exists is counted as passed through with
                // invalid XML. This count also includes files that failed later and were restored,
                // so it can be higher than the number of XML parse failures.
                if (!result.Success)
                {
                    summary.FilesFailed++;
                    // File has invalid XML but was passed through without upgrade
                    if (fileSystemService.FileExists(dtsxFile))
                    {
                        summary.FilesPassedThroughInvalidXml++;
                    }
                }
                else if (result.UpgradePerformed)
                {
                    summary.FilesUpgraded++;
                }
                else
                {
                    summary.FilesNotNeedingUpgrade++;
                }
            }

            logger?.LogInformation(summary.GetSummary());

            if (summary.AnyUpgradesPerformed)
            {
                logger?.LogInformation(
                    "SSIS Version Upgrade: {UpgradedCount} package(s) upgraded in output directory.",
                    summary.FilesUpgraded
                );
            }
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "SSIS Version Upgrade: Error preparing directory: {Directory}", inputDirectory);
            summary.Warnings.Add($"Directory preparation error: {ex.Message}");
        }

        return summary;
    }

    /// <summary>
    /// Prepares a single .dtsx file for migration by either upgrading it or copying it as-is.
    /// </summary>
    /// <param name="filePath">Path to the .dtsx file in the output directory.</param>
    /// <param name="inputDirectory">Path to the input directory (for fallback copy on error).</param>
    /// <param name="outputDirectory">Path to the output directory.</param>
    /// <returns>Result containing information about the preparation.</returns>
    private SsisVersionUpgradeResult PrepareFileForMigration(string filePath, string inputDirectory, string outputDirectory)
    {
        // OriginalFilePath is the output-directory copy, not the input path, because files are
        // processed after the copy.
        var result = new SsisVersionUpgradeResult
        {
            OriginalFilePath = filePath,
        };

        try
        {
            // Parse and analyze the document
            if (!TryLoadAndAnalyzeDocument(filePath, inputDirectory, outputDirectory, result, out XDocument? document, out bool needsUpgrade))
            {
                logger?.LogWarning("SSIS Version Upgrade: File has invalid XML and will be passed through without upgrade: {FilePath}", filePath);
                return result; // Success is false with warning
            }

            // Always upgrade user component type names, regardless of other detected issues
            SsisPackageUpgrader.UpgradeUserComponentTypeNames(document!, result);

            // The type-name pass just above may add Modifications, so a package with a current
            // version can still be rewritten even when needsUpgrade is false.
            if (!needsUpgrade && result.Modifications.Count == 0)
            {
                // No upgrade needed and no modifications made - file passed through as-is.
                logger?.LogDebug("SSIS Version Upgrade: Package is compatible, no upgrade needed: {FilePath}", filePath);
                result.Success = true;
                result.UpgradePerformed = false;
                return result;
            }

            // Apply upgrade transformations
            if (needsUpgrade)
            {
                // Sanitizing runs before ApplyAllUpgrades so that the upgrade steps see the
                // cleaned elements.
                SsisPackageUpgrader.SanitizeEmptyElements(document!, result, logger);
                logger?.LogInformation(
                    "SSIS Version Upgrade: Upgrading package from {Version}: {FilePath}",
                    result.OriginalVersionInfo?.SqlServerVersionName ?? "Unknown",
                    filePath
                );

                SsisPackageUpgrader.ApplyAllUpgrades(document!, result, logger);
            }

            // Write the upgraded document back to the output directory
            WriteUpgradedDocument(filePath, document!);
            result.UpgradedFilePath = filePath;
            result.Success = true;
            // Set true whenever the file is rewritten, including when the only changes were
            // component type names.
            result.UpgradePerformed = true;
            // Detected again from the changed document, so it shows the state after the upgrade,
            // not before.
            result.UpgradedVersionInfo = SsisPackageUpgrader.DetectVersion(document!);

            logger?.LogInformation(
                "SSIS Version Upgrade: Successfully processed {FilePath} ({ModCount} modifications)",
                filePath,
                result.Modifications.Count
            );
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "SSIS Version Upgrade: Error processing file: {FilePath}", filePath);
            result.Success = false;
            result.Errors.Add($"Upgrade failed: {ex.Message}");

            // Try to restore original file if processing failed
            TryRestoreOriginalFile(filePath, inputDirectory, outputDirectory);
        }

        return result;
    }

    /// <summary>
    /// Loads and analyzes an SSIS document, performing encoding fixes and version detection.
    /// </summary>
    /// <param name="filePath">Path to the DTSX file.</param>
    /// <param name="inputDirectory">Path to the input directory (for fallback copy on error).</param>
    /// <param name="outputDirectory">Path to the output directory.</param>
    /// <param name="result">Result object to track encoding fixes and other issues.</param>
    /// <param name="document">Output: The loaded XDocument.</param>
    /// <param name="needsUpgrade">Output: Whether the document needs version upgrade.</param>
    /// <returns>True if document was successfully loaded, false if XML is invalid (file passed through as-is).</returns>
    private bool TryLoadAndAnalyzeDocument(
        string filePath,
        string inputDirectory,
        string outputDirectory,
        SsisVersionUpgradeResult result,
        out XDocument? document,
        out bool needsUpgrade
    )
    {
        document = null;
        needsUpgrade = false;

        // Fix encoding issues first
        bool encodingFixed = packageUpgrader.TryFixEncodingIssues(filePath, result, logger);

        // Load XML document
        if (!TryLoadXmlDocument(filePath, result, out document))
        {
            // For invalid XML, restore the original file from input to prevent corruption
            if (encodingFixed)
            {
                TryRestoreOriginalFile(filePath, inputDirectory, outputDirectory);
            }
            return false;
        }

        // This runs before DetectVersion so that detection sees the converted attribute form.
        bool pipelinePropertiesConverted = SsisPackageUpgrader.ConvertOldFormatPropertiesToAttributes(document!, result, logger);

        // Detect current version
        var versionInfo = SsisPackageUpgrader.DetectVersion(document!);
        result.OriginalVersionInfo = versionInfo;

        // Encoding fixes and converted pipeline properties also force an upgrade pass.
        needsUpgrade = versionInfo.NeedsUpgrade
            || encodingFixed
            || pipelinePropertiesConverted;
        return true;
    }

    /// <summary>
    /// Attempts to load an XML document from the specified file path.
    /// </summary>
    /// <param name="filePath">Path to the XML file.</param>
    /// <param name="result">Result object to track errors.</param>
    /// <param name="document">Output: The loaded XDocument if successful.</param>
    /// <returns>True if document was loaded successfully, false if XML is invalid.</returns>
    private bool TryLoadXmlDocument(
        string filePath,
        SsisVersionUpgradeResult result,
        out XDocument? document
    )
    {
        document = null;

        // Only XmlException is caught here; I/O errors go up to PrepareFileForMigration, which
        // marks the file failed and restores it.
        try
        {
            // PreserveWhitespace keeps the original text layout so that rewritten packages differ
            // from the source as little as possible.
            document = XDocument.Load(filePath, LoadOptions.PreserveWhitespace);
            return true;
        }
        catch (XmlException xmlEx)
        {
            logger?.LogError(
                xmlEx,
                "SSIS Version Upgrade: Skipping file with invalid XML: {FilePath} - {Message}",
                filePath,
                xmlEx.Message
            );

            result.Warnings.Add($"File contains invalid XML and will be passed through without upgrade: {xmlEx.Message}");
            result.Success = false;
            result.UpgradePerformed = false;
            return false;
        }
    }

    /// <summary>
    /// Attempts to restore the original file from the input directory to the output directory.
    /// </summary>
    /// <param name="outputFilePath">Path to the file in the output directory that needs to be restored.</param>
    /// <param name="inputDirectory">Path to the input directory.</param>
    /// <param name="outputDirectory">Path to the output directory.</param>
    private void TryRestoreOriginalFile(
        string outputFilePath,
        string inputDirectory,
        string outputDirectory
    )
    {
        try
        {
            // Calculate the relative path from output directory to the file
            var relativePath = fileSystemService.GetRelativePath(outputDirectory, outputFilePath);
            var originalInputFile = fileSystemService.PathCombine(inputDirectory, relativePath);

            // If no input file matches, the output file is left as it is and nothing is logged.
            if (fileSystemService.FileExists(originalInputFile))
            {
                // Copy the original file back, overwriting any corrupted file
                fileSystemService.FileCopy(originalInputFile, outputFilePath, overwrite: true);
                logger?.LogWarning(
                    "SSIS Version Upgrade: Restored original file after failed upgrade: {FilePath}",
                    outputFilePath
                );
            }
        }
        catch (Exception restoreEx)
        {
            logger?.LogError(
                restoreEx,
                "SSIS Version Upgrade: Failed to restore original file: {FilePath}",
                outputFilePath
            );
        }
    }

    /// <summary>
    /// Writes an upgraded XDocument back to a file, preserving formatting where possible.
    /// </summary>
    /// <param name="filePath">Path to the output file.</param>
    /// <param name="document">The XDocument to write.</param>
    private void WriteUpgradedDocument(string filePath, XDocument document)
    {
        var settings = new XmlWriterSettings
        {
            Indent = true,
            NewLineOnAttributes = false,
            OmitXmlDeclaration = false,
            Encoding = new UTF8Encoding(false), // UTF-8 without BOM
        };

        using (var textWriter = fileSystemService.CreateFileWriter(filePath))
        using (var xmlWriter = XmlWriter.Create(textWriter, settings))
        {
            document.WriteTo(xmlWriter);
        }
    }

    /// <summary>
    /// Copies an entire directory tree from source to destination, preserving structure.
    /// </summary>
    /// <param name="sourceDir">Source directory path.</param>
    /// <param name="destDir">Destination directory path.</param>
    private void CopyDirectoryTree(string sourceDir, string destDir)
    {
        // The output is emptied on every run, so files left from an earlier run never mix into
        // this one.
        if (fileSystemService.DirectoryExists(destDir))
        {
            fileSystemService.DeleteDirectory(destDir, recursive: true);
        }

        fileSystemService.CreateDirectory(destDir);
        CopyRelevantFiles(sourceDir, destDir);

        logger?.LogInformation("SSIS Version Upgrade: Copied directory tree to: {Directory}", destDir);
    }

    /// <summary>
    /// Copies only SSIS-relevant files and the database ingestion config from directory preserving structure.
    /// Recursively copies subdirectories, removing those that end up empty.
    /// Excludes *_upgraded and UpgradedPackages directories.
    /// </summary>
    /// <param name="sourceDir">Source directory path.</param>
    /// <param name="destDir">Destination directory path.</param>
    private void CopyRelevantFiles(string sourceDir, string destDir)
    {
        // Copy relevant files in current directory
        foreach (string filePath in fileSystemService.GetFiles(sourceDir))
        {
            string name = fileSystemService.GetFileName(filePath);
            if (
                !string.Equals(name, "database-ingestion-config.json", StringComparison.OrdinalIgnoreCase)
                && !RelevantSsisExtensions.Contains(Path.GetExtension(filePath))
            )
            {
                continue;
            }

            string destFilePath = fileSystemService.PathCombine(destDir, name);
            // overwrite is false because the destination was just emptied; a name collision here
            // throws and fails the whole preparation.
            fileSystemService.FileCopy(filePath, destFilePath, overwrite: false);
        }

        foreach (string subDirPath in fileSystemService.GetDirectories(sourceDir))
        {
            string subDirName = fileSystemService.GetFileName(subDirPath);

            // Skip directories that hold upgraded outputs
            if (
                subDirName.EndsWith(UpgradedDirSuffix, StringComparison.OrdinalIgnoreCase)
                || subDirName.Equals(UpgradedPackagesDirName, StringComparison.OrdinalIgnoreCase)
            )
            {
                continue;
            }

            string destSubDirPath = fileSystemService.PathCombine(destDir, subDirName);
            fileSystemService.CreateDirectory(destSubDirPath);

            // Recursively copy relevant files from subdirectory
            CopyRelevantFiles(subDirPath, destSubDirPath);

            // Remove subdirectory if it ended up empty (no relevant files were copied anywhere in its tree)
            RemoveIfEmpty(destSubDirPath);
        }
    }

    /// <summary>
    /// Removes a directory only if it contains no files or subdirectories.
    /// </summary>
    /// <param name="directory">Directory path to check and potentially remove.</param>
    private void RemoveIfEmpty(string directory)
    {
        bool hasFiles = fileSystemService.GetFiles(directory).Any();
        bool hasSubDirs = fileSystemService.GetDirectories(directory).Any();

        if (!hasFiles && !hasSubDirs)
        {
            // A non-recursive delete works only on an empty directory, which the two checks above
            // make sure of.
            fileSystemService.DeleteDirectory(directory, recursive: false);
        }
    }

    /// <summary>
    /// Recursively finds all .dtsx files in a directory.
    /// </summary>
    /// <param name="directory">Directory to search.</param>
    /// <returns>List of full paths to .dtsx files.</returns>
    private List<string> FindDtsxFiles(string directory)
    {
        var result = new List<string>();

        try
        {
            result.AddRange(fileSystemService.GetFiles(directory, $"*{DtsxExtension}", CaseInsensitiveMatch));

            foreach (var subDir in fileSystemService.GetDirectories(directory))
            {
                var dirName = fileSystemService.GetFileName(subDir);

                // Skip upgraded output directories so previously generated packages
                // are not treated as new work.
                if (
                    dirName.EndsWith(UpgradedDirSuffix, StringComparison.OrdinalIgnoreCase)
                    || dirName.Equals(UpgradedPackagesDirName, StringComparison.OrdinalIgnoreCase)
                )
                {
                    continue;
                }

                result.AddRange(FindDtsxFiles(subDir));
            }
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "SSIS Version Upgrade: Error searching for DTSX files in: {Directory}", directory);
        }

        return result;
    }
}
