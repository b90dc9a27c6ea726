/*
 * Writes a batch of table rows as a Parquet file. It builds a Parquet schema with one field per
 * column, in the order of the table's column list, then passes the schema, path and rows to the
 * Parquet file system service. SQL Server date columns get a date-only DateTimeDataField from a
 * factory table. Every other column becomes a plain DataField typed by the column's CLR type.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Parquet.Schema;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

namespace Snowflake.DataMigrator.Core.DataWriters;

public sealed class SqlServerParquetDataFileWriter : DataFileWriter<IParquetFileSystemService>
{
    /// <summary>
    /// Keyed by the raw source type with the default case-sensitive comparer, so only an exact
    /// "date" is found here; any other spelling gets the plain DataField.
    /// </summary>
    private readonly Dictionary<string, Func<ColumnMetadataSqlServer, Field>> fieldFactories = new()
    {
        {
            "date", columnMetadata => new DateTimeDataField(columnMetadata.Name, DateTimeFormat.Date, isNullable: columnMetadata.IsNullable)
        }
    };

    public SqlServerParquetDataFileWriter(
        IParquetFileSystemService fileSystemService,
        IMigrationConfigurationProvider migrationConfigurationProvider,
        ILogger<SqlServerParquetDataFileWriter> logger)
        : base(fileSystemService, migrationConfigurationProvider, logger)
    {
    }

    protected override string FileExtension => "parquet";

    protected override async Task WriteDataAsync(
        string filePath,
        List<Dictionary<string, object>> tableRows,
        TableMetadata tableMetadata)
    {
        var parquetSchema = CreateParquetSchema(tableMetadata);

        await FileSystemService.WriteParquetFile(
            path: filePath,
            parquetSchema: parquetSchema,
            tableRows: tableRows);
    }

    private ParquetSchema CreateParquetSchema(TableMetadata tableMetadata)
    {
        var fields = new List<Field>();
        // The foreach casts each column to ColumnMetadataSqlServer, so any other column metadata
        // type throws InvalidCastException.
        foreach (ColumnMetadataSqlServer column in tableMetadata.Columns)
        {
            fields.Add(CreateField(column));
        }

        return new ParquetSchema(fields);
    }

    private Field CreateField(ColumnMetadataSqlServer columnMetadata)
    {
        if (!fieldFactories.TryGetValue(columnMetadata.SourceType, out var factory))
        {
            return new DataField(columnMetadata.Name, columnMetadata.ClrType, isNullable: columnMetadata.IsNullable);
        }

        return factory(columnMetadata);
    }
}
