namespace Miberia.Snow.Common;

/// <summary>
/// Source dialects; the numbers are explicit so that stored values stay stable. NONE means no
/// language.
/// </summary>
public enum SourceLanguage
{
    Ansi = 0,
    AzureSynapse = 1,
    BigQuery = 2,
    DB2 = 3,
    Databricks = 4,
    Greenplum = 5,
    Hive = 6,
    Netezza = 7,
    Oracle = 8,
    PostgreSQL = 9,
    RedShift = 10,
    Spark = 11,
    SSIS = 12,
    Sybase = 13,
    Teradata = 14,
    Transact = 15,
    Snowflake = 16,
    Vertica = 17,
    Druid = 18,
    InformaticaPowerCenter = 19,
    NONE = 20,
}
