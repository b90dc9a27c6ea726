/*
 * Registers the PostgreSQL symbol table for composition. It also supplies the PostgreSQL type
 * analyzer, type solver, mappings and key factory to the ANSI base class. The scope loaders and
 * resolvers it creates all share the root scope, the repository, the singleton key factory and the
 * "public" default schema.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable.BuiltInSymbols;

namespace Miberia.Pg.SymbolTable
{
    /// <summary>
    /// Importers ask for ISqlSymbolTable under the "PostgreSQL" contract name to receive this
    /// class.
    /// </summary>
    [Export("PostgreSQL", typeof(ISqlSymbolTable))]
    public class PgSymbolTable : AnsiSymbolTable
    {
        protected const string DefaultSchema = "public";

        protected override SqlSymbolKeyFactory KeyFactory { get; } = PgSymbolKeyFactory.Instance;

        [ImportingConstructor]
        public PgSymbolTable(Repository repository, PgBuiltInSymbolFactory factory, PgUserProvidedSymbolFactory userProvidedLoader)
            : base(repository, factory, userProvidedLoader)
        {
        }

        public override string Language => "PostgreSQL";

        protected override SqlTypeAnalyzer TypeAnalyzer => PgTypeAnalyzer.Instance;

        /// <summary>
        /// Each access builds a new PgMappings object.
        /// </summary>
        protected override ILanguageMappings Mappings => new PgMappings();

        protected override AnsiTypeSolver TypeSolver => PgTypeSolver.Instance;

        /// <summary>
        /// Each call returns a new loader bound to the same root scope.
        /// </summary>
        public override IScopeLoader CreateScopeLoader()
        {
            return new PgScopeLoader(Repository, RootScope, KeyFactory, DefaultSchema);
        }

        public override ISymbolResolver CreateSymbolResolver()
        {
            return new PgSymbolResolver(RootScope, Repository, KeyFactory, DefaultSchema, logger);
        }

        /// <summary>
        /// Gives code outside the assembly access to the root scope that the internal accessor
        /// returns.
        /// </summary>
        public Scope GetRootScopePostgres() => GetRootScope();

        internal Scope GetRootScope() => RootScope;
    }
}
