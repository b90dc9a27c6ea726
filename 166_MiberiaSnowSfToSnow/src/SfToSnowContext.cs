/*
 * Transformation context that uses the shared AnsiTypeSolver instance unless a caller replaces it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.SfToSnow
{
    public class SfToSnowContext : ToSnowContext
    {
        public override AnsiTypeSolver TypeSolver { get; set; } = AnsiTypeSolver.Instance;
        public SfToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService,
            ExceptionHandler exceptionHandler)
            : base(exceptionHandler, ewiProcessor, locationService)
        {
            // Each context starts with its own new assessment state rather than sharing one.
            AssessmentState = new AssessmentState();
        }


    }
}
