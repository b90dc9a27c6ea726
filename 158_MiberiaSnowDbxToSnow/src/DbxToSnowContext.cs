/*
 * Transformation context for Databricks sources, built per source by DbxTransformationTask. It
 * swaps in the Databricks type solver and starts each context with its own new AssessmentState.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Databricks.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.SparkToSnow;

namespace Miberia.Snow.DbxToSnow
{
    public class DbxToSnowContext : SparkToSnowContext
    {
        /// <summary>
        /// The property is settable, so callers can replace this default solver.
        /// </summary>
        public override AnsiTypeSolver TypeSolver { get; set; } = DbxTypeSolver.Instance;

        public DbxToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService, ExceptionHandler exceptionHandler)
            : base(ewiProcessor, locationService, exceptionHandler)
        {
            AssessmentState = new AssessmentState();
        }
    }
}
