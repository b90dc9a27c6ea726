// Added: the loader context of the Teradata symbol table is not in the first commit; the Teradata loaders
// take it (TopLevelScopeLoader<.., TdSymbolLoaderContext> ...) and the Teradata semantic analysis tasks of
// 032 run on it (FullSemanticAnalyzer<TdSymbolLoaderContext>). Written from those callers and from its ANSI
// counterpart (AnsiSymbolLoaderContext): the Teradata type solver and analyzer, the Teradata symbol
// factory, and the scope loader seen as a Teradata one (ITdSymbolTableLoader).
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.T12Data.SymbolTable;
using Miberia.T12Data.SymbolTable.Interfaces;

namespace Miberia.T12Data.Loader;

public class TdSymbolLoaderContext : SqlSymbolLoaderContext, ITdSymbolTableLoader
{
    public TdSymbolLoaderContext(ExceptionHandler exceptionHandler)
        : base(TdTypeSolver.Instance, TdTypeAnalyzer.Instance, exceptionHandler)
    {
    }

    /// <summary>Uses no exception handler.</summary>
    public TdSymbolLoaderContext()
        : this(null)
    {
    }

    public override ISqlSymbolFactory Factory => TdSymbolFactory.Instance;

    /// <summary>The scope loader, as a Teradata one (null when the loader set is not a Teradata scope loader).</summary>
    public new ITdScopeLoader SymbolTableLoader
    {
        get => base.SymbolTableLoader as ITdScopeLoader;
        set => base.SymbolTableLoader = value;
    }
}
