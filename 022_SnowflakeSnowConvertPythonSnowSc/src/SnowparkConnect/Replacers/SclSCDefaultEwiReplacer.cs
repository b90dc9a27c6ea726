/*
 * Flags Spark API uses that have an EWI code in the conversion status data, and leaves the tree
 * unchanged. ShouldTransform gets the node's symbol through the overridable GetSymbol, cleans its
 * Spark full name and looks up the status item. Transform repeats that lookup, fetches the issue
 * from the catalog and collects the formatted message.
 */
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.SnowparkConnect.Replacers;

public abstract class SclSCDefaultEwiReplacer<TNode> : SclReplacer<TNode, TNode>
    where TNode : SclCompound, ISclCompound
{
    private const string SparkFullName = "org.apache.spark.";

    public override int Priority => 20;

    protected override bool ShouldTransform(TNode node, IPySclReplacerContext ctx)
    {
        var symbol = GetSymbol(node, ctx);
        // Only symbols under the org.apache.spark. prefix are looked up; unresolved symbols and
        // non-Spark names are skipped.
        if (symbol != null && symbol.FullName.StartsWith(SparkFullName))
        {
            var sparkFullName = SparkFullNameUtils.CleanFullName(symbol.FullName);

            var statusItem = ctx.ConversionStatusData.GetConversionStatusItem(sparkFullName);
            // A null or empty ScosEwi means no issue is recorded for this API, so nothing is
            // reported.
            return !string.IsNullOrEmpty(statusItem.ScosEwi);
        }

        return false;
    }

    protected override bool Transform(
        TNode node,
        IPySclReplacerContext ctx,
        TNode originalNode,
        out TNode result
    )
    {
        // This assumes ShouldTransform returned true for the same node, because the symbol is used
        // here without a null check.
        var symbol = GetSymbol(node, ctx);
        var sparkFullName = SparkFullNameUtils.CleanFullName(symbol.FullName);
        var statusItem = ctx.ConversionStatusData.GetConversionStatusItem(sparkFullName);
        var issue = ctx.EwiCatalog.GetIssue(statusItem.ScosEwi);

        var message = SclIssueReplacerUtils.GetIssueMessage(node, issue, ctx, sparkFullName);

        ctx.CollectEwi(message);
        // The node is returned as is; only the collected EWI records the finding.
        result = node;
        return true;
    }

    protected virtual ISclSymbol? GetSymbol(TNode node, IPySclReplacerContext ctx)
    {
        return ctx.SclSymbolResolver.GetSymbol(node);
    }
}
