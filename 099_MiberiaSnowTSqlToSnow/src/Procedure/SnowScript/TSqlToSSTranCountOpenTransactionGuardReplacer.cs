/*
 * Registers under the TSql->Snow export a high-priority single-node replacer that, only when Snow
 * Script output is requested, matches a comparison of the session transaction counter with a
 * literal zero and swaps the whole comparison for a CURRENT_TRANSACTION() null test. IsApplicable
 * checks the operands for each operator, and NewNode builds the replacement from the operator kind
 * alone.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

// Rewrites a session transaction-count guard compared with zero into a
// CURRENT_TRANSACTION() null test when migrating to Snow Script:
// `@@TRANCOUNT = 0` becomes `CURRENT_TRANSACTION() IS NULL`, while
// `@@TRANCOUNT <> 0`, `@@TRANCOUNT != 0` and `@@TRANCOUNT > 0` become
// `CURRENT_TRANSACTION() IS NOT NULL`.
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSTranCountOpenTransactionGuardReplacer : TSqlSingleReplaceAstDelegate<
    SqlEvaluationOperation,
    SqlExpr,
    TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlEvaluationOperation node, TSqlToSnowContext context)
    {
        if (!context.ShouldMigrateToSnowScript) return false;
        var operation = node as SqlBinaryOperation;

        // Equality and both inequality forms accept the counter on either side, so `0 =
        // @@TRANCOUNT` matches too; greater-than accepts only the counter on the left.
        return node switch
        {
            SqlEql => IsOpenTransactionTest(operation.Left, operation.Right, context) || IsOpenTransactionTest(operation.Right, operation.Left, context),
            SqlNotEq => IsOpenTransactionTest(operation.Left, operation.Right, context) || IsOpenTransactionTest(operation.Right, operation.Left, context),
            SqlDifferent => IsOpenTransactionTest(operation.Left, operation.Right, context) || IsOpenTransactionTest(operation.Right, operation.Left, context),
            SqlGt => IsOpenTransactionTest(operation.Left, operation.Right, context),
            _ => false,
        };
    }

    protected override SqlExpr NewNode(
        SqlEvaluationOperation node,
        TSqlToSnowContext ctx
    )
    {
        var currentTransaction = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"CURRENT_TRANSACTION"));
        // Only SqlEql gets the predicate without the NOT keyword; every other operator that passed
        // IsApplicable gets NOT.
        return node is SqlEql
            ? Sql.NullPredicate(currentTransaction, Sql.NullPredicateIsNotNull())
            : Sql.NullPredicate(currentTransaction, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
    }

    /// <summary>
    /// The counter must be an at-name for the transaction count that resolves as a session global,
    /// and the other side must be the zero literal.
    /// </summary>
    private static bool IsOpenTransactionTest(
        SqlExpr counter,
        SqlExpr depth,
        TSqlToSnowContext context
    ) => counter is TSqlAtNameExpr atName
         && TSqlToSSAtNameBinding.IsTranCount(atName)
         && TSqlSystemVariableUtils.IsSessionGlobal(atName, context)
         && IsClosedDepth(depth);
    private const string ClosedDepth = "0";
    /// <summary>
    /// Compares the literal's source text, so `00` or `0.0` does not match.
    /// </summary>
    private static bool IsClosedDepth(SqlExpr depth)
        => depth is SqlLiteralExpr { Literal.Text: ClosedDepth };
}
