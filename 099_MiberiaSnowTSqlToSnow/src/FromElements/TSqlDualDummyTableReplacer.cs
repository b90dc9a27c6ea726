using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using SelveDor.Lineage;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.FromElements;

/// <summary>
/// Dual dummy table could appear sometimes in SELECT WITHOUT FROM scenario. It is dropped from the missing objects.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDualDummyTableReplacer : TSqlSingleReplaceAstDelegate<SqlName, SqlName, TSqlToSnowContext>
{
    /// <summary>
    /// High priority, so the missing-object entry is removed before normal-priority rules see this
    /// name.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlName node, TSqlToSnowContext context)
    {
        // Only names used as a table factor qualify; DUAL elsewhere is left alone.
        if (context.Parent is not SqlTableFactor)
            return false;

        var name = node.GetName();
        // Brackets are stripped first, so [DUAL] matches too; the match is case-insensitive.
        CommonUtils.RemoveBrackets(ref name);

        if (!name.Equals("DUAL", StringComparison.OrdinalIgnoreCase))
            return false;

        //If is DUAL on SELECT WITHOUT FROM scenario
        if (node.ShouldBeIgnored(context.ItemInstance))
            return true;

        // DUAL also qualifies when any enclosing node is marked to be ignored, not just the name
        // itself.
        foreach (var parent in context.GetParents())
        {
            if (parent.ShouldBeIgnored(context.ItemInstance))
                return true;
        }

        return false;
    }

    protected override SqlName NewNode(SqlName node, TSqlToSnowContext ctx)
    {
        // The name node stays in the tree; only its missing-object report entry is removed.
        TSqlMissingObjectNameRemover.RemoveFromMissingObjects(node, ctx, "DUAL");
        return node;
    }
}
