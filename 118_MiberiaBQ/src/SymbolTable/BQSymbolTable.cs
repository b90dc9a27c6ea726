/*
 * Symbol table for BigQuery, exported through MEF under "BigQuery" and built by the importing
 * constructor. It binds the BigQuery type analyzer, type solver and key factory singletons. It
 * also supplies new mappings, scope loaders and resolvers, all of which share this table's
 * repository and root scope.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.SymbolTable.BuiltInSymbols;
using Miberia.Common.SymbolTable.Interfaces;
namespace Miberia.BQ.SymbolTable;

[Export("BigQuery", typeof(ISqlSymbolTable))]
public class BQSymbolTable : AnsiSymbolTable
{
    [ImportingConstructor]
    public BQSymbolTable(
        Repository repository, BqBuiltInSymbolFactory factory, BqUserProvidedSymbolTable userProvidedLoader)
        : base(repository, factory, userProvidedLoader)
    {
    }

    public override string Language => "BigQuery";

    protected override SqlTypeAnalyzer TypeAnalyzer => BQTypeAnalyzer.Instance;

    protected override AnsiTypeSolver TypeSolver => BQTypeSolver.Instance;

    protected override SqlSymbolKeyFactory KeyFactory => BqSymbolKeyFactory.Instance;

    /// <summary>
    /// Each read builds a new BQMappings, so the mapping sets are filled again every time.
    /// </summary>
    protected override ILanguageMappings Mappings => new BQMappings();

    public override IScopeLoader CreateScopeLoader() => 
        new BQScopeLoader(Repository, RootScope, KeyFactory);

    public override ISymbolResolver CreateSymbolResolver()
        => new BQSymbolResolver(RootScope, Repository, KeyFactory, logger);

    /// <summary>
    /// Internal and marked `new`, so it hides the base member and returns the base RootScope as a
    /// Scope.
    /// </summary>
    internal new Miberia.Common.SymbolTable.Scope GetRootScope()
    {
        return base.RootScope;
    }
}
