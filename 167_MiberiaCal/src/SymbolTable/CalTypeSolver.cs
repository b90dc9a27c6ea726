/*
 * Single shared Calcite type solver, built on the Calcite analyzer singleton and given no type
 * mappings.
 */
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Cal.SymbolTable
{
	public class CalTypeSolver : AnsiTypeSolver
	{
		private CalTypeSolver() : base(CalTypeAnalyzer.Instance, mappings: null)
		{
		}

		private static CalTypeSolver instance = new CalTypeSolver();

		public static CalTypeSolver Instance
		{
			get
			{
				return instance;
			}
		}
	}
}
