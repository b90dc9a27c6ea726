using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Vt.SymbolTable.BuiltInSymbols;
using System.Diagnostics.Contracts;
using Microsoft.Extensions.Logging;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;

namespace Miberia.Vt.SymbolTable
{
    /// <summary>
    /// Vertica Symbol Table
    /// </summary>
    [Export("Vertica", typeof(ISqlSymbolTable))]
    public class VtSymbolTable : AnsiSymbolTable
    {
        /// <summary>
        /// Constructor for Vertica Symbol Table
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="factory"></param>
        /// <param name="userProvidedLoader"></param>
        [ImportingConstructor]
        public VtSymbolTable(Repository repository, VtBuiltInSymbolFactory factory, VtUserProvidedSymbolFactory userProvidedLoader) : base(repository, factory, userProvidedLoader) { }

        /// <summary>
        /// Name of the language of this symbol table.
        /// </summary>
        public override string Language
        {
            // This string must match the "Vertica" contract name in the Export attribute and on
            // the provider imports.
            get { return "Vertica"; }
        }

        /// <summary>
        /// Uses the same singleton that VtTypeSolver is built with, so type checks and type solving
        /// agree.
        /// </summary>
        protected override SqlTypeAnalyzer TypeAnalyzer
        {
            get { return VtTypeAnalyzer.Instance; }
        }

        protected override AnsiTypeSolver TypeSolver
        {
            get { return VtTypeSolver.Instance; }
        }

        /// <summary>
        /// Creates a Vertica scope loader.
        /// </summary>
        /// <returns>A scope loader for Vertica.</returns>
        public override IScopeLoader CreateScopeLoader()
        {
            // Each call builds a new loader over the same root scope and repository, so every
            // loader writes into one shared symbol tree.
            return new VtScopeLoader(Repository, RootScope, KeyFactory);
        }

        /// <summary>
        /// Creates a Vertica symbol resolver.
        /// </summary>
        /// <returns>A symbol resolver for Vertica.</returns>
        public override ISymbolResolver CreateSymbolResolver()
        {
            // The resolver reads the root scope that scope loaders fill, so symbols loaded before
            // resolution can be found.
            return new VtSymbolResolver(RootScope, Repository, KeyFactory, logger);
        }

        /// <summary>
        /// Gives code in this assembly the root scope, which is otherwise only reachable through
        /// the protected RootScope member.
        /// </summary>
        internal Scope GetRootScope()
        {
            return RootScope;
        }
    }
}
