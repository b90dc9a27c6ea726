using Microsoft.Extensions.DependencyInjection;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

namespace Snowflake.DataMigrator.Core.FileTransferServices;

/// <summary>
/// Service for transferring local files to the Snowflake internal stage using the PUT command.
/// </summary>
public class SnowflakeStageFileTransferService(
    [FromKeyedServices("snowflake")] IDbExecutor dbExecutor,
    IFileSystemService fileSystemService)
    : IFileTransferService
{
    private readonly string _successResultFromPutCommand = "UPLOADED";

    public async Task TransferFolderAsync(string folderPath, string destinationPath, string? filePattern = null, bool removeLocalAfterTransfer = true)
    {
        if (!fileSystemService.DirectoryExists(folderPath))
        {
            throw new DirectoryNotFoundException($"Directory not found: {folderPath}");
        }

        var sourcePath = FormatPath(folderPath);

        // Without a pattern only .parquet files in the folder are uploaded.
        var fileNamePattern = filePattern is null ? $"{sourcePath}/*.parquet" : $"{sourcePath}/{filePattern}";

        // OVERWRITE=TRUE replaces stage files of the same name, so a rerun of a table replaces
        // earlier uploads.
        var putCommand = $"PUT '{fileNamePattern}' @~/{destinationPath}/ AUTO_COMPRESS=TRUE OVERWRITE=TRUE";

        // Execute PUT command to transfer local files to Snowflake internal stage
        var putResponse = await dbExecutor.ExecuteQuery(putCommand);
        var putResult = new List<SnowflakePutResponseDto>();

        // Map Snowflake PUT command results to PutResult objects for validation
        putResult.AddRange(putResponse.Select(r => new SnowflakePutResponseDto
        {
            SourceFileName = r["SourceFileName"]?.ToString() ?? string.Empty,
            DestinationFileName = r["DestinationFileName"]?.ToString() ?? string.Empty,
            SourceFileSize = r["SourceFileSize"] is not null ? Convert.ToInt64(r["SourceFileSize"]) : 0,
            DestinationFileSize = r["DestinationFileSize"] is not null ? Convert.ToInt64(r["DestinationFileSize"]) : 0,
            SourceCompressionType = r["SourceCompressionType"]?.ToString() ?? string.Empty,
            DestinationCompressionType = r["DestinationCompressionType"]?.ToString() ?? string.Empty,
            ResultStatus = r["ResultStatus"]?.ToString() ?? string.Empty,
            ErrorDetails = r["ErrorDetails"]?.ToString()
        }));

        // Local files are no longer needed after upload to stage
        if (removeLocalAfterTransfer)
        {
            // Deletion happens before the status check, so files are removed even when the upload
            // of some of them failed.
            putResult.ForEach(response => fileSystemService.DeleteFile(Path.Combine(folderPath, response.SourceFileName)));
        }

        // Validate PUT command succeeded - fail fast to prevent COPY INTO with missing files
        if (putResult.Any(r => r.ResultStatus != _successResultFromPutCommand))
        {
            // Only the first error detail is reported; if no row carries details the message ends
            // empty.
            var errorMessages = putResult.FirstOrDefault(r => r.ErrorDetails != null)?.ErrorDetails;

            throw new Exception($"PUT command failed. Error: {errorMessages}");
        }
    }

    private static string FormatPath(string path)
    {
        // Normalize to forward slashes so file URLs are valid on Windows as well.
        var normalizedPath = path.Replace(@"\", "/");

        // Windows paths already start with a drive letter, so only two slashes are added; other
        // platforms get three.
        return Environment.OSVersion.Platform == PlatformID.Win32NT ? $"file://{normalizedPath}"
            : $"file:///{normalizedPath}";
    }
}
