using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using SnowFlakeAst = Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// Recognizes an if statement whose tests are all existence checks and whose arms hold only
/// index DDL, and collects the statements of its arms that run no code so the caller can take
/// them out before printing.
/// </summary>
public static class TSqlRemovedIndexDdlGuard
{
    /// <summary>
    /// Whether every test of the if statement is an existence check and its arms hold only
    /// index DDL, with at least one index statement among them.
    /// </summary>
    public static bool GuardsOnlyIndexDdl(SqlBaseIf ifStatement)
    {
        // The count is what rejects an if statement whose arms are empty or hold only nested if
        // statements with no index statement, which would otherwise pass as holding only index
        // DDL.
        var count = 0;
        return HoldsOnlyIndexDdl(ifStatement, ref count) && count > 0;
    }

    /// <summary>
    /// When the statement is an if statement decorated as guarding only removed index DDL and
    /// is not itself known never to run, collects the statements of its arms that run no code.
    /// Fails when any arm is missing or holds a statement that runs code.
    /// </summary>
    public static bool TryGetRemovedStatements(ISqlStatement statement, IDecorable instance, [NotNullWhen(true)] out List<ISqlStatement>? removedStatements)
    {
        removedStatements = null;
        // An if statement already known never to run is left to the other handling, so its
        // statements are not collected twice.
        if (Unwrap(statement) is not SqlBaseIf ifStatement
            || !TSqlDecorations.GuardsOnlyRemovedIndexDdl(ifStatement, instance)
            || EmptyBranchGuard.IsNonExecutable(ifStatement, instance))
        {
            return false;
        }
        var removed = new List<ISqlStatement>();
        foreach (var arm in Arms(ifStatement))
        {
            // A missing arm fails the whole removal rather than being treated as empty, so nothing
            // is returned unless every arm was inspected.
            if (arm == null || !TryCollect(arm, instance, removed))
            {
                return false;
            }
        }
        // Assigned only after every arm succeeded, so a failure never hands back a partial list.
        removedStatements = removed;
        return true;
    }

    /// <summary>
    /// Whether the test and every elseif test are existence checks and every arm holds only
    /// index DDL, counting the index statements found.
    /// </summary>
    private static bool HoldsOnlyIndexDdl(SqlBaseIf ifStatement, ref int indexStatementCount)
    {
        if (!IsExistenceTest(ifStatement.ConditionalExpression))
        {
            return false;
        }
        foreach (var elseIf in ifStatement.ElseIf ?? Enumerable.Empty<SqlElseIf>())
        {
            if (!IsExistenceTest(elseIf.ConditionalExpression))
            {
                return false;
            }
        }
        // A null arm fails the check, so an if statement with a missing then block never counts as
        // guarding index DDL.
        foreach (var arm in Arms(ifStatement))
        {
            if (arm == null)
            {
                return false;
            }
            foreach (var statement in arm)
            {
                if (!HoldsOnlyIndexDdl(statement, ref indexStatementCount))
                {
                    return false;
                }
            }
        }
        return true;
    }

    private static bool HoldsOnlyIndexDdl(ISqlStatement statement, ref int indexStatementCount)
    {
        var unwrapped = Unwrap(statement);
        // Each index statement adds one, including those inside nested if statements and plain
        // blocks, so one CREATE INDEX in an elseif arm is enough to reach a count of 1.
        if (unwrapped is SqlCreateIndex or TSqlDropIndex)
        {
            indexStatementCount++;
            return true;
        }
        if (unwrapped is SqlBaseIf @if)
        {
            return HoldsOnlyIndexDdl(@if, ref indexStatementCount);
        }
        // A block without an exception handler counts as the statements inside it; a block
        // with one does not qualify.
        if (unwrapped is SqlCompoundStat compound && compound.Statements is not null
            && !compound.Exception.HasValue)
        {
            foreach (var inner in compound.Statements)
            {
                if (!HoldsOnlyIndexDdl(inner, ref indexStatementCount))
                {
                    return false;
                }
            }
            return true;
        }
        // Any other statement, including a null statement, disqualifies the whole if statement.
        return false;
    }

    /// <summary>
    /// `EXISTS (...)`, seen through any NOT and parentheses, or a null check whose operand is
    /// a function call.
    /// </summary>
    private static bool IsExistenceTest(SqlExpr? condition)
    {
        var expression = condition?.GetExpr();
        // Strips any depth of NOT and parentheses, so NOT (NOT (EXISTS (...))) still counts; a
        // missing operand ends the loop with null and fails the test.
        while (expression is SqlNot or SqlParenthesizedBooleanValueExpression)
        {
            if (expression is SqlNot not)
            {
                expression = not.Expr?.GetExpr();
            }
            else if (expression is SqlParenthesizedBooleanValueExpression boolParen)
            {
                expression = boolParen.BooleanValueExpression?.GetExpr();
            }
        }
        return expression is SqlExistsPredicate
            || (expression is ISqlNullCheck check && check.GetNullCheckOperand()?.GetExpr() is SqlFunctionExpr);
    }

    /// <summary>
    /// Every statement block of the if statement: the then block, each elseif block and the
    /// else block.
    /// </summary>
    private static IEnumerable<IEnumerable<ISqlStatement>?> Arms(SqlBaseIf ifStatement)
    {
        yield return ifStatement.Statements;
        foreach (var elseIf in ifStatement.ElseIf ?? Enumerable.Empty<SqlElseIf>())
        {
            yield return elseIf.Statements;
        }
        // The else arm is yielded only when present, whereas a then or elseif arm is yielded even
        // when its statements are null, so callers must handle null.
        if (ifStatement.Else.HasValue)
        {
            yield return ifStatement.Else.Value.Statements;
        }
    }

    /// <summary>
    /// Collects the statements that run no code, skipping null statements and descending into
    /// blocks without an exception handler; fails on the first statement that runs code.
    /// </summary>
    private static bool TryCollect(IEnumerable<ISqlStatement> statements, IDecorable instance, List<ISqlStatement> removed)
    {
        foreach (var child in statements)
        {
            // A null statement fails the collection rather than being skipped.
            if (child == null)
            {
                return false;
            }
            var unwrapped = Unwrap(child);
            // A null statement is neither collected nor rejected; it is simply passed over.
            if (unwrapped is SqlNullStatement)
            {
                continue;
            }
            // A block already known never to run falls through and is collected whole; only a
            // block that may run is opened up.
            if (unwrapped is SqlCompoundStat block
                && !EmptyBranchGuard.IsNonExecutable(block, instance))
            {
                // A runnable block with an exception handler, or with no statement list, fails
                // because its contents cannot be taken out piecemeal.
                if (!block.Exception.HasValue && block.Statements is not null && TryCollect(block.Statements, instance, removed))
                {
                    continue;
                }
                return false;
            }
            // Checked one statement at a time so the first statement that runs code stops the
            // walk.
            if (EmptyBranchGuard.HasExecutableStatement(new[] { child }, instance))
            {
                return false;
            }
            removed.Add(child);
        }
        return true;
    }

    /// <summary>
    /// The statement out of the termination wrappers around it.
    /// </summary>
    private static ISqlStatement Unwrap(ISqlStatement statement)
    {
        // The reference check stops the loop when a wrapper returns itself, which would otherwise
        // never end.
        while (statement is ISqlStatementWithTermination withTermination
            && withTermination.GetStatement() is { } inner
            && !ReferenceEquals(inner, statement))
        {
            statement = inner;
        }
        return statement;
    }
}
