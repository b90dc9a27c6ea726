/*
 * Adds to the file system abstraction the ability to write rows as a Parquet file.
 */
using Parquet.Schema;

namespace Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

public interface IParquetFileSystemService : IFileSystemService
{
    Task WriteParquetFile(string path, ParquetSchema parquetSchema, List<Dictionary<string, object?>> tableRows);
}
