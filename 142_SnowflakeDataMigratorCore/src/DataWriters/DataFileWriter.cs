/*
 * Provides the shared write path for data file formats. CreateDataFileAsync creates a folder for
 * the table under the configured application folder, names the file, hands the rows to the
 * subclass's WriteDataAsync and returns the full path. Subclasses supply only the extension and
 * the actual writing. A failure at any of these steps is logged with the batch, table and schema,
 * then rethrown as DataFileWriterException, so callers see one exception type whatever the format.
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

namespace Snowflake.DataMigrator.Core.DataWriters
{
    public abstract class DataFileWriter<TFileSystem> : IDataFileWriter
        where TFileSystem : IFileSystemService
    {
        private readonly IMigrationConfigurationProvider migrationConfigurationProvider;

        private readonly ILogger logger;
        /// <summary>
        /// Used without a leading dot, both when building the file name and in the wrapped error
        /// message.
        /// </summary>
        protected abstract string FileExtension { get; }

        protected abstract Task WriteDataAsync(
            string filePath,
            List<Dictionary<string, object>> tableRows,
            TableMetadata tableMetadata);

        protected DataFileWriter(
            TFileSystem fileSystemService,
            IMigrationConfigurationProvider migrationConfigurationProvider,
            ILogger logger)
        {
            FileSystemService = fileSystemService;
            this.logger = logger;
            this.migrationConfigurationProvider = migrationConfigurationProvider;
        }
        protected TFileSystem FileSystemService { get; }

        public async Task<string> CreateDataFileAsync(
            List<Dictionary<string, object>> tableRows,
            TableMetadata tableMetadata,
            long? batchId = null)
        {
            try
            {
                // The directory is created on every call. Because this runs inside the try, a
                // failure to create it is also logged and wrapped.
                var unloadedDataDirectoryPath = CreateUnloadedDataDirectory(tableMetadata);
                var fileName = GetFileName(tableMetadata, batchId);
                var tableFilePath = FileSystemService.JoinPaths(unloadedDataDirectoryPath, fileName);

                await WriteDataAsync(tableFilePath, tableRows, tableMetadata);

                return tableFilePath;
            }
            catch (Exception ex)
            {
                logger.LogError(
                    "An error occurred while writing a data file for batch {batchId} of table {tableName} from schema {schemaName}: {error}",
                    batchId, tableMetadata.Name, tableMetadata.Schema, ex.Message);
                throw new DataFileWriterException($"Failed to write data to {FileExtension} format", ex);
            }
        }

        private string CreateUnloadedDataDirectory(TableMetadata tableMetadata)
        {
            string applicationFolderPath = migrationConfigurationProvider.GetApplicationFolderPath();
            var unloadedDataDirectoryPath = FileSystemService.JoinPaths(applicationFolderPath, tableMetadata.Schema, tableMetadata.Name);
            FileSystemService.CreateDirectory(unloadedDataDirectoryPath);
            return unloadedDataDirectoryPath;
        }

        /// <summary>
        /// Example: table Orders with extension parquet gives Orders.parquet when batchId is null
        /// and Orders_3.parquet for batch 3. Two calls with the same table and batch produce the
        /// same path.
        /// </summary>
        private string GetFileName(TableMetadata tableMetadata, long? batchId)
        {
            if (!batchId.HasValue)
            {
                return $"{tableMetadata.Name}.{FileExtension}";
            }

            return $"{tableMetadata.Name}_{batchId}.{FileExtension}";
        }
    }
}
