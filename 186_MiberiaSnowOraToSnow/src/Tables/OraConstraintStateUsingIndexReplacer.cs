/*
 * Applies the base remover to USING INDEX constraint states, and only when OraDecorations reports
 * a column-constraint usage for this node and context.ItemInstance.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Tables
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraConstraintStateUsingIndexReplacer : BaseRemoveNodeReplacer<OraConstraintStateUsingIndex, OraToSnowContext>
    {
        protected override bool IsApplicable(OraConstraintStateUsingIndex node, OraToSnowContext context)
        {
            return OraDecorations.IsUsingIndexColumnConstraint(node, context.ItemInstance);
        }
    }
}
