/*
 * Drops HvStored nodes through BaseRemoveNodeReplacer. When the node sits directly under a create
 * external table statement, it first records a flag on that statement for the current item.
 */
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

#region HvStoredAsReplacer
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvStoredAsReplacer : BaseRemoveNodeReplacer<HvStored, HvToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool ReplaceNode(HvStored node, HvToSnowContext context, out HvStored result)
    {
        // Only a SqlCreateExternalTable parent gets the flag; under any other parent the node is
        // just removed. The flag is set before the base call so the statement keeps a trace of the
        // clause being dropped.
        if (context.Parent is SqlCreateExternalTable createExternalTable)
        {
            createExternalTable.SetShouldAddStoredAsNorvevexKey(context.ItemInstance);
        }

        return base.ReplaceNode(node, context, out result);
    }
}
#endregion
