/*
 * Hands the Hv loader context the Spark type solver and analyzer singletons, and re-exposes its
 * scope loader under the Spark interface.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Hv.Loader;
using Miberia.Spark.SymbolTable;
using Miberia.Spark.SymbolTable.Interfaces;

namespace Miberia.Spark.Loader
{
    /// <summary>
    /// This context is used to load a symbol table from the DDL AST.
    /// </summary>
    public class SparkSymbolLoaderContext : HvSymbolLoaderContext, ISparkSymbolTableLoader
    {
        public SparkSymbolLoaderContext(ExceptionHandler exceptionHandler)
            : base(SparkTypeSolver.Instance, SparkTypeAnalyzer.Instance, exceptionHandler)
        { }
        /// <summary>
        /// Passes a null exception handler to the base constructor.
        /// </summary>
        public SparkSymbolLoaderContext()
            : base(SparkTypeSolver.Instance, SparkTypeAnalyzer.Instance, null)
        { }

        new public ISparkScopeLoader SymbolTableLoader
        {
            // The 'as' cast yields null when the stored loader does not implement
            // ISparkScopeLoader, rather than throwing.
            get { return base.SymbolTableLoader as ISparkScopeLoader; }
            set { base.SymbolTableLoader = value; }
        }
    }
}
