/*
 * Per-source transformation context for Ansi to Snow. It uses the shared Ansi type solver by
 * default and starts each context with a new assessment state.
 */
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

public class AnsiToSnowContext : ToSnowContext
{
    /// <summary>
    /// The property is settable, so one context can use another solver without changing the shared
    /// instance.
    /// </summary>
    public override AnsiTypeSolver TypeSolver { get; set; } = AnsiTypeSolver.Instance;

    public AnsiToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService,
                ExceptionHandler exceptionHandler)
        : base(exceptionHandler, ewiProcessor, locationService, null, null)
    {
        AssessmentState = new AssessmentState();
    }
}
