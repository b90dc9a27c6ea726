/*
 * Finds every .ispac file under a directory tree, matched case-insensitively, and unzips each one
 * into a sibling folder named after the file without its extension. A file whose target folder
 * already exists is skipped rather than overwritten. Archive, I/O, access and format errors are
 * caught per file, logged as warnings and counted as failures after any partial output is removed.
 * The counts come back as an ExtractionSummary, so one bad archive does not stop the rest.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using System.IO;
using System.IO.Compression;

public static class IspacExtractor
{
    private static readonly EnumerationOptions enumerationOptions = new()
    {
        MatchCasing = MatchCasing.CaseInsensitive,
        RecurseSubdirectories = true
    };

    /// <summary>
    /// When ExtractIspacFiles returns, each found file has been counted in exactly one of the other
    /// three fields.
    /// </summary>
    public record ExtractionSummary(int FilesFound, int FilesExtracted, int FilesSkipped, int FilesFailed);

    /// <summary>
    /// Extracts all .ispac files found in the given directory and its subdirectories.
    /// </summary>
    /// <param name="directoryPath">The root directory to search for .ispac files.</param>
    /// <param name="logger">Logger for diagnostic output.</param>
    /// <param name="fsService">File system service (defaults to real file system).</param>
    /// <returns>A summary of the extraction operation.</returns>
    public static ExtractionSummary ExtractIspacFiles(
        string directoryPath,
        ILogger logger,
        IFileSystemService? fsService = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(directoryPath);
        ArgumentNullException.ThrowIfNull(logger);

        // Without an injected service the real file system is used, and ZipFile.ExtractToDirectory
        // below always writes to the real disk either way.
        fsService ??= new FileSystemService();

        var ispacFiles = fsService.GetFiles(directoryPath, "*.ispac", enumerationOptions);
        var filesFound = ispacFiles.Length;
        var filesExtracted = 0;
        var filesSkipped = 0;
        var filesFailed = 0;

        foreach (var ispacFile in ispacFiles)
        {
            var ispacFileName = fsService.GetFileNameWithoutExtension(ispacFile);
            var parentDirectory = fsService.GetParentDirectory(ispacFile);
            // For example, C:\pkgs\Sales.ispac extracts into C:\pkgs\Sales.
            var targetDirectory = Path.Combine(parentDirectory, ispacFileName);

            try
            {
                // An existing folder is left untouched and counted as skipped, so running this
                // again does not extract the same archive twice.
                if (fsService.DirectoryExists(targetDirectory))
                {
                    logger.LogInformation(
                        "ISPAC extraction: Target directory already exists, skipping: {targetDirectory}",
                        targetDirectory);
                    filesSkipped++;
                    continue;
                }

                ZipFile.ExtractToDirectory(ispacFile, targetDirectory);
                logger.LogInformation(
                    "ISPAC extraction: Successfully extracted {ispacFile} to {targetDirectory}",
                    ispacFile, targetDirectory);
                filesExtracted++;
            }
            catch (InvalidDataException ex)
            {
                // A partial extraction is removed. The archive is counted as failed.
                CleanupPartialExtraction(fsService, targetDirectory, logger);
                logger.LogWarning(
                    "ISPAC extraction: File appears to be corrupt or not a valid ZIP archive, skipping: {ispacFile}. Error: {errorMessage}",
                    ispacFile, ex.Message);
                filesFailed++;
            }
            catch (IOException ex)
            {
                // Cleanup runs in every failure branch, so a half-written folder does not make a
                // later run skip this archive as if it had already been extracted.
                CleanupPartialExtraction(fsService, targetDirectory, logger);
                logger.LogWarning(
                    "ISPAC extraction: I/O error extracting {ispacFile}, skipping. Error: {errorMessage}",
                    ispacFile, ex.Message);
                filesFailed++;
            }
            catch (UnauthorizedAccessException ex)
            {
                CleanupPartialExtraction(fsService, targetDirectory, logger);
                logger.LogWarning(
                    "ISPAC extraction: Access denied extracting {ispacFile}. " +
                    "If the file is password-protected, please extract it manually. Error: {errorMessage}",
                    ispacFile, ex.Message);
                filesFailed++;
            }
            catch (NotSupportedException ex)
            {
                CleanupPartialExtraction(fsService, targetDirectory, logger);
                logger.LogWarning(
                    "ISPAC extraction: Unsupported archive format for {ispacFile}. " +
                    "If the file is password-protected, please extract it manually. Error: {errorMessage}",
                    ispacFile, ex.Message);
                filesFailed++;
            }
        }

        return new ExtractionSummary(filesFound, filesExtracted, filesSkipped, filesFailed);
    }

    /// <summary>
    /// Deletes the target folder and its contents if the folder exists, and does nothing otherwise,
    /// so it is harmless when extraction failed before creating anything.
    /// </summary>
    private static void CleanupPartialExtraction(IFileSystemService fsService, string targetDirectory, ILogger logger)
    {
        if (fsService.DirectoryExists(targetDirectory))
        {
            fsService.DeleteDirectory(targetDirectory, true);
            logger.LogDebug(
                "ISPAC extraction: Cleaned up partially-extracted directory {targetDirectory}",
                targetDirectory);
        }
    }
}
