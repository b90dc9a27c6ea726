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
    // The ETL and Power BI parts (023, 093, 209) also name these: an unknown dialect, the PowerCenter
    // short name, Pig, SQL Server, and the M-language (Power Query) source.
    Unknown = 21,
    InformaticaPc = 22,
    Pig = 23,
    SqlServer = 24,
    MLanguage = 25,
    // The SQL engine's TaskManager (120) names the ETL run kinds: ETL replatform, CP4D ETL and Databricks ETL.
    Etl = 31,
    Cp4DEtl = 32,
    DatabricksEtl = 33,
}
