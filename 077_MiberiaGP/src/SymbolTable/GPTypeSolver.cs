/*
 * A single shared instance of the Pg type solver for Greenplum, built over the GP type analyzer
 * singleton.
 */
using Miberia.Pg.SymbolTable;

namespace Miberia.GP.SymbolTable
{
	public class GPTypeSolver : PgTypeSolver
	{
		private static GPTypeSolver instance = new GPTypeSolver();
		private GPTypeSolver() : base(GPTypeAnalyzer.Instance)
		{
		}

		public static new GPTypeSolver Instance
		{
			get
			{
				return instance;
			}
		}
	}
}
