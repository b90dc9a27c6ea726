namespace Snowflake.DataMigrator.Core.FileTransferServices;

/// <summary>
/// Uploads local data files to the stage the COPY INTO reads from.
/// </summary>
public interface IFileTransferService
{
    /// <summary>
    /// Uploads the files of <paramref name="folderPath"/> that match <paramref name="filePattern"/>
    /// (all .parquet files when null) to <paramref name="destinationPath"/>.
    /// </summary>
    Task TransferFolderAsync(string folderPath, string destinationPath, string? filePattern = null, bool removeLocalAfterTransfer = true);
}
