/*
 * Builds the report folder path rootPath/Reports/PythonSnowConvert/SnowConvertReports with the
 * platform's separator.
 */
namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class SnowConvertApiUtils
{
    public const string ReportsFolderName = "SnowConvertReports";

    public static string GetSnowConvertFolderPath(string rootPath)
    {
        return Path.Combine(rootPath, "Reports", "PythonSnowConvert", ReportsFolderName);
    }
}
