/*
 * Removes import statements whose import expressions have all been dropped from Scala blocks.
 * ShouldTransform fires when any descendant compound is an import that ShouldBeRemoved reports as
 * empty. Transform then copies the block with only those import statements filtered out, keeping
 * every other statement in its original order.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Imports;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclBlockReplacer : SclReplacer<SclBlock, SclBlock>
{
    public override int Priority => 1;

    protected override bool ShouldTransform(SclBlock node, PySclReplacerContext context)
    {
        return node.DescendentCompounds(false).Any(SclIssueReplacerUtils.ShouldBeRemoved);
    }

    protected override bool Transform(SclBlock node, PySclReplacerContext context, SclBlock originalNode,
        out SclBlock result)
    {
        var cleanedStatements = CleanStatements(node.Stats);
        result = node.Copy(
            cleanedStatements.ToSeq<SclBlockStat, SclSemi>()
        );
        return true;
    }

    private List<SclBlockStat> CleanStatements(Sequence<SclBlockStat, SclSemi> blockStats)
    {
        // A statement is dropped only when it is an SclBlockStatImport whose import has zero
        // expressions. Non-import statements and imports that still hold expressions pass through.
        return blockStats.Where(stat => !(stat is SclBlockStatImport import && SclIssueReplacerUtils.ShouldBeRemoved(import.Import))).ToList();
    }
}
