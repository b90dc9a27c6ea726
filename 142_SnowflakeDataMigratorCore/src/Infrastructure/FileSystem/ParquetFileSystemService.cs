using System.Diagnostics.CodeAnalysis;
using Parquet.Schema;
using Parquet;
using Parquet.Serialization;

namespace Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

[ExcludeFromCodeCoverage]
public class ParquetFileSystemService : FileSystemService, IParquetFileSystemService
{
    public async Task WriteParquetFile(string path, ParquetSchema parquetSchema,
        List<Dictionary<string, object?>> tableRows)
    {
        // Create truncates, so writing a shorter file over a longer one leaves no old
        // bytes at the end.
        var outputFileStream = File.Create(path);

        try
        {
            await ParquetSerializer.SerializeUntypedAsync(tableRows, parquetSchema, outputFileStream);
            // The explicit Close is repeated by the dispose in finally; disposing twice is
            // harmless.
            outputFileStream.Close();
        }
        finally
        {
            if (outputFileStream != null)
            {
                await outputFileStream.DisposeAsync();
            }
        }
    }
}
