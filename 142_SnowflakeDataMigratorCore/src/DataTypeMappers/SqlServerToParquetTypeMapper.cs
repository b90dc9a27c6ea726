/*
 * Translates a SQL Server column type name into the CLR type that holds its values before they are
 * written to Parquet, so a Parquet writer can build a typed field for each column. The name is
 * lower-cased and matched against a fixed table. Any name not in the table raises
 * NotSupportedException.
 */
namespace Snowflake.DataMigrator.Core.DataTypeMappers;

public class SqlServerToParquetTypeMapper : IDataTypeMapper
{
    public Type MapType(string sourceType)
    {
        return MapSqlTypeToParquet(sourceType);
    }

    /// <summary>
    /// Maps SQL Server data types to C# types that can be safely serialized to Parquet.
    /// </summary>
    private static Type MapSqlTypeToParquet(string sqlType)
    {
        // Only bare type names match. A name with a length or precision, such as "varchar(50)",
        // falls through to the default arm and throws. A null name throws before the switch is
        // reached.
        return sqlType.ToLower() switch
        {
            "bit" => typeof(bool),
            "tinyint" => typeof(byte),
            "int" => typeof(int),
            "bigint" => typeof(long),
            "smallint" => typeof(short),
            "float" => typeof(double),
            "decimal" or "numeric" or "money" or "smallmoney" => typeof(decimal),
            "real" => typeof(float),

            // "date" columns are written as a `DateTimeDataField` in SqlServerParquetDataFileWriter
            "datetime" or "smalldatetime" or "datetimeoffset" or "datetime2" => typeof(DateTime),
            "date" => typeof(DateOnly),
            "time" => typeof(TimeSpan),

            "xml" or "varchar" or "sysname" or "nvarchar" or "ntext" or "nchar" or "text" or "char" => typeof(string),

            "binary" or "image" or "varbinary" or "timestamp" => typeof(byte[]),
            "sql_variant" => typeof(string),
            "geography" => typeof(string),
            "geometry" => typeof(string),
            "uniqueidentifier" => typeof(Guid),
            _ => throw new NotSupportedException($"The SQL data type '{sqlType}' is not supported.")
        };
    }
}
