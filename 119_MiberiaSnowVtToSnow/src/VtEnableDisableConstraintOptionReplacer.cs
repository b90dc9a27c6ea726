/*
 * Translation rule for ENABLED/DISABLED constraint options. Inside a check constraint, a disabled
 * option is dropped and the drop is recorded in the context; every other option maps to a
 * Snowflake enable or disable option.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.SnowFlake;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Vt.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class VtEnableDisableConstraintOptionReplacer :
        SingleReplaceAstDelegate<VtEnabledDisabledConstraintOption, SfEnableDisableConstraintOption, VtToSnowContext>
    {
       
        protected override SfEnableDisableConstraintOption NewNode(VtEnabledDisabledConstraintOption node, VtToSnowContext ctx)
        {
            if ((EnabledDisabled)node.EnabledDisabled.Kind != EnabledDisabled.Enabled && ctx.IsInsideCheckConstraint)
            {
                // Leaves a flag on the shared context recording that a disabled option was dropped
                // here.
                ctx.PendingCheckConstraintDisableRemoved = true;
                return null; // remove disable from inline CHECK
            }

            // Any kind other than Enabled becomes Disable, so only an explicit Enabled yields
            // Enable.
            return (EnabledDisabled)node.EnabledDisabled.Kind != EnabledDisabled.Enabled
                 ? Sf.EnableDisableConstraintOption(Sql.EnableDisableKeyword(EnableDisable.Disable))
                 : Sf.EnableDisableConstraintOption(Sql.EnableDisableKeyword(EnableDisable.Enable));
        }
    }
}
