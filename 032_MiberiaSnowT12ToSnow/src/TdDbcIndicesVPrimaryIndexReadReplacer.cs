/*
 * Replaces a table reference that the item's decorations mark as a primary-index read with an
 * empty relation built from that reference. The relation's derived table is tagged with a
 * primary-indices-not-supported issue. Children of the matched reference are not visited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDbcIndicesVPrimaryIndexReadReplacer : TdSingleReplaceAstDelegate<
        SqlTableOrQueryFactor, SqlTableFactor, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Planned;

    protected override void BeforeChildren(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx)
    {
        ctx.Visitor.SkipChildren();
    }

    protected override bool IsApplicable(SqlTableOrQueryFactor node, T12ToSnowReplacerContext context)
    {
        // Applicability rests only on a decoration on the current item instance, not on the shape
        // of the node.
        return TdDecorations.IsDbcIndicesVPrimaryIndexRead(node, context.ItemInstance);
    }

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx)
    {
        var newNode = TdDbcIndicesVPrimaryIndexRead.BuildEmptyRelation(node);
        EwiProcessor.AddEwiDecoration(newNode.DerivedTable, ctx, IssueName.PrimaryIndicesNotSupported);
        return newNode;
    }
}
