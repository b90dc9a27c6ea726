/*
 * Conversion context for Vertica to Snowflake. It plugs in the Vertica type solver and the Vertica
 * interval processor, qualifier analyzer and generator, and starts each context with a fresh
 * assessment state.
 */
using Miberia.Vt.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow
{
    public class VtToSnowContext : ToSnowContext
    {        
        /// <summary>
        /// The solver is a shared singleton, while the three interval helpers below are new objects
        /// for each context.
        /// </summary>
        public override AnsiTypeSolver TypeSolver { get; set; } = VtTypeSolver.Instance;

        public override SqlIntervalLiteralProcessor IntervalLiteralProcessor { get; } = new VtIntervalLiteralProcessor();
        public override SqlIntervalQualifierAnalyzer IntervalQualifierAnalyzer { get; } = new VtIntervalQualifierAnalyzer();
        public override SqlIntervalLiteralGenerator IntervalLiteralGenerator { get; } = new VtIntervalLiteralGenerator();

        public VtToSnowContext(IEwiProcessor ewiProcessor, Miberia.Assessment.AssessmentMode.Interfaces.ILocationService locationService, Zenletia.Common.Tools.ExceptionHandler exceptionHandler) :
         base(exceptionHandler, ewiProcessor, locationService)
        {
            AssessmentState = new Miberia.Assessment.AssessmentMode.Interfaces.AssessmentState();
        }
    }
}
