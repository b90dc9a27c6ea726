/*
 * Other is 0 and the default; base members run to HqlNotebook at 15, aliases share their target's
 * value, and later members continue from 16.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
public enum Technology
{
    Other,
    Scala,
    ScalaDbxNotebook,
    ScalaDbx,
    Python,
    PythonDbxNotebook,
    PythonDbx,
    Sql,
    SqlDbxNotebook,
    SqlDbx,
    JupyterNotebook,
    Dbc,
    Java,
    Hql,
    HqlDbx,
    HqlNotebook,

    // The names the report calculators (146) and the file analyzer use.
    Others = Other,
    DatabricksArchive = Dbc,
    DBC = Dbc,
    ScalaNotebook = ScalaDbxNotebook,
    ScalaNotebookExported = ScalaDbx,
    DatabricksScalaNotebook = ScalaDbxNotebook,
    PythonNotebook = PythonDbxNotebook,
    PythonNotebookExported = PythonDbx,
    DatabricksPythonNotebook = PythonDbxNotebook,
    SqlNotebook = SqlDbxNotebook,
    SqlNotebookExported = SqlDbx,
    HiveSql = Hql,
    /// <summary>
    /// Set to HqlNotebook + 1, which is 16; without it, this member would follow the alias HiveSql
    /// (13), take 14 and collide with HqlDbx.
    /// </summary>
    ScalaJupyterNotebook = HqlNotebook + 1,
    /// <summary>
    /// PySpark, Pyspark and PYSPARK are distinct values 17, 18 and 19, not aliases.
    /// </summary>
    PySpark,
    Pyspark,
    PYSPARK,
    ScalaSpark,
    SparkSql,
    PythonSparkSql,
    PythonSparkSqlNotebook,
    SparkSqlNotebook,
    CSHARP,
    DBCSQL,
    Lib,
    R,
    Yaml,
    Json,
}
