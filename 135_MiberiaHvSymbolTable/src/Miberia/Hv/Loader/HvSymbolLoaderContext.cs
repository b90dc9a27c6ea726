/*
 * Loader context for Hive that runs the ANSI loader context with the Hive type solver and analyzer
 * singletons. The interface and the property below expose the stored table loader typed as a Hive
 * scope loader.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Hv.SymbolTable;
using Miberia.Hv.SymbolTable.Interfaces;

namespace Miberia.Hv.Loader
{
    public interface IHvSymbolTableLoader : ISymbolTableLoader
    {
        IHvScopeLoader SymbolTableLoader { get; set; }
    }

    public class HvSymbolLoaderContext : SqlSymbolLoaderContext, IHvSymbolTableLoader
    {
        protected HvSymbolLoaderContext(AnsiTypeSolver solver, SqlTypeAnalyzer typeAnalyzer, ExceptionHandler exceptionHandler) : base(solver, typeAnalyzer, exceptionHandler)
        {
        }

        public HvSymbolLoaderContext(ExceptionHandler exceptionHandler) : base(HvTypeSolver.Instance, HvTypeAnalyzer.Instance, exceptionHandler)
        {
        }

        /// <summary>
        /// Uses the Hive singletons and passes no exception handler.
        /// </summary>
        public HvSymbolLoaderContext() : base(HvTypeSolver.Instance, HvTypeAnalyzer.Instance, null)
        {
        }

        /// <summary>
        /// Hides the base property: the getter's as cast returns null when the stored loader is not
        /// an IHvScopeLoader, and the setter stores the value in the base property.
        /// </summary>
        public new IHvScopeLoader SymbolTableLoader
        {
            get => base.SymbolTableLoader as IHvScopeLoader;
            set => base.SymbolTableLoader = value;
        }
    }
}
