/*
 * Replaces COMMIT TRANSACTION inside a dynamic SQL block, when migrating to Snowflake Scripting,
 * with a new argument-less COMMIT TRANSACTION, at priority level 10.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDynamicBranchCommitTransactionReplacer : TSqlSingleReplaceAstDelegate<TSqlCommitTransaction, TSqlCommitTransaction, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.PriorityLevel10;

    protected override bool IsApplicable(TSqlCommitTransaction node, TSqlToSnowContext context)
        => context.IsInsideDynamicSqlBlock && context.ShouldMigrateToSnowScript;

    /// <summary>
    /// Nothing from the source node is passed in, so a transaction name on the original is not
    /// carried over.
    /// </summary>
    protected override TSqlCommitTransaction NewNode(TSqlCommitTransaction node, TSqlToSnowContext ctx)
        => TSql.CommitTransaction();
}
