/*
 * Holds per-statement state for converting an embedded T-SQL statement: binding names mapped to
 * indexes, collected assignment expressions and bindings, flags describing the statement, and
 * referenced variable names. The explicit interface members read and write the inherited item
 * instance and file locator. Code typed against the embedded-statement interface therefore shares
 * state with code that uses the base context.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    public class TSqlEmbeddedStatementContext : TSqlToSnowContext, IEmbeddedStatementContext, IMissingReferenceTracker
    {
        public bool ShouldAddCreateStatement { get; set; } = true;

        public Dictionary<string, int> BindingNameToIndexMapping { get; set; } = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public List<JSExpr> AssignmentOperations { get; set; } = new List<JSExpr>();

        public Zenletia.Common.Tools.PrettyPrinter.IPrettyPrinter PrettyPrinterInstance { get; set; } = Miberia.Transact.Sql.Tools.PrettyPrinter.TSqlPrettyPrinter.Instance;

        public List<string> ReferenceVariables { get; set; } = new List<string>();

        public TSqlEmbeddedStatementContext(IEwiProcessor ewiProcessor,
            ILocationService locationService,
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null) : base(ewiProcessor, locationService, exceptionHandler)
        {
        }

        public bool StatementHasMissingDependencies { get; set; }

        public List<JSExpr> Bindings { get; set; }

        public bool HasExec { get; set; }

        public bool IsErrorHandler { get; set; }

        public bool HasScalarValue { get; set; }

        public JSExpressionStat IdentityHelperCall { get; set; }

        public bool ObjectIdIsNull { get; set; }

        public ContainingHelpers ContainingHelpers { get; set; }

        /// <summary>
        /// Forwards to the inherited property instead of keeping separate storage, so both views
        /// always see one value.
        /// </summary>
        IDecorable IEmbeddedStatementContext.ItemInstance
        {
            get => base.ItemInstance;
            set => base.ItemInstance = value;
        }

        AstLocatorToken IEmbeddedStatementContext.CurrentFileLocator
        {
            get => base.CurrentFileLocator;
            set => base.CurrentFileLocator = value;
        }
    }
}
