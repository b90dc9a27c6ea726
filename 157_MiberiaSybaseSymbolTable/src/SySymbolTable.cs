/*
 * Symbol table exported to MEF under the "Sybase" contract for ISqlSymbolTable. The container
 * injects the repository and both dialect symbol factories. The table then hands its root scope,
 * repository and key factory singleton to each scope loader and resolver it creates.
 */
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Sybase.SymbolTable.BuiltInSymbols;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.BuiltInSymbols;
using System.ComponentModel.Composition;

namespace Miberia.Sybase.SymbolTable;

[Export("Sybase", typeof(ISqlSymbolTable))]
public class SySymbolTable : TSqlSymbolTable
{
    protected override SqlSymbolKeyFactory KeyFactory { get; } = SySymbolKeyFactory.Instance;

    [ImportingConstructor]
    public SySymbolTable(Repository repository, SyBuiltInSymbolFactory factory, SyUserProvidedSymbolFactory userProvidedLoader)
        : base(repository, factory, userProvidedLoader)
    {
    }

    public override string Language => "Sybase";

    protected override SqlTypeAnalyzer TypeAnalyzer => SyTypeAnalyzer.Instance;

    protected override AnsiTypeSolver TypeSolver => SyTypeSolver.Instance;

    /// <summary>
    /// Each call builds a new loader with default schema "dbo" and temp database "tempdb". The
    /// resolver below uses the same two values.
    /// </summary>
    public override IScopeLoader CreateScopeLoader()
    {
        return new SyScopeLoader(Repository, RootScope, KeyFactory, "dbo", "tempdb");
    }

    public override ISymbolResolver CreateSymbolResolver()
    {
        return new SySymbolResolver(RootScope, Repository, KeyFactory, "dbo", "tempdb", logger);
    }

    internal Common.SymbolTable.Scope GetRootScope()
    {
        return RootScope;
    }
}
