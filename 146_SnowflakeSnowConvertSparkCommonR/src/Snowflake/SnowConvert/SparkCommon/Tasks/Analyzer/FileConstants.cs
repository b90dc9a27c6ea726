/*
 * Holds names for file kinds plus a Total label. Casing varies, and DatabricksArchive is the
 * lower-case "dbc", the same text as the Dbc extension without its dot.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;

public static class FileConstants
{
    public const string Scala = "Scala";
    public const string Java = "Java";
    public const string JupyterNotebook = "Jupyter notebook";
    public const string DatabricksArchive = "dbc";
    public const string Python = "Python";
    public const string DatabricksNotebook = "Databricks notebook";
    public const string Sql = "Sql";
    public const string HiveSql = "HiveSql";
    public const string Other = "Other";
    public const string Total = "Total";
}
