/*
 * Adapts the shared SQL loader context to PostgreSQL by wiring in the PostgreSQL type solver, type
 * analyzer and symbol factory. Callers pick one of three constructors: supply only an exception
 * handler, supply nothing, or supply their own solver and analyzer.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.SymbolTable;
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.Pg.Loader
{
    public class PgSymbolLoaderContext : Miberia.AnsiSql.Loader.SqlSymbolLoaderContext, IPgSymbolTableLoader
    {
        /// <summary>
        /// Each context instance gets its own PgSymbolFactory, so function definitions are turned
        /// into the PostgreSQL symbol kinds.
        /// </summary>
        public override ISqlSymbolFactory Factory { get; } = new PgSymbolFactory();

        public PgSymbolLoaderContext(ExceptionHandler exceptionHandler)
            : base(PgTypeSolver.Instance, PgTypeAnalyzer.Instance, exceptionHandler)
        {
        }

        /// <summary>
        /// Same as the one-argument constructor, but it passes a null exception handler to the
        /// base.
        /// </summary>
        public PgSymbolLoaderContext()
            : base(PgTypeSolver.Instance, PgTypeAnalyzer.Instance, null) { }

        public PgSymbolLoaderContext(AnsiTypeSolver solver, SqlTypeAnalyzer typeAnalyzer, ExceptionHandler exceptionHandler)
            : base(solver, typeAnalyzer, exceptionHandler)
        {
        }

        /// <summary>
        /// Lets callers read and assign the base loader with the PostgreSQL interface type. The
        /// getter uses an "as" cast, so it yields null when the stored loader does not implement
        /// IPgScopeLoader.
        /// </summary>
        public IPgScopeLoader SymbolTableLoader
        {
            get
            {
                return base.SymbolTableLoader as IPgScopeLoader;
            }
            set
            {
                base.SymbolTableLoader = value;
            }
        }
    }
}
