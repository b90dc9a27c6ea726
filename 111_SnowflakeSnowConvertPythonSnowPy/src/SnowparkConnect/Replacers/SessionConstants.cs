/*
 * Holds string names for SparkSession setup. There are fully qualified pyspark SparkSession and
 * Builder member names for comparing against symbol full names, plain function and parameter
 * names, and the snowpark_connect names.
 */
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers;

public static class SessionConstants
{
    public const string StartSessionKey = "start_session";
    /// <summary>
    /// ConfParamName and ConfVariableName share the value "conf" but stay separate, one naming a
    /// parameter and one a variable.
    /// </summary>
    public const string ConfParamName = "conf";
    public const string ConfVariableName = "conf";
    public const string ConfFunctionInit = "SparkConf()";
    public const string GetOrCreateFunctionName = "getOrCreate";
    public const string CreateFunctionName = "create";
    public const string SparkSessionPackageName = "SparkSession";
    /// <summary>
    /// Full names use the dotted module.Class.member form that resolved symbols report, as in the
    /// SqlEmbeddedCollector comparison.
    /// </summary>
    public const string SparkSessionPackageFullName = "pyspark.sql.session.SparkSession";
    public const string GetOrCreatePackageFullName = "pyspark.sql.session.SparkSession.Builder.getOrCreate";
    public const string CreatePackageFullName = "pyspark.sql.session.SparkSession.Builder.create";
    /// <summary>
    /// "builder" is the lowercase attribute on SparkSession. The Builder class methods follow under
    /// the capitalised name.
    /// </summary>
    public const string BuilderFullname = "pyspark.sql.session.SparkSession.builder";
    public const string AppNameFullName = "pyspark.sql.session.SparkSession.Builder.appName";
    public const string EnableHiveSupportFullName = "pyspark.sql.session.SparkSession.Builder.enableHiveSupport";
    public const string MasterFullName = "pyspark.sql.session.SparkSession.Builder.master";
    public const string ConfigFullName = "pyspark.sql.session.SparkSession.Builder.config";
    public const string GetSessionFunctionName = "get_session";
    /// <summary>
    /// These name the snowpark_connect module and its session setters, setAppName and setMaster.
    /// </summary>
    public const string SnowparkConnectName = "snowpark_connect";
    public const string SnowparkConnectSetAppName = "setAppName";
    public const string SnowparkConnectSetMaster = "setMaster";
}
