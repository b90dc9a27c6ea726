using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles ALTER PARTITION SCHEME statements.
///     Snowflake has no filegroups and manages storage automatically, so the next used filegroup
///     assignment is dropped with a comment. If the partitioning served large ordered scans, the
///     comment suggests ALTER TABLE ... CLUSTER BY (cols).
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlAlterPartitionSchemePreprocess
    : BaseSearchAstDelegate<TSqlAlterPartitionScheme, TSqlPreProcessContext>
{
    /// <summary>
    /// Uses the shared partition issue code; the inline text adds the clustering key advice
    /// specific to partition schemes.
    /// </summary>
    protected override void Visit(TSqlAlterPartitionScheme node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedPartition,
            "ALTER PARTITION SCHEME HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO FILEGROUPS AND " +
            "MANAGES STORAGE AUTOMATICALLY WITH MICRO-PARTITIONS. THE NEXT USED FILEGROUP ASSIGNMENT " +
            "IS NOT CARRIED OVER; IF THE PARTITIONING SERVED LARGE ORDERED SCANS, DEFINE A CLUSTERING " +
            "KEY WITH ALTER TABLE ... CLUSTER BY (COLS) INSTEAD.");
    }
}
