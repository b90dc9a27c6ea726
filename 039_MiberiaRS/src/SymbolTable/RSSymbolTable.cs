/*
 * Symbol table exported through MEF under the "RedShift" contract as ISqlSymbolTable. It is built
 * on the Pg table with the RS type analyzer, solver and symbol factories. Each CreateScopeLoader
 * or CreateSymbolResolver call returns a fresh instance with default schema "public", so resolver
 * caches last only as long as the instance the caller keeps.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using Miberia.Pg.SymbolTable.BuiltInSymbols;
using Miberia.Pg.SymbolTable.Interfaces;
using Miberia.RS.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.RS.SymbolTable;

[Export("RedShift", typeof(ISqlSymbolTable))]
public class RSSymbolTable : PgSymbolTable
{
    [ImportingConstructor]
    public RSSymbolTable(Repository repository, RsBuiltInSymbolFactory factory, RsUserProvidedSymbolFactory userProvidedLoader)
        : base(repository, factory, userProvidedLoader) { }

    public override string Language => "RedShift";

    protected override SqlTypeAnalyzer TypeAnalyzer => RSTypeAnalyzer.Instance;

    protected override AnsiTypeSolver TypeSolver => RSTypeSolver.Instance;

    public override IScopeLoader CreateScopeLoader()
        => new RSScopeLoader(Repository, RootScope, KeyFactory, "public");

    public override ISymbolResolver CreateSymbolResolver()
        => new RSSymbolResolver(RootScope, Repository, KeyFactory, "public", logger);

    /// <summary>
    /// Exposes the root scope within the assembly.
    /// </summary>
    internal Scope GetRootScope() => RootScope;
}
