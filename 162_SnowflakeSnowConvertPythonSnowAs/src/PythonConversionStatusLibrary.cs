/*
 * Supplies the conversion-status base class with one embedded CSV resource name and the assembly
 * that holds it.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using System.Reflection;

namespace Snowflake.SnowConvert.PythonSnow.Assessment
{
    public class PythonConversionStatusLibrary : ConversionStatusBase
    {
        public override string[] GetResourceFileNames()
        {
            return new string[] { "Snowflake.SnowConvert.PythonSnow.Assessment.Assets.ConversionCatalog.ConversionStatusLibraries.csv" };
        }

        protected override Assembly GetAssembly()
        {
            // GetType() uses the runtime type, so a subclass in another assembly would return that
            // assembly instead.
            return GetType().Assembly;
        }   
    }
}
