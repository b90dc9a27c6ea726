/*
 * Registers the Greenplum symbol table with MEF as an ISqlSymbolTable and wires the GP built-in
 * and user-provided factories into the Pg base. It swaps in the GP type analyzer and solver
 * singletons, and it creates GP scope loaders and resolvers whose default schema is public.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.GP.SymbolTable.BuiltInSymbols;
using Miberia.Pg.SymbolTable;

namespace Miberia.GP.SymbolTable
{
	[Export("Greenplum", typeof(ISqlSymbolTable))]
	public class GPSymbolTable : PgSymbolTable
	{
		/// <summary>
		/// MEF supplies the repository and both GP factories when it builds this export.
		/// </summary>
		[ImportingConstructor]
		public GPSymbolTable(Repository repository, GpBuiltInSymbolFactory factory, GpUserProvidedSymbolFactory userProvidedLoader) : base(repository, factory, userProvidedLoader)
		{
		}
		public override string Language
		{
			get
			{
				return "Greenplum";
			}
		}
		protected override SqlTypeAnalyzer TypeAnalyzer
		{
			get
			{
				return GPTypeAnalyzer.Instance;
			}
		}
		protected override AnsiTypeSolver TypeSolver
		{
			get
			{
				return GPTypeSolver.Instance;
			}
		}
		public override IScopeLoader CreateScopeLoader()
		{
			return new GPScopeLoader(Repository, RootScope, KeyFactory, "public");
		}

		public override ISymbolResolver CreateSymbolResolver()
		{
			return new GPSymbolResolver(RootScope, Repository, KeyFactory, "public", logger);
		}
		/// <summary>
		/// Exposes the protected root scope to code in this assembly.
		/// </summary>
		internal Scope GetRootScope()
		{
			return RootScope;
		}
	}
}
