/*
 * Renames a member accessed with a dot. GetMatchingMapping resolves the member against the first
 * SclSimpleExprBase parent and looks up its cleaned full name. Transform replaces the member
 * identifier with the mapping's TargetSimpleName and keeps the old identifier's comments.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclTailExprDotIdReplacer : SclMappingReplacer<SclTailExprDotId, SclTailExprDotId>
{
    public override int Priority => 1;

    protected override bool Transform(IMapping[] matchingMappings, SclTailExprDotId node,
        IPySclReplacerContext ctx, out SclTailExprDotId result)
    {
        // Uses only the first mapping; the base ShouldTransform requires at least one.
        var comboDescription = matchingMappings.FirstOrDefault();
        // A local copy is needed because GetNodeComments takes the identifier by ref; the local is
        // not used afterwards.
        var id = node.Id;
        var comments = CommentUtils.GetNodeComments(ref id).ToCommentsStruct();
        // The new identifier carries the old comments, so they remain after the rename.
        var ident = Scl.Ident(comboDescription.TargetSimpleName, comments);
        result = node.Copy(null, ident);
        return true;
    }

    protected override IMapping GetMatchingMapping(SclTailExprDotId node, IPySclReplacerContext ctx)
    {
        var parent = ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
        var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, parent);
        // The name is cleaned before the lookup; an unresolved symbol passes null.
        var symbolFullName = SparkFullNameUtils.CleanFullName(symbol?.FullName);
        return RuleMappings.GetMappingValue(symbolFullName);
    }
}
