using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.RSToSnow.Copy;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Static branch COPY pre-pass. Marks the shapes of a compound block that the
/// static branch copy analysis recognizes, and records the eligible dynamic SQL
/// blocks and the recognized holder ids on the compound block.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSStaticBranchCopyPreProcess : BaseSearchAstDelegate<SqlCompoundStat, RSToSnowPreProcessContext>
{
    protected override void Visit(SqlCompoundStat node, RSToSnowPreProcessContext ctx)
    {
        // The same call reports both the eligible blocks and the holder ids through the out
        // parameter.
        var eligibleBlocks = RSStaticBranchCopyLocation.MarkRecognizedShapes(
            node.GetStatements(), ctx.ItemInstance, out var holderIds);
        // Compound blocks without any eligible block receive no decoration, not even empty lists.
        if (eligibleBlocks.Count <= 0)
        {
            return;
        }

        RSDecorations.SetStaticBranchCopyBlocks(node, ctx.ItemInstance, eligibleBlocks);
        RSDecorations.SetStaticBranchCopyHolderIds(node, ctx.ItemInstance, holderIds);
    }
}
