/*
 * Oracle version of the ANSI symbol table, exported under the name "Oracle" for composition. It
 * plugs the Oracle key factory, type analyzer, type solver and mappings into the base table, and
 * builds Oracle scope loaders and symbol resolvers. The table holds one OraSymbolResolverContext
 * and passes it to every resolver it creates, so resolvers created between resets share it. Init
 * and Resume each put in a new context before running the base logic.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.Threading;
using Miberia.Ora.SymbolTable.BuiltInSymbols;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;


namespace Miberia.Ora.SymbolTable
{
	/// <summary>
	/// Symbol table for Oracle SQL code
	/// </summary>
	[Export("Oracle", typeof(ISqlSymbolTable))]
	public class OraSymbolTable: AnsiSymbolTable
	{
		private OraSymbolResolverContext resolverContext = new OraSymbolResolverContext();
		protected override SqlSymbolKeyFactory KeyFactory { get; } = OraSymbolKeyFactory.Instance;

		[ImportingConstructor]
		public OraSymbolTable(Repository repository, OraBuiltInSymbolFactory factory, OraUserProvidedSymbolFactory userProvidedLoader) 
			: base(repository, factory, userProvidedLoader)
		{
		}

		public override string Language => "Oracle";
		protected override SqlTypeAnalyzer TypeAnalyzer => OraTypeAnalyzer.Instance;
		protected override AnsiTypeSolver TypeSolver => OraTypeSolver.Instance;
		/// <summary>
		/// A new OraMappings is built on each access, unlike the singleton analyzer and solver.
		/// </summary>
		protected override ILanguageMappings Mappings => new OraMappings();

		public override void Resume(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The context is replaced first, so resolvers created from here on share a new context
			// instead of one filled by an earlier run.
			resolverContext = new OraSymbolResolverContext();
			base.Resume(exceptionHandler, cancellationToken);
		}
		public override void Init()
		{
			resolverContext = new OraSymbolResolverContext();
			base.Init();
		}
		public override IScopeLoader CreateScopeLoader()
		{
			return new OraScopeLoader(Repository, RootScope, KeyFactory);
		}

		public override ISymbolResolver CreateSymbolResolver()
		{
			// Every resolver gets the same resolverContext instance held by the table.
			return new OraSymbolResolver(RootScope, Repository, KeyFactory, logger, resolverContext);
		}
	}
}
