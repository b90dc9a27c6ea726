using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles CREATE PARTITION FUNCTION statements.
///     Snowflake manages storage automatically through micro-partitions, so the partition function
///     and its range boundaries are dropped with a comment. If the partitioning served large
///     ordered scans, the comment suggests ALTER TABLE ... CLUSTER BY (cols).
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCreatePartitionFunctionPreprocess
    : BaseSearchAstDelegate<TSqlCreatePartitionFunction, TSqlPreProcessContext>
{
    /// <summary>
    /// Public reason text; it names the lost range boundaries and suggests a clustering key as the
    /// alternative.
    /// </summary>
    public const string RemovalReason =
        "CREATE PARTITION FUNCTION HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE MANAGES STORAGE AUTOMATICALLY " +
        "WITH MICRO-PARTITIONS, SO THE RANGE BOUNDARIES ARE NOT CARRIED OVER. IF THE PARTITIONING " +
        "SERVED LARGE ORDERED SCANS, DEFINE A CLUSTERING KEY WITH ALTER TABLE ... CLUSTER BY (COLS) " +
        "INSTEAD.";

    /// <summary>
    /// Tags the partition function with the shared partition issue code and this reason, the same
    /// pattern as the other partition rules.
    /// </summary>
    protected override void Visit(TSqlCreatePartitionFunction node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedPartition,
            RemovalReason);
    }
}
