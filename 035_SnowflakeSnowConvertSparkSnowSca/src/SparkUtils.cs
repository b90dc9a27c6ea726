using Snowflake.SnowConvert.Scala.SymbolTable;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow
{
    /// <summary>
    /// Class to for Spark util methods
    /// </summary>
    public static class SparkUtils
    {
        /// <summary>
        /// Method that says if is a spark function
        /// </summary>
        /// <param name="libraryName">The library to evaluate</param>
        public static bool IsSparkReference(string libraryName)
        {
            // Prefix match, so any symbol under the package, including nested packages, counts as
            // Spark.
            return !string.IsNullOrEmpty(libraryName) && SparkReferences.Any(r => libraryName.StartsWith(r));
        }

        /// <summary>
        /// A null symbol yields a null name, which the check reports as not Spark.
        /// </summary>
        public static bool IsSparkSymbol(ISclSymbol symbol)
        {
            return IsSparkReference(symbol?.FullName);
        }

        private static readonly IList<string> SparkReferences = new List<string>
        {
            "org.apache.spark",
        };
    }
}
