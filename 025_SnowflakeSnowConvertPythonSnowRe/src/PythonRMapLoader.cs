/*
 * Supplies the shared RMapLoader base with five dotted rmap resource names and the assembly they
 * are tied to, keeping the Python-specific parts to these two overrides.
 */
using System.Collections.Generic;
using System.Reflection;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Rmap;

namespace Snowflake.SnowConvert.PythonSnow.Reports
{
    public class PythonRmapLoader : SparkCommon.Assessment.Rmap.RMapLoader
    {
        protected override IEnumerable<string> Sources
        {
            // Each read of the property builds a new list, so no caller shares one instance.
            get => new List<string>() {
                           "ReportsData.GenericScanner.rmap.rmaps.Functions.rmap",
                           "ReportsData.GenericScanner.rmap.rmaps.DataFrame.rmap",
                           "ReportsData.GenericScanner.rmap.rmaps.Column.rmap",
                           "ReportsData.GenericScanner.rmap.rmaps.SparkSession.rmap",
                           "ReportsData.GenericScanner.rmap.rmaps.Others.rmap" };
        }

        protected override Assembly GetAssembly()
        {
            // GetType() gives the runtime type, so a subclass declared in another assembly would
            // return that assembly.
            return GetType().Assembly;
        }
    }
}
