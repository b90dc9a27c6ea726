/*
 * Context for converting one embedded statement. It adds per-statement state to the shared
 * conversion context: a case-insensitive map from binding names to positions, a pretty printer
 * that defaults to the Oracle one, bound expressions and flags. The two explicit interface members
 * forward ItemInstance and CurrentFileLocator to the inherited properties, so reads and writes
 * through the interface change the same state.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    public class OraEmbeddedStatementContext : OraToSnowContext, IEmbeddedStatementContext, IMissingReferenceTracker
    {
        public OraEmbeddedStatementContext(Miberia.Snow.Assessment.IEwiProcessor ewiProcessor,
                                        Miberia.Assessment.AssessmentMode.Interfaces.ILocationService locationService,
                                        ExceptionHandler exceptionHandler)
            : base(ewiProcessor, locationService, exceptionHandler)
        {

        }
        public Dictionary<string, int> BindingNameToIndexMapping { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        public Zenletia.Common.Tools.PrettyPrinter.IPrettyPrinter PrettyPrinterInstance { get; set; } = Miberia.Ora.Sql.Tools.PrettyPrinter.OraPrettyPrinter.Instance;
        /// <summary>
        /// Starts null because it has no initializer, unlike the binding map.
        /// </summary>
        public List<JSExpr> Bindings { get; set; }

        public bool HasExec { get; set; }

        public bool StatementHasMissingDependencies { get; set; }

        public bool IsErrorHandler { get; set; }
        IDecorable IEmbeddedStatementContext.ItemInstance { get => this.ItemInstance; set { this.ItemInstance = value; } }
        AstLocatorToken IEmbeddedStatementContext.CurrentFileLocator { get => this.CurrentFileLocator; set { this.CurrentFileLocator = value; } }
    }
}
