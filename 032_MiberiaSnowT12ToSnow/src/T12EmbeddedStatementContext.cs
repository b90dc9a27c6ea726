/*
 * Replacer context that also meets the embedded-statement and missing-reference contracts,
 * carrying binding expressions, a binding-name-to-index map and a pretty printer. The two explicit
 * interface members forward to the inherited ItemInstance and CurrentFileLocator, so the interface
 * view and the class view share one value.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.JavaScript.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Tools.PrettyPrinter;

namespace Miberia.Snow.T12ToSnow
{
    public class T12EmbeddedStatementContext : T12ToSnowReplacerContext, IEmbeddedStatementContext, IMissingReferenceTracker
    {
        public bool ShouldAddCreateStatement { get; set; } = true;

        /// <summary>
        /// Ordinal case-insensitive, so names that differ only by letter case map to one index.
        /// </summary>
        public Dictionary<string, int> BindingNameToIndexMapping { get; set; } = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Defaults to the shared printer instance; replace it to change how statements are
        /// rendered.
        /// </summary>
        public IPrettyPrinter PrettyPrinterInstance { get; set; } = TdPrettyPrinter.Instance;

        public T12EmbeddedStatementContext(IEwiProcessor ewiProcessor, ILocationService locationService, ExceptionHandler exceptionHandler) : base(ewiProcessor, locationService, exceptionHandler)
        {
        }

        public bool StatementHasMissingDependencies { get; set; }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<JSExpr> Bindings { get; set; }
        public bool HasExec { get; set; }
        public bool IsErrorHandler { get; set; }

        IDecorable IEmbeddedStatementContext.ItemInstance
        {
            get => ItemInstance;
            set => ItemInstance = value;
        }

        AstLocatorToken IEmbeddedStatementContext.CurrentFileLocator
        {
            get => CurrentFileLocator;
            set => CurrentFileLocator = value;
        }
    }
}
