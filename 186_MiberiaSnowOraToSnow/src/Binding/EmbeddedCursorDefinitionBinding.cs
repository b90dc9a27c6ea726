using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Binding;
using Miberia.Snow.Constants;
namespace Miberia.Snow.OraToSnow.Binding
{
    /// <summary>
    /// Records the name of the cursor definition being visited on the
    /// preprocess context, so that the embedded query of a parametrizable
    /// cursor can be related to its cursor.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class EmbeddedCursorDefinitionBinding : EmbeddedContext<OraPlCursorDefinition, OraPreprocessContext>
    {
        /// <summary>
        /// Low priority relative to other preprocess delegates on the same node.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override void VisitEmbeddedContext(OraPlCursorDefinition node, OraPreprocessContext ctx)
        {
            // A cursor without a name records the empty string, so the context never holds null
            // here.
            ctx.ParametrizableCursorName = node.GetName()?.GetName(NameFormat.QuotedNameIfNeeded) ?? string.Empty;
            // The name is set before visiting children so the embedded query sees its cursor.
            base.VisitEmbeddedContext(node, ctx);
        }
    }
}
