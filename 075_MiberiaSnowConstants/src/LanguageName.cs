/*
 * Holds language names as mixed-case strings, each equal to its member name; the casing is
 * irregular (DB2, RedShift, PostgreSQL), so exact comparisons must copy it.
 */
namespace Miberia.Snow.Constants;

public static class LanguageName
{
    public const string Ansi = "Ansi";
    public const string AzureSynapse = "AzureSynapse";
    public const string BigQuery = "BigQuery";
    public const string DB2 = "DB2";
    public const string Databricks = "Databricks";
    public const string Greenplum = "Greenplum";
    public const string Hive = "Hive";
    public const string Netezza = "Netezza";
    /// <summary>
    /// Oracle has no contract class beside the others in Contracts; its names are in
    /// OraContractNames under the Ora namespace.
    /// </summary>
    public const string Oracle = "Oracle";
    public const string PostgreSQL = "PostgreSQL";
    public const string RedShift = "RedShift";
    public const string Spark = "Spark";
    public const string SSIS = "SSIS";
    public const string InformaticaPowerCenter = "InformaticaPowerCenter";
    public const string Sybase = "Sybase";
    public const string Teradata = "Teradata";
    public const string Transact = "Transact";
    public const string Vertica = "Vertica";
    public const string Calcite = "Calcite";
    public const string Druid = "Druid";
    public const string Snowflake = "Snowflake";
}
