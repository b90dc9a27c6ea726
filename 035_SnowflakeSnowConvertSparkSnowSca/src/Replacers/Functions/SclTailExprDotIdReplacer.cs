/*
 * Renames the field name in a Scala dot access such as .x to the target name of a matching
 * mapping. The mapping is found by resolving the node's symbol together with its nearest
 * SclSimpleExprBase ancestor, cleaning the full name, and looking it up in the rule mappings.
 * Comments attached to the old identifier are carried over to the new one.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Functions;

[PartNotDiscoverable, Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclTailExprDotIdReplacer : SclMappingReplacer<SclTailExprDotId, SclTailExprDotId>
{
    public override int Priority => 1;

    protected override bool Transform(IMapping[] matchingMappings, SclTailExprDotId node, PySclReplacerContext ctx,
        out SclTailExprDotId result)
    {
        var mapping = matchingMappings.FirstOrDefault();
        
        var nodeId = node.Id;
        // Reads the comments through a local copy of the id because GetNodeComments takes it by
        // ref.
        var nodeComments = CommentUtils.GetNodeComments(ref nodeId);
        var comments = CommentUtils.ToCommentsStruct(nodeComments);

        var fieldIdNode = Scl.Ident(mapping.TargetSimpleName, comments);
        // Only the identifier slot is replaced; the first slot is passed as default and the third
        // as null.
        result = node.Copy(default, fieldIdNode, null);
        return true;
    }

    protected override IMapping? GetMatchingMapping(SclTailExprDotId node, PySclReplacerContext ctx)
    {
        var parent = ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
        var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, parent);
        var symbolFullName = SparkFullNameUtils.CleanFullName(symbol?.FullName);
        return RuleMappings.GetMappingValue(symbolFullName);
    }
}
