/*
 * Replaces a path id with the shared Path1IdNullNode marker when its symbol, resolved against the
 * first SclPath in the parent list, equals NotRequiredFullName exactly.
 * SclFunctionNotRequiredReplacer's GetNewPaths truncates paths at this marker.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using SclReplacer = Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.SclReplacer<Snowflake.SnowConvert.Scala.AST.SclPath1Id, Snowflake.SnowConvert.Scala.AST.SclPath1Id>;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions.NotRequired;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclPath1IdReplacer : SclReplacer
{
    public override int Priority => 2;

    protected override bool ShouldTransform(SclPath1Id node, IPySclReplacerContext context)
    {
        // Without an SclPath among the parents, there is nothing to resolve against, so the id is
        // left alone.
        var parent = context.Parents.OfType<SclPath>().FirstOrDefault();
        if (parent == null)
        {
            return false;
        }

        var fullName = context.SclSymbolResolver.GetSymbolWithParent(node, parent)?.FullName;
        return SclReplacerUtils.NotRequiredFullName.Equals(fullName);
    }

    protected override bool Transform(SclPath1Id node, IPySclReplacerContext context, SclPath1Id originalNode,
        out SclPath1Id result)
    {
        // Returns the shared marker instead of deleting the node. The path is shortened only when
        // the enclosing expression is rebuilt.
        result = SclNullNodeUtils.Path1IdNullNode;
        return true;
    }
}
