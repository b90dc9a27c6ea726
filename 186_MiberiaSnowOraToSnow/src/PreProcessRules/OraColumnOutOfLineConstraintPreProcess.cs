/*
 * Marks the table constraint inside an out-of-line constraint as disabled when its state lists a
 * DISABLE keyword. It does this before the children are visited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraColumnOutOfLineConstraintPreProcess : BaseSearchAstDelegate<OraColumnOutOfLineConstraint, OraPreprocessContext>
    {
        /// <summary>
        /// Matched with a case-insensitive comparison, so disable also counts.
        /// </summary>
        private const string DisableState = "DISABLE";

        protected override void BeforeChildren(OraColumnOutOfLineConstraint node, OraPreprocessContext ctx)
        {
            // A missing state leaves the constraint unmarked, and so does a state without DISABLE.
            if (node.State is { HasValue: true } && 
                node.State.Value.Items.OfType<OraConstraintStateEnableDisable>()
                .Any(enableDisable => enableDisable.EnableDisableKeyword.Text.Equals(DisableState, StringComparison.OrdinalIgnoreCase)))
            {
                OraDecorations.MarkConstraintAsDisabled(node.Constraint.TableConstraint, ctx.ItemInstance);
            }
            base.BeforeChildren(node, ctx);
        }
    }
}
