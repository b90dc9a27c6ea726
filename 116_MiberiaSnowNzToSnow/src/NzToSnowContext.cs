/*
 * The Netezza conversion context. It keeps the PostgreSQL context but swaps in the Netezza type
 * solver.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Netezza.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.NzToSnow
{
	public class NzToSnowContext : PgToSnowContext
	{
		public override AnsiTypeSolver TypeSolver { get; set; } = NzTypeSolver.Instance;

		public NzToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService, Zenletia.Common.Tools.ExceptionHandler exceptionHandler) 
			: base(ewiProcessor, locationService, exceptionHandler)
		{
			// Each context starts its own AssessmentState.
			AssessmentState = new AssessmentState();
		}
	}
}
