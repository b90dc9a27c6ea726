/*
 * Rewrites BEGIN TRANSACTION inside a script node, when migrating to Snowflake Scripting, by
 * copying the node with the TRANSACTION keyword and with no name, no DISTRIBUTED, no mark and no
 * description. Issue decorations are placed above the copy: one when the source had a WITH MARK
 * clause, and one when a decoration records nested transactions.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSBeginTransactionReplacer : TSqlSingleReplaceAstDelegate<TSqlBeginTransaction, TSqlBeginTransaction, TSqlToSnowContext>
{
    private const string WithMarkClause = "WITH MARK";

    protected override bool IsApplicable(TSqlBeginTransaction node, TSqlToSnowContext context)
        => context is not null
            && context.ShouldMigrateToSnowScript
            && context.IsInsideScriptNode();

    protected override TSqlBeginTransaction NewNode(TSqlBeginTransaction node, TSqlToSnowContext ctx)
    {
        var replacement = node.Copy(
            transaction: Option.New((SqlWorkTransactionKeyword)WorkTransaction.Transaction),
            transactionName: Option<SqlName>.Empty,
            distributed: false,
            mark: false,
            description: Option<SqlExpr>.Empty,
            trackerTokenSource: ctx);

        // Tests the source node, because the copy has its mark cleared; the clause text is passed
        // as the issue's argument.
        if (node.Mark.HasValue)
        {
            EwiProcessor.AddEwiDecoration(
                replacement,
                ctx,
                IssueName.TransactionMarkNotSupported,
                CommentPos.Above,
                WithMarkClause);
        }

        // Reads the nested-transaction flag from the source node's decorations in the current item
        // instance, not from the copy.
        if (TSqlDecorations.GetTransactionWithNestedTransactions(node, ctx.ItemInstance))
        {
            EwiProcessor.AddEwiDecoration(
                replacement,
                ctx,
                IssueName.TransactionWithNestedTransactionsEmulationRequired,
                CommentPos.Above);
        }

        return replacement;
    }
}
