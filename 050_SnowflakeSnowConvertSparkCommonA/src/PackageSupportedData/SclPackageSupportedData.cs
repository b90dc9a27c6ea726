/*
 * Passes a fixed, static list of three package prefixes to the base PackageSupportedData; every
 * instance shares that same list.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.ExtractSqlAssessment;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.PackageSupportedData
{
    public class SclPackageSupportedData : PackageSupportedData
    {
        private static List<string> supportedPackages = new()
            { "org.apache.spark", "com.snowflake.snowpark", "com.snowflake.telemetry" };

        public SclPackageSupportedData():base(supportedPackages) { }
    }
}
