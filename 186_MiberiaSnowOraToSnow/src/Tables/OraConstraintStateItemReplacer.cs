/*
 * Decides which constraint-state items the base remover handles. The rule covers ENABLE and
 * VALIDATE/NOVALIDATE items, except those under an inline NULL/NOT NULL column constraint or
 * directly under a MODIFY CONSTRAINT clause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Tables
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraConstraintStateItemReplacer : BaseRemoveNodeReplacer<OraConstraintStateItem, OraToSnowContext>
    {
        protected override bool IsApplicable(OraConstraintStateItem node, OraToSnowContext context)
        {
            // ENABLE is matched by its keyword text, case-insensitively. DISABLE items are not
            // matched here.
            return !IsInvalidParent(node, context) && (
                (node is OraConstraintStateEnableDisable enableDisable && (enableDisable.EnableDisableKeyword).Text.Equals("ENABLE", System.StringComparison.OrdinalIgnoreCase)) ||
                node is OraConstraintStateValidateNoValidate
            );
        }

        private static bool IsInvalidParent(OraConstraintStateItem node, OraToSnowContext context)
        {
            var parents = context.GetParents();

            // Every ancestor is scanned for the inline NULL column constraint. The MODIFY
            // CONSTRAINT check looks only at the direct parent.
            return parents.Any(context, (ctx, p)
                       => p is OraColumnInlineConstraint inlineConstraint && inlineConstraint.ColumnConstraint is SqlNullColumnConstraint
                   ) || context.Parent is OraModifyConstraintClause;
        }
    }
}
