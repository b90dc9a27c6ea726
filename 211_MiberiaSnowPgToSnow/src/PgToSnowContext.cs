/*
 * Mutable state shared across replacers during one Pg-to-target conversion. It holds flags such as
 * IsInsideComment, which gate other replacers, plus counters, stacks and name sets filled and read
 * while visiting. It also fixes the Pg type solver and interval literal generator and gives
 * subclasses two virtual hooks.
 */
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow.Interval;

namespace Miberia.Snow.PgToSnow
{
    public class PgToSnowContext : ToSnowContext
    {
        public PgToSnowContext(
            IEwiProcessor ewiProcessor,
            ILocationService locationService,
            ExceptionHandler exceptionHandler)
            : base(exceptionHandler, ewiProcessor, locationService)
        {
            // Each context starts with its own fresh assessment state.
            AssessmentState = new AssessmentState();
        }

        public bool HasLetRaiseMessage { get; set; }

        public bool IsInsideComment { get; set; }

        public bool IsInsideCursor { get; set; }

        public bool IsInsideSequence { get; set; }

        public bool IsInsideProcedure => IsProcedure;

        /// <summary>
        /// Hook for subclasses; the base never asks for an empty-table return.
        /// </summary>
        public virtual bool RequiresExceptionHandlerEmptyTableReturn(SqlCreateProcedure procedure)
        {
            return false;
        }

        /// <summary>
        /// An int rather than a flag, so it can hold more than two states.
        /// </summary>
        public int IsInsideDo { get; set; }

        public bool FunctionHasInOutOrOutParameter { get; set; }

        /// <summary>
        /// Subclasses can override this; the base keeps every loop label.
        /// </summary>
        public virtual bool PreserveOnlyReferencedLoopLabels => false;

        public string ElidedWriteOnlyOutParameter { get; set; }

        /// <summary>
        /// Case-insensitive, so parameter names differing only in case count as one.
        /// </summary>
        public HashSet<string> ProcedureWriteOnlyOutParameterNames { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Uses the default comparer, so matching here is case-sensitive.
        /// </summary>
        public HashSet<string> AssignWithDynamicSql { get; set; } = [];

        public int TransactionControlStatCount { get; set; }

        /// <summary>
        /// Stack of enclosing SELECT bodies; the innermost is on top.
        /// </summary>
        public Stack<SqlSelectBody> CurrentSelect { get; set; } = new();

        public List<string> CursorBoundVariableNames { get; } = [];

        /// <summary>
        /// Keyed case-insensitively by name.
        /// </summary>
        public Dictionary<string, PgOpenCursorBindingsInformation> OpenCursorBindingsInformation { get; } =
            new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Default comparer, so these names are compared case-sensitively.
        /// </summary>
        public HashSet<string> FullyQualifiedVariableNamesOfForStatements { get; set; } = new();

        /// <summary>
        /// Defaults to the shared PgTypeSolver singleton but can be replaced.
        /// </summary>
        public override AnsiTypeSolver TypeSolver { get; set; } = PgTypeSolver.Instance;

        public override SqlIntervalLiteralGenerator IntervalLiteralGenerator { get; } = new PgIntervalLiteralGenerator();
    }
}
