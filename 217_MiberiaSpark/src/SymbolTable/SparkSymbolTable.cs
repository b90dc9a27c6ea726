/*
 * Symbol table for the Spark dialect, exported for composition under the "Spark" contract. It
 * reuses the Hv table's logic but plugs in the Spark type analyzer and solver singletons. For each
 * scope loader or resolver it is asked for, it builds a Spark-typed one around the shared root
 * scope, repository, key factory and default schema.
 */
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Hv.SymbolTable;
using Miberia.Spark.SymbolTable.BuiltInSymbols;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Spark.SymbolTable
{
    /// <summary>
    /// Importers asking for ISqlSymbolTable under the "Spark" contract name get this class.
    /// </summary>
    [Export("Spark", typeof(ISqlSymbolTable))]
    public class SparkSymbolTable : HvSymbolTable
    {
        /// <summary>
        /// MEF supplies the repository and both Spark factories, which are exported without a
        /// contract name.
        /// </summary>
        [ImportingConstructor]
        public SparkSymbolTable(
            Repository repository,
            SparkBuiltInSymbolFactory factory,
            SparkUserProvidedSymbolFactory userProvidedLoader
            )
            : base(repository, factory, userProvidedLoader)
        { }
        
        public override string Language
        {
            get
            {
                return "Spark";
            }
        }

        protected override SqlTypeAnalyzer TypeAnalyzer
        {
            get { return SparkTypeAnalyzer.Instance; }
        }

        protected override AnsiTypeSolver TypeSolver
        {
            get { return SparkTypeSolver.Instance; }
        }

        /// <summary>
        /// Each call builds a new loader, but every loader shares the same root scope.
        /// </summary>
        public override IScopeLoader CreateScopeLoader()
        {
            return new SparkScopeLoader(Repository, RootScope, KeyFactory, DefaultSchema);
        }

        public override ISymbolResolver CreateSymbolResolver()
        {
            return new SparkSymbolResolver(RootScope, Repository, KeyFactory, DefaultSchema, logger);
        }

        /// <summary>
        /// Gives code in this assembly direct access to the root scope.
        /// </summary>
        internal Scope GetRootScope()
        {
            return RootScope;
        }
    }
}
