/*
 * Collects the statements that follow an unconditional RETURN in the same statement list, together
 * with all their descendants, into a set compared by reference. Statement lists are taken from a
 * stack and each is scanned in order. Statements reached before a RETURN push their nested lists,
 * so branches and loop bodies are judged on their own. A body with an unread list or any GOTO
 * yields an empty set.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Identifies T-SQL nodes that X discards through <c>Manual(0096)</c> after an unconditional <c>RETURN</c>.
/// </summary>
public static class TSqlUnreachableStatementFinder
{
    /// <summary>
    /// Finds statements in T-SQL order. A discarded child root hides its compound statements.
    /// </summary>
    public static HashSet<IAst> FindNodes(TSqlRoutineBody body)
    {
        var discarded = new HashSet<IAst>(ReferenceEqualityComparer.Instance);
        // X's emitter demotes such a body to an empty procedure, so every call fact it holds would name a body that does not run.
        if (TSqlUnreadStatementListDetector.HoldsUnreadList(body)
            || body.Descendants(false).Any(node
                => node is SqlGoto || TSqlUnreadStatementListDetector.HoldsUnreadList(node)))
        {
            // A GOTO can jump to a label placed after a RETURN, so nothing is marked unreachable
            // here.
            return discarded;
        }

        var pending = new Stack<IEnumerable<ISqlStatement>>();
        pending.Push(body.Statements);

        while (pending.TryPop(out var statements))
        {
            var returned = false;
            // For [A, RETURN, B, IF ...], A and RETURN are kept, while B and the IF with all their
            // descendants are discarded and the IF's branches are never pushed.
            foreach (var withTermination in statements)
            {
                if (returned)
                {
                    discarded.Add(withTermination);
                    // Relies on each statement node implementing ICompound; otherwise this cast
                    // throws.
                    discarded.UnionWith(((ICompound)withTermination).Descendants(false));
                    continue;
                }

                var statement = Unwrap(withTermination);
                // A RETURN nested in an IF only ends that branch's list. The IF itself is not a
                // return, so its following siblings stay reachable.
                returned = statement is SqlReturnStatement;
                PushStatementLists(statement, pending);
            }
        }

        return discarded;
    }

    private static ISqlStatement Unwrap(ISqlStatement statement)
        => statement is TSqlStat { Stat: { } inner }
            ? inner
            : statement;

    private static void PushStatementLists(
        ISqlStatement statement,
        Stack<IEnumerable<ISqlStatement>> pending)
    {
        switch (statement)
        {
            case SqlCompoundStat compound:
                pending.Push(compound.Statements);
                break;
            case SqlBaseIf branch:
                pending.Push(branch.Statements);
                foreach (var elseIf in branch.ElseIf)
                {
                    pending.Push(elseIf.Statements);
                }

                if (branch.Else is { HasValue: true } elseBranch)
                {
                    pending.Push(elseBranch.Value!.Statements);
                }

                break;
            case SqlWhile whileStatement:
                pending.Push(whileStatement.Body.Statements);
                break;
            case TSqlTryCatchStatement tryCatch:
                pending.Push(tryCatch.TryStatement);
                pending.Push(tryCatch.CatchStatement);
                break;
            case SqlLabeledStat labeled:
                pending.Push(new[] { labeled.Statement });
                break;
            case TSqlLabeledMultiStat labeled:
                pending.Push(labeled.Statements);
                break;
        }
    }
}
