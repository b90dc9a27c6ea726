/*
 * Holds three lowercase const strings; callers embed the values at compile time, so changes need
 * rebuilds.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
public static class ApiConstants
{
    public const string Pyspark = "pyspark";
    
    public const string Pandas = "pandas";

    public const string ThirdParty = "thirdparty";
}
