/*
 * Holds the single Spark type analyzer, which keeps every behaviour of the Hv analyzer.
 */
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Spark.SymbolTable
{
    public class SparkTypeAnalyzer : Hv.SymbolTable.HvTypeAnalyzer
    {
        /// <summary>
        /// Protected, so instances come from Instance or from derived classes.
        /// </summary>
        protected SparkTypeAnalyzer() { }
        private static SparkTypeAnalyzer instance = new SparkTypeAnalyzer();
        public static SparkTypeAnalyzer Instance { get { return instance; } }
    }
}
