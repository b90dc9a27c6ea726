/*
 * Reports one EncodingArtifactRemoved diagnostic for each encoding-artifact comment counted on a
 * statement, leaving the statement itself unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdEncodingArtifactReplacer
    : TdSingleReplaceAstDelegate<TdsStat, TdsStat, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdsStat node, T12ToSnowReplacerContext context)
    {
        return TdDecorations.GetEncodingArtifactCommentCount(node, context.ItemInstance) > 0;
    }

    protected override TdsStat NewNode(TdsStat node, T12ToSnowReplacerContext ctx)
    {
        var replacement = node;

        var count = TdDecorations.GetEncodingArtifactCommentCount(node, ctx.ItemInstance);
        // Each diagnostic is registered directly rather than attached as a decoration, so a count
        // of 3 gives three registered entries for the same node.
        for (var i = 0; i < count; i++)
        {
            var ewi = EwiProcessor.CreateEwi(node, ctx, IssueName.EncodingArtifactRemoved);
            EwiProcessor.RegisterEwi(ctx, EwiProcessor.PrepareEwiArguments(ewi, ctx));
        }

        return replacement;
    }
}
