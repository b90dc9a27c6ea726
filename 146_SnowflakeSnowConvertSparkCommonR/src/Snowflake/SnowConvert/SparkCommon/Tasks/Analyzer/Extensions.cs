/*
 * Holds file extensions, each stored with its leading dot.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;

public static class Extensions
{
    public const string Scala = ".scala";
    public const string Java = ".java";
    public const string Ipynb = ".ipynb";
    public const string Dbc = ".dbc";
    public const string Py = ".py";
    public const string Sql = ".sql";
    public const string Hql = ".hql";
    public const string Mf = ".mf";
    /// <summary>
    /// Unlike the others, this value is the wildcard pattern ".*", not a literal extension.
    /// </summary>
    public const string Other = ".*";
    public const string DbxSql = ".dbxsql";
}
