namespace Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

/// <summary>
/// Csv through Avro are the formats SparkCommon handles; Xml, Jdbc and Hive fall outside it.
/// </summary>
public enum ReaderWriterFormat
{
    // Base enums for SparkCommon
    Csv,
    Json,
    Orc,
    Parquet,
    Text,
    TextFile,
    Avro,
    // Enums that does not apply for SparkCommon
    Xml,
    Jdbc,
    Hive,
    /// <summary>
    /// Marks a format that could not be identified.
    /// </summary>
    Undefined,
    CSV = Csv,
    JSON = Json,
    ORC = Orc,
    PARQUET = Parquet,
    TEXT = Text,
    AVRO = Avro,
    XML = Xml,
    JDBC = Jdbc,
    Unknown = Undefined,
    UNKNOWN = Undefined,
    // An ODBC connection, whose URL 111's PyFuncCallCollector records without its query string.
    ODBC,
    // An HTTP API source, whose URL 022's SclSimpleExprCollector records without its query string.
    APIHttp,
    // Formats 111's reader/writer replacers name: format("snowflake"), Spark's raw_orc and a HYPERTABLE writer format.
    Snowflake,
    Raw_orc,
    HYPERTABLE
}
