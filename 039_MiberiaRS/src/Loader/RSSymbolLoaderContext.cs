/*
 * Reuses the Pg loader context with the RS type solver and analyzer singletons, and exposes the
 * scope loader under its RS interface.
 */
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.Loader;
using Miberia.Pg.SymbolTable;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable.Interfaces;
using Miberia.RS.SymbolTable;
using Miberia.RS.SymbolTable.Interfaces;

namespace Miberia.RS.Loader;

public class RSSymbolLoaderContext : PgSymbolLoaderContext, IRSSymbolTableLoader
{
    public RSSymbolLoaderContext(ExceptionHandler exceptionHandler)
        : base(RSTypeSolver.Instance, RSTypeAnalyzer.Instance, exceptionHandler) { }

    public RSSymbolLoaderContext()
        : base(RSTypeSolver.Instance, RSTypeAnalyzer.Instance, null) { }

    public new IRSScopeLoader? SymbolTableLoader
    {
        // The as cast yields null when the base holds a loader that is not an IRSScopeLoader, even
        // though some loader was set.
        get => base.SymbolTableLoader as IRSScopeLoader;
        set => base.SymbolTableLoader = value;
    }
}
