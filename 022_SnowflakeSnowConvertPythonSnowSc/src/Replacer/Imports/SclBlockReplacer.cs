/*
 * Drops flagged import statements from a Scala block. ShouldTransform lets a block through only
 * when some nested compound node is flagged by SclIssueReplacerUtils.ShouldBeRemoved. Transform
 * then rebuilds the block from the filtered statements.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Imports;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclBlockReplacer : SclReplacer<SclBlock, SclBlock>
{
    public override int Priority => 1;

    protected override bool ShouldTransform(SclBlock node, SmaContext.IPySclReplacerContext context)
    {
        // Because this checks descendants, a flagged import anywhere under the block starts the
        // rewrite, and blocks with nothing flagged are left as they are.
        return node.DescendentCompounds().Any(SclIssueReplacerUtils.ShouldBeRemoved);
    }

    protected override bool Transform(SclBlock node, SmaContext.IPySclReplacerContext context, SclBlock originalNode, out SclBlock result)
    {
        var statements = CleanStatements(node.Stats);
        // The kept statements are joined again with SclSemi separators. Returning true makes the
        // copy stand in for the node.
        result = node.Copy(statements.ToSeq<SclBlockStat, SclSemi>());
        return true;
    }

    private List<SclBlockStat> CleanStatements(Sequence<SclBlockStat, SclSemi> blockStats)
    {
        // Any statement that is not an import is kept, and so is any import whose Import part is
        // not flagged.
        return blockStats.Where(stat => stat is not SclBlockStatImport statImport || !SclIssueReplacerUtils.ShouldBeRemoved(statImport.Import)).ToList();
    }
}
