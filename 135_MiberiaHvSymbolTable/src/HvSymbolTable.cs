/*
 * Hive symbol table exported to MEF under the "Hive" contract as an ISqlSymbolTable. It reuses the
 * ANSI table with the Hive factories, key factory, type analyzer and solver, and each scope loader
 * or resolver it creates shares its repository, root scope, key factory and default schema.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Hv.SymbolTable.BuiltInSymbols;
using System.ComponentModel.Composition;

namespace Miberia.Hv.SymbolTable
{
    [Export("Hive", typeof(ISqlSymbolTable))]
    public class HvSymbolTable : AnsiSymbolTable
    {
        /// <summary>
        /// Handed to every scope loader and resolver this table creates; a subclass can override it
        /// to change the schema they all see.
        /// </summary>
        protected virtual string DefaultSchema => "default";

        protected override SqlSymbolKeyFactory KeyFactory { get; } = HvSymbolKeyFactory.Instance;

        /// <summary>
        /// MEF builds the table through this constructor, supplying the two Hive factories exported
        /// with the [Export] attribute.
        /// </summary>
        [ImportingConstructor]
        public HvSymbolTable(Repository repository, HvBuiltInSymbolFactory factory, HvUserProvidedSymbolFactory userProvidedLoader) 
            : base(repository, factory, userProvidedLoader)
        {
        }
        public override string Language => "Hive";

        protected override SqlTypeAnalyzer TypeAnalyzer => HvTypeAnalyzer.Instance;

        protected override AnsiTypeSolver TypeSolver => HvTypeSolver.Instance;

        public override IScopeLoader CreateScopeLoader()
        {
            return new HvScopeLoader(Repository, RootScope, KeyFactory, DefaultSchema);
        }
        public override ISymbolResolver CreateSymbolResolver()
        {
            return new HvSymbolResolver(RootScope, Repository, KeyFactory, DefaultSchema, logger);
        }

        /// <summary>
        /// Gives internal code the same root scope that the created loaders and resolvers work on.
        /// </summary>
        internal Scope GetRootScope()
        {
            return RootScope;
        }
    }
}
