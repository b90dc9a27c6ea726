using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Identifies the <c>TRY</c> and <c>CATCH</c> shape used when a procedure manages a SQL Server transaction.
/// </summary>
public static class TSqlCatchShape
{
    /// <summary>
    /// Compared against the literal's text, so "0" matches but "00" or "0.0" do not.
    /// </summary>
    private const string NoOpenTransaction = "0";
    private const string XactStateFunctionName = "XACT_STATE";

    /// <summary>
    /// Indicates whether a TRY CATCH rolls a transaction back before inspecting the error.
    /// </summary>
    /// <param name="tryCatch">
    /// The TRY CATCH statement whose first catch statement is inspected.
    /// </param>
    /// <param name="isTranCount">
    /// A predicate that identifies the transaction nesting count.
    /// </param>
    public static bool RollsBackFirst(
        TSqlTryCatchStatement tryCatch,
        Func<TSqlAtNameExpr, bool> isTranCount)
    {
        var catchStatement = tryCatch.CatchStatement;
        // An empty CATCH block never rolls back, so it is reported as not rolling back first.
        if (catchStatement.Count == 0)
        {
            return false;
        }

        // Only the first CATCH statement counts. A bare full ROLLBACK qualifies only when the TRY
        // block itself began the transaction; otherwise the guarded form is required.
        return IsTransactionRollbackGuard(catchStatement[0], isTranCount)
            || (IsFullRollback(catchStatement[0])
                && StartsWithBeginTransaction(tryCatch));
    }

    /// <summary>
    /// Indicates whether the TRY block owns the transaction by starting it.
    /// </summary>
    public static bool StartsWithBeginTransaction(TSqlTryCatchStatement tryCatch)
        => tryCatch.TryStatement.Count > 0
            && Unwrap(tryCatch.TryStatement[0]) is TSqlBeginTransaction;

    /// <summary>
    /// Identifies a TRY or CATCH statement that controls the procedure transaction.
    /// </summary>
    public static bool IsTransactionControl(IAst node)
        => node is TSqlBeginTransaction
            or SqlBeginTransaction
            or ISqlCommit
            or TSqlSaveTransaction
            || node is SqlRollback
            { Options: { IsEmpty: false } };

    /// <summary>
    /// Indicates whether a CATCH statement rolls back the entire transaction.
    /// </summary>
    public static bool IsFullRollback(ISqlStatement statement)
        => Unwrap(statement) is SqlRollback
        { Options.IsEmpty: true };

    /// <summary>
    /// Indicates whether a CATCH statement is X's transaction guard `IF @@TRANCOUNT > 0 ROLLBACK`.
    /// </summary>
    public static bool IsTransactionRollbackGuard(
        ISqlStatement statement,
        Func<TSqlAtNameExpr, bool> isTranCount)
    {
        // The guard must be a plain IF with no ELSE IF or ELSE and exactly one statement; any
        // extra branch means the rollback is not the whole reaction.
        if (Unwrap(statement) is not SqlBaseIf
            {
                Else: { HasValue: false },
                ElseIf.Count: 0,
                Statements: { Count: 1 }
            } guard
            || !IsOpenTransactionTest(
                Unparenthesize(guard.ConditionalExpression),
                isTranCount))
        {
            return false;
        }

        // A rollback to a savepoint carries options, so it does not count as the guard's rollback.
        return IsFullRollback(guard.Statements[0]);
    }

    /// <summary>
    /// Removes redundant parentheses around an expression.
    /// </summary>
    public static SqlExpr Unparenthesize(SqlExpr expression)
    {
        var current = expression;
        while (true)
        {
            switch (current)
            {
                // Only a single-expression parenthesis is peeled; a list such as (a, b) stops the
                // loop and is returned as is.
                case SqlParenthesizedExpr
                {
                    Expr: { Count: 1 } expressions
                }:
                    current = expressions[0];
                    break;
                case SqlParenthesizedBooleanValueExpression parenthesized:
                    current = parenthesized.BooleanValueExpression;
                    break;
                default:
                    return current;
            }
        }
    }

    /// <summary>
    /// Removes statement wrappers that do not change the transaction contract.
    /// </summary>
    public static ISqlStatement Unwrap(ISqlStatement statement)
    {
        var current = statement;
        while (current is ISqlStatementWithTermination withTermination)
        {
            var inner = withTermination.GetStatement();
            // Stops when a wrapper yields itself or nothing, which would otherwise loop forever.
            if (inner is null || ReferenceEquals(inner, current))
            {
                return current;
            }

            current = inner;
        }

        return current;
    }

    private static bool IsOpenTransactionTest(
        SqlExpr condition,
        Func<TSqlAtNameExpr, bool> isTranCount)
    {
        // XACT_STATE() <> 0 is accepted with the call on either side, while @@TRANCOUNT > 0 is
        // accepted only with the name on the left.
        if (condition is SqlDifferent or SqlNotEq)
        {
            var comparison = (SqlBinaryOperation)condition;
            var left = Unparenthesize(comparison.Left);
            var right = Unparenthesize(comparison.Right);
            return
                (IsXactStateCall(left) && IsNoOpenTransactionLiteral(right))
                || (IsNoOpenTransactionLiteral(left) && IsXactStateCall(right));
        }

        return condition is SqlGt
            {
                Left: TSqlAtNameExpr transactionCount,
                Right: SqlLiteralExpr { Literal: { Text: NoOpenTransaction } }
            } && isTranCount(transactionCount);
    }

    /// <summary>
    /// Indicates whether an expression calls the transaction state function without arguments.
    /// </summary>
    public static bool IsXactStateCall(IAst node)
        => node is SqlFunctionExpr
        {
            // Only an unqualified name matches, so a schema-qualified XACT_STATE call is rejected.
            Name: TSqlSingleNameExpr name,
            ArgumentList.Arguments.Count: 0
        } && name.Name.Text.Equals(
            XactStateFunctionName,
            StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Requires an integer literal, so a string '0' compared with XACT_STATE() does not count.
    /// </summary>
    private static bool IsNoOpenTransactionLiteral(SqlExpr expression)
        => expression is SqlLiteralExpr
            { Literal: { Kind: LiteralKind.Integer, Text: NoOpenTransaction } };
}
