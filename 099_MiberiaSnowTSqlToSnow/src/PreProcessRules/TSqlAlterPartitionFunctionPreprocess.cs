using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles ALTER PARTITION FUNCTION statements.
///     Snowflake manages storage automatically through micro-partitions, so the SPLIT or MERGE of
///     range boundaries is dropped with a comment.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlAlterPartitionFunctionPreprocess
    : BaseSearchAstDelegate<TSqlAlterPartitionFunction, TSqlPreProcessContext>
{
    /// <summary>
    /// Text of the issue comment; it is public so other code can refer to the same wording.
    /// </summary>
    public const string RemovalReason =
        "ALTER PARTITION FUNCTION HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE MANAGES STORAGE AUTOMATICALLY " +
        "WITH MICRO-PARTITIONS, SO THE SPLIT OR MERGE OF RANGE BOUNDARIES IS NOT CARRIED OVER.";

    /// <summary>
    /// Tags the statement with the partition issue and the removal reason, so the output shows why
    /// it vanished.
    /// </summary>
    protected override void Visit(TSqlAlterPartitionFunction node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedPartition,
            RemovalReason);
    }
}
