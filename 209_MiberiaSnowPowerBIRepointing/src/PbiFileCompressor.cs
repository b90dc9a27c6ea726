using System.IO.Compression;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.PowerBIRepointing;

public class PbiFileCompressor : IRepointingFileHandler
{
    /// <summary>
    /// Lazy initialization for the instance
    /// </summary>
    private static readonly Lazy<PbiFileCompressor> LazyInstance = new(() =>
    {
        return new PbiFileCompressor();
    });

    /// <summary>
    /// Singleton instance of the PbiFileCompressor
    /// </summary>
    /// <remarks>
    /// This instance is thread-safe and lazy-initialized.
    /// </remarks>
    public static PbiFileCompressor Instance => LazyInstance.Value;

    /// <summary>
    /// Creates a ZIP file from the contents of a directory.
    /// </summary>
    /// <param name="directoryPath">The path of the directory whose contents will be included in the ZIP file.</param>
    /// <param name="zipFilePath">The path of the ZIP file to be created.</param>
    /// <param name="logger">Represents a type used to perform logging.</param>
    public void CreateZipFile(string directoryPath, string zipFilePath, ILogger logger)
    {
        try
        {
            // Delete existing file if it exists
            if (File.Exists(zipFilePath))
            {
                File.Delete(zipFilePath);
            }

            ZipFile.CreateFromDirectory(directoryPath, zipFilePath);
        }
        catch (Exception exception)
        {
            // Errors are logged and rethrown, so callers can tell from this method whether
            // the archive was written.
            logger.LogError(exception, "Error while compressing the file for PBIT final creation: {Message}", exception.Message);
            throw;
        }
    }
}
