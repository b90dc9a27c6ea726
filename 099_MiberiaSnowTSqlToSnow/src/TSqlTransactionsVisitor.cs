using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// <para>
/// Visitor for explicit transactions. Decreases the count of nested transactions for each COMMIT.
/// Resets the counter to 0 on ROLLBACK without a transaction name or with the name of the parent
/// transaction.
/// </para>
/// <para>
/// Unwrapping the count of nested transactions and updating
/// <see cref="TSqlPreConversionAssessmentContext.HasNestedTransactions"/> is handled by
/// <see cref="TSqlNestedTransactionsInProceduresVisitor{TNode}"/>, which is the parent class of this visitor.
/// </para>
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlTransactionsVisitor : TSqlNestedTransactionsInProceduresVisitor<ISqlTcl>
{
    protected override bool IsApplicable(ISqlTcl node, TSqlPreConversionAssessmentContext ctx)
    {
        // Only COMMIT and ROLLBACK change the count here; other control statements are ignored.
        return base.IsApplicable(node, ctx) && node is TSqlCommitTransaction or SqlRollback;
    }

    protected override void EnterNodeLogic(ISqlTcl node, TSqlPreConversionAssessmentContext ctx)
    {
        switch (node)
        {
            // A named rollback for an inner transaction leaves the count unchanged.
            case SqlRollback rollback when VerifyRollbackName(rollback, ctx):
                ctx.NestedTransactionsCount = 0;
                break;
            case TSqlCommitTransaction:
                // Each commit closes one level.
                ctx.NestedTransactionsCount--;
                break;
        }
    }

    private static bool VerifyRollbackName(SqlRollback node, TSqlPreConversionAssessmentContext ctx)
    {
        var rollbackName = node
            .Options
            .FirstOrDefault(x => x is TSqlRollbackName) as TSqlRollbackName;
        // A rollback with no name always resets the count.
        return rollbackName == null || rollbackName
            .TransactionName
            .GetName()
            .Equals(GetTransactionName(ctx.ParentTransaction));
    }

    private static string GetTransactionName(TSqlTransaction node)
    {
        // With no parent or an unnamed parent, only an empty name matches.
        return node != null && node.TransactionName.HasValue
            ? node.TransactionName.Value.GetName()
            : string.Empty;
    }
}
