namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
/// <summary>
/// Other is the default value; the numeric values follow declaration order, so inserting a member
/// shifts every value after it.
/// </summary>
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
}
