/*
 * The Netezza preprocessing context, using the Netezza type solver and NzBindingManager.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.Netezza.SymbolTable;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.NzToSnow
{
	public class NzToSnowPreProcessContext : PgToSnowPreProcessContext
	{
		public override AnsiTypeSolver TypeSolver { get; set; } = NzTypeSolver.Instance;

		public NzToSnowPreProcessContext() : base(null, NzBindingManager.Instance)
		{
		}
	}
}
