// Added: the Netezza symbol table (namespace Miberia.Netezza.SymbolTable: NzTypeSolver, and the
// [Export("Netezza")] ISqlSymbolTable that the Netezza tasks import) is used by the first commit (116's tasks
// and contexts) but not held by it; written on the pattern of its twin, the Greenplum symbol table (077) over
// the PostgreSQL one (194), with only the members the callers use.
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using Miberia.Pg.SymbolTable.BuiltInSymbols;

namespace Miberia.Netezza.SymbolTable
{
	public class NzTypeSolver : PgTypeSolver
	{
		private NzTypeSolver() : base(PgTypeAnalyzer.Instance)
		{
		}

		public static new NzTypeSolver Instance { get; } = new NzTypeSolver();
	}

	/// <summary>The PostgreSQL symbol table under the "Netezza" contract and language, with the Netezza type solver.</summary>
	[Export("Netezza", typeof(ISqlSymbolTable))]
	public class NzSymbolTable : PgSymbolTable
	{
		[ImportingConstructor]
		public NzSymbolTable(Repository repository, PgBuiltInSymbolFactory factory, PgUserProvidedSymbolFactory userProvidedLoader) : base(repository, factory, userProvidedLoader)
		{
		}

		public override string Language => "Netezza";

		protected override AnsiTypeSolver TypeSolver => NzTypeSolver.Instance;
	}
}
