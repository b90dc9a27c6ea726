/*
 * Holds the single Spark type solver, built over the Spark type analyzer singleton.
 */
using Miberia.AnsiSql.SymbolTable;
using AnsiSql = Miberia.AnsiSql;

namespace Miberia.Spark.SymbolTable
{
    public class SparkTypeSolver : Hv.SymbolTable.HvTypeSolver
    {
        /// <summary>
        /// Private, so Instance holds the only instance.
        /// </summary>
        private SparkTypeSolver() : base(SparkTypeAnalyzer.Instance) { }
        private static SparkTypeSolver instance = new SparkTypeSolver();
        public static SparkTypeSolver Instance { get { return instance; } }
    }
}
