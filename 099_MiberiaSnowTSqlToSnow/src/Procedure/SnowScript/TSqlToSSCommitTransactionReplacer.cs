/*
 * Replaces COMMIT TRANSACTION inside a script node, when migrating to Snowflake Scripting, with a
 * new argument-less COMMIT TRANSACTION that reads nothing from the source; unlike the
 * dynamic-block variant, it does not override SCPriority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSCommitTransactionReplacer : TSqlSingleReplaceAstDelegate<TSqlCommitTransaction, TSqlCommitTransaction, TSqlToSnowContext>
{
    protected override bool IsApplicable(TSqlCommitTransaction node, TSqlToSnowContext context)
        => context.IsInsideScriptNode() && context.ShouldMigrateToSnowScript;

    protected override TSqlCommitTransaction NewNode(TSqlCommitTransaction node, TSqlToSnowContext ctx)
        => TSql.CommitTransaction();
}
