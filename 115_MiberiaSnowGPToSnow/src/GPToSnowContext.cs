/*
 * Conversion context for Greenplum to Snowflake. It inherits the Pg context, defaults its type
 * solver to the Greenplum one and starts each context with its own assessment state.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.Snow.Issues;
using Miberia.GP.SymbolTable;
using Zenletia.Common.Tools;

namespace Miberia.Snow.GPToSnow
{
    public class GPToSnowContext : PgToSnowContext
    {

        /// <summary>
        /// Settable, so a caller can swap the solver after construction.
        /// </summary>
        public override AnsiTypeSolver TypeSolver { get; set; } = GPTypeSolver.Instance;

        public GPToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService, ExceptionHandler exceptionHandler)
            : base(ewiProcessor, locationService, exceptionHandler)
        {
            // Every new context gets a new AssessmentState object, so assessment data is not
            // shared between contexts.
            AssessmentState = new AssessmentState();
        }
    }

}
