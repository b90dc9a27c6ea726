/*
 * Calcite symbol table, exported to MEF under the "Druid" contract as ISqlSymbolTable. MEF builds
 * it through the importing constructor from a Repository and the two exported Calcite symbol
 * factories, and it swaps in the Calcite type singletons. The scope loaders and resolvers it
 * creates all share its repository, root scope and key factory.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Cal.SymbolTable.BuiltInSymbols;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Cal.SymbolTable
{
	[Export("Druid", typeof(ISqlSymbolTable))]
	public class CalSymbolTable : AnsiSymbolTable
	{
		#region Constructors
		[ImportingConstructor]
		public CalSymbolTable(Repository repository, CalBuiltInSymbolFactory factory, CalUserProvidedSymbolFactory userProvidedLoader)
			: base(repository, factory, userProvidedLoader)
		{
		}
		#endregion

		public override string Language => "Calcite";

		protected override SqlTypeAnalyzer TypeAnalyzer => CalTypeAnalyzer.Instance;

		protected override AnsiTypeSolver TypeSolver => CalTypeSolver.Instance;

		public override IScopeLoader CreateScopeLoader()
		{
			return new CalScopeLoader(Repository, RootScope, KeyFactory);
		}

		public override ISymbolResolver CreateSymbolResolver()
		{
			return new CalSymbolResolver(RootScope, Repository, KeyFactory, logger);
		}

		/// <summary>
		/// Exposes the root scope to code in the same assembly only.
		/// </summary>
		internal Scope GetRootScope()
		{
			return RootScope;
		}
	}
}
