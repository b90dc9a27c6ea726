/*
 * Translation context for "Sy->Snow". It adds a stack of Sybase TOP clauses, defaults to the
 * Sybase type solver, and starts each context with its own assessment state.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Sybase.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.Common.Utils;
using Miberia.Sybase.SymbolTable;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.SyToSnow
{
    using Zenletia.Common.AST;
    using Miberia.Snow.Common;
    using Miberia.Snow.Assessment;

    public class SyToSnowContext : TSqlToSnowContext
    {
        /// <summary>
        /// Each context starts with its own empty stack, so TOP clauses pushed while one source is
        /// translated never carry over to another.
        /// </summary>
        public Stack<SyTopClause> TopClauses { get; set; } = new Stack<SyTopClause>();

        public override AnsiTypeSolver TypeSolver { get; set; } = SyTypeSolver.Instance;

        /// <summary>
        /// The base constructor takes the exception handler first, so the arguments are reordered
        /// here.
        /// </summary>
        public SyToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService, Zenletia.Common.Tools.ExceptionHandler exceptionHandler) : base(exceptionHandler, ewiProcessor, locationService)
        {
            this.AssessmentState = new AssessmentState();
        }
    }
}
