/*
 * Only inside dynamic SQL, rewrites ROLLBACK TRAN or ROLLBACK TRANSACTION into a ROLLBACK without
 * that keyword, keeping the statement's options, for both the TSql and Sy pipelines.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Transforms ROLLBACK TRAN statements inside dynamic SQL blocks into a plain
/// ROLLBACK, which terminates the transaction in Snowflake.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDynamicBranchRollbackReplacer : TSqlSingleReplaceAstDelegate<SqlRollback, SqlRollback, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(SqlRollback node, TSqlToSnowContext context)
    {
        // All conditions must hold: the statement is inside a dynamic SQL block, the optional
        // keyword part is present, and it is a keyword of kind Tran or Transaction; any other
        // keyword is not matched.
        return context.IsInsideDynamicSqlBlock &&
               node.WorkOrTransaction is { HasValue: true } &&
               node.WorkOrTransaction.Value is SqlKeyword keyword &&
               (keyword.Kind == Keyword.Tran ||
                keyword.Kind == Keyword.Transaction);
    }

    protected override SqlRollback NewNode(SqlRollback node, TSqlToSnowContext ctx)
    {
        // Passing null drops the keyword, while node.Options are carried over.
        return Sql.Rollback(null, node.Options);
    }
}
