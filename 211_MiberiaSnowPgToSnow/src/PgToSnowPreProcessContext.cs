/*
 * State for the Pg pre-processing pass. It tracks the statement category, the current object name,
 * generated-column info and a stack of labeled FOR loops. Each stack entry pairs the loop node and
 * its label with a Referenced flag that can be set after creation.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    public sealed class PgLabeledForLoopObservation
    {
        public PgLabeledForLoopObservation(
            Miberia.AnsiSql.AST.SqlForStatement node,
            string label)
        {
            Node = node;
            Label = label;
        }

        public Miberia.AnsiSql.AST.SqlForStatement Node { get; }

        public string Label { get; }

        /// <summary>
        /// The only mutable member; node and label are fixed at construction.
        /// </summary>
        public bool Referenced { get; set; }
    }

    public class PgToSnowPreProcessContext : PreProcessContext
    {
        public PgStatementCategoryEnum StatementCategory { get; set; } = PgStatementCategoryEnum.Unspecified;

        public override AnsiTypeSolver TypeSolver { get; set; } = PgTypeSolver.Instance;

        /// <summary>
        /// Stack of labeled FOR loops; the innermost labeled loop is on top.
        /// </summary>
        public Stack<PgLabeledForLoopObservation> LabeledForLoops { get; } = new();

        /// <summary>
        /// Passes no exception handler and the shared Pg binding manager.
        /// </summary>
        public PgToSnowPreProcessContext() : base(null, PgBindingManager.Instance) { }

        /// <summary>
        /// Lets subclasses supply their own exception handler and binding manager.
        /// </summary>
        protected PgToSnowPreProcessContext(ExceptionHandler e, BindingManager bindingManager) : base(e, bindingManager) { }

        public string CurrentObjectName { get; set; }

        public GeneratedColumnDefinitionPreprocessInfo GeneratedColumnDefinitionInfo { get; set; }
    }
}
