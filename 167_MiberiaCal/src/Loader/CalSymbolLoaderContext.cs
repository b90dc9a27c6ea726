/*
 * Builds the Calcite symbol-loading context by passing the shared Calcite type solver and analyzer
 * singletons to the SQL base context.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Cal.SymbolTable;
using Miberia.Cal.SymbolTable.Interfaces;

namespace Miberia.Cal.Loader
{
	public class CalSymbolLoaderContext : SqlSymbolLoaderContext, ICalSymbolTableLoader
    {
        public CalSymbolLoaderContext(ExceptionHandler exceptionHandler) : base(CalTypeSolver.Instance, CalTypeAnalyzer.Instance, exceptionHandler)
        {
        }

        public CalSymbolLoaderContext() : base(CalTypeSolver.Instance, CalTypeAnalyzer.Instance, null)
        {
        }
        /// <summary>
        /// Hides the base property, so code holding the base type still sees the base property; the
        /// getter yields null when the stored loader is not an ICalScopeLoader.
        /// </summary>
        public new ICalScopeLoader SymbolTableLoader { get => base.SymbolTableLoader as ICalScopeLoader; set => base.SymbolTableLoader = value; }
    }
}
