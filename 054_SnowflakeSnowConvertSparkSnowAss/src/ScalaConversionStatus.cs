/*
 * Points the shared conversion-status base at one embedded CSV catalog. The resource name must
 * match a manifest resource in the assembly that GetAssembly returns.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using System.Reflection;

namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    public class ScalaConversionStatus : ConversionStatusBase
    {
        public override string[] GetResourceFileNames() => new string[]
        {
            "Snowflake.SnowConvert.SparkSnow.Assessment.Assets.ConversionCatalog.ConversionStatusSclSpark.csv"
        };
        protected override Assembly GetAssembly()
        {
            return GetType().Assembly;
        }
    }
}
