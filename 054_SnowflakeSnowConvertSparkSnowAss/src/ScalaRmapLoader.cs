/*
 * Supplies the RMapLoader base with five embedded rmap resource names, one each for functions,
 * DataFrame, Column, SparkSession and other APIs.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.Rmap;
using System.Collections.Generic;
using System.Reflection;

namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    public class ScalaRmapLoader : RMapLoader
    {
        protected override IEnumerable<string> Sources => new List<string>()
        {
            "ReportsData.GenericScanner.rmap.rmaps.Function.rmap",
            "ReportsData.GenericScanner.rmap.rmaps.Dataframe.rmap",
            "ReportsData.GenericScanner.rmap.rmaps.Column.rmap",
            "ReportsData.GenericScanner.rmap.rmaps.SparkSession.rmap",
            "ReportsData.GenericScanner.rmap.rmaps.Other.rmap",
        };

        /// <summary>
        /// GetType() gives the runtime type, so a subclass declared in another assembly would make
        /// the base look for these resources there.
        /// </summary>
        protected override Assembly GetAssembly()
        {
            return GetType().Assembly;
        }
    }
}
