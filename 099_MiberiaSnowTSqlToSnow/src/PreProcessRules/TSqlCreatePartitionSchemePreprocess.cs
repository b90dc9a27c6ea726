using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles CREATE PARTITION SCHEME statements.
///     Snowflake has no filegroups and manages storage automatically, so the filegroup mapping is
///     dropped with a comment. If the partitioning served large ordered scans, the comment
///     suggests ALTER TABLE ... CLUSTER BY (cols).
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCreatePartitionSchemePreprocess
    : BaseSearchAstDelegate<TSqlCreatePartitionScheme, TSqlPreProcessContext>
{
    /// <summary>
    /// Public reason text; it names the lost filegroup mapping and suggests a clustering key.
    /// </summary>
    public const string RemovalReason =
        "CREATE PARTITION SCHEME HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO FILEGROUPS AND MANAGES " +
        "STORAGE AUTOMATICALLY WITH MICRO-PARTITIONS, SO THE FILEGROUP MAPPING IS NOT CARRIED OVER. " +
        "IF THE PARTITIONING SERVED LARGE ORDERED SCANS, DEFINE A CLUSTERING KEY WITH " +
        "ALTER TABLE ... CLUSTER BY (COLS) INSTEAD.";

    /// <summary>
    /// Tags the partition scheme with the shared partition issue code and this reason.
    /// </summary>
    protected override void Visit(TSqlCreatePartitionScheme node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedPartition,
            RemovalReason);
    }
}
