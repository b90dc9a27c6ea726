/*
 * Keeps the BigQuery WITH PARTITION COLUMNS table option in place while skipping its children, and
 * marks it with a warning that hive-partitioned external tables are not supported.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQWithPartitionColumnsTableOptionReplacer : SingleReplaceAstDelegate<BQWithPartitionColumnsTableOption, BQWithPartitionColumnsTableOption, BQToSnowContext>
{
    /// <summary>
    /// Skipping the children means no other replacer rewrites the partition column list beneath
    /// this option.
    /// </summary>
    protected override void BeforeChildren(BQWithPartitionColumnsTableOption node, BQToSnowContext ctx)
    {
        // Skip the visit of the partition columns
        ctx.Visitor.SkipChildren();
    }

    /// <summary>
    /// The same node instance is returned, so the only change is the added warning decoration.
    /// </summary>
    protected override BQWithPartitionColumnsTableOption NewNode(BQWithPartitionColumnsTableOption node, BQToSnowContext ctx)
    {
        var processedNode = node;
        EwiProcessor.AddEwiDecoration(processedNode, ctx, IssueName.HivePartitionedExternalTableNotSupported);
        return processedNode;
    }
}
