using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

using Miberia.Vt.SymbolTable;
using Miberia.AnsiSql.Loader;
using Miberia.Vt.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System;
using Microsoft.Extensions.Logging;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Vt.Loader
{
    /// <summary>
    /// Context for the Vertica symbol table loader.
    /// </summary>
    public class VtSymbolLoaderContext : SqlSymbolLoaderContext, IVtSymbolTableLoader
    {
        /// <summary>
        /// Constructor for the context using the Vertica type solver and type analyzer.
        /// </summary>
        /// <param name="exceptionHandler">Exception handler for the translator.</param>
        public VtSymbolLoaderContext(ExceptionHandler exceptionHandler) 
            : base(VtTypeSolver.Instance, VtTypeAnalyzer.Instance, exceptionHandler) { }

        /// <summary>
        /// Constructor for the context. Calls the base constructor with the Vertica
        /// type solver and type analyzer and no exception handler.
        /// </summary>
        public VtSymbolLoaderContext() : base(VtTypeSolver.Instance, VtTypeAnalyzer.Instance, null) { }

        /// <summary>
        /// Loads the scopes using the Vertica scope loader.
        /// </summary>
        public new IVtScopeLoader SymbolTableLoader
        {
            // The "as" cast yields null when the base loader is not an IVtScopeLoader, so callers
            // must check for null before use.
            get { return base.SymbolTableLoader as IVtScopeLoader; }
            // Setting null passes null to the base; a non-null value must also implement
            // IAnsiScopeLoader, or this cast throws InvalidCastException.
            set { base.SymbolTableLoader = (IAnsiScopeLoader)value; }
        }
    }
}
