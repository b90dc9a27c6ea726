// Added: the loader context of the T-SQL symbol table is not in the first commit; the T-SQL loaders take it,
// the Sybase context derives from it (SySymbolLoaderContext) and the T-SQL semantic analysis tasks run on it
// (FullSemanticAnalyzer<TSqlSymbolLoaderContext>). Written from those callers and from its ANSI counterpart
// (AnsiSymbolLoaderContext): the T-SQL type solver and analyzer, the T-SQL symbol factory, and the scope
// loader seen as a T-SQL one (ITSqlSymbolTableLoader).
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Transact.Loader;

public class TSqlSymbolLoaderContext : SqlSymbolLoaderContext, ITSqlSymbolTableLoader
{
    /// <summary>A context for a dialect built on T-SQL, with its own type solver and analyzer.</summary>
    public TSqlSymbolLoaderContext(AnsiTypeSolver solver, SqlTypeAnalyzer typeAnalyzer, ExceptionHandler exceptionHandler)
        : base(solver, typeAnalyzer, exceptionHandler)
    {
    }

    public TSqlSymbolLoaderContext(ExceptionHandler exceptionHandler)
        : this(TSqlTypeSolver.Instance, TSqlTypeAnalyzer.Instance, exceptionHandler)
    {
    }

    /// <summary>Uses no exception handler.</summary>
    public TSqlSymbolLoaderContext()
        : this(null)
    {
    }

    /// <summary>Each context gets its own T-SQL factory instance.</summary>
    public override ISqlSymbolFactory Factory { get; } = new TSqlSymbolFactory();

    /// <summary>The scope loader, as a T-SQL one (null when the loader set is not a T-SQL scope loader).</summary>
    public new ITSqlScopeLoader SymbolTableLoader
    {
        get => base.SymbolTableLoader as ITSqlScopeLoader;
        set => base.SymbolTableLoader = value;
    }
}
