/*
 * Loader context that hands the dialect's type solver and type analyzer singletons to the T-SQL
 * base context and narrows SymbolTableLoader to ISyScopeLoader.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Loader;
using Miberia.Sybase.SymbolTable;
using Miberia.Sybase.SymbolTable.Interfaces;
using Miberia.Transact.Loader;

namespace Miberia.Sybase.Loader;

public interface ISySymbolTableLoader : ISymbolTableLoader
{
    new ISyScopeLoader SymbolTableLoader { get; set; }
}

public class SySymbolLoaderContext : TSqlSymbolLoaderContext, ISySymbolTableLoader
{
    public new ISyScopeLoader SymbolTableLoader
    {
        // The as-cast makes the getter return null instead of throwing when the stored loader is
        // not an ISyScopeLoader.
        get => base.SymbolTableLoader as ISyScopeLoader;
        set => base.SymbolTableLoader = value;
    }

    public SySymbolLoaderContext(ExceptionHandler exceptionHandler)
        : base(SyTypeSolver.Instance, SyTypeAnalyzer.Instance, exceptionHandler)
    {
    }

    public SySymbolLoaderContext()
        : this(null)
    {
    }
}
