/*
 * Walks a T-SQL routine body to find nested BEGIN TRAN / COMMIT TRAN pairs whose removal leaves
 * behaviour unchanged. A whole-tree scan first rejects routines that use GOTO or read @@TRANCOUNT
 * other than against zero. The nested walker then tracks a known transaction depth through
 * statement lists, branches, loops and TRY/CATCH, using null to mean unknown. It pairs each BEGIN
 * with a COMMIT in the same list. Global counters of transaction statements and commits let it
 * reject pairs with other transaction control between them, and let loops and CATCH blocks roll
 * back removals already recorded.
 */
using System.Collections.Generic;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Finds nested BEGIN TRAN / COMMIT TRAN pairs whose removal cannot be observed by the routine.
/// </summary>
public static class TSqlStaticNestedTransactionPairs
{
    private const string ClosedDepth = "0";
    private static readonly IdentifierNameComparer NameComparer = new(Miberia.Transact.SymbolTable.TSqlSymbolKeyFactory.Instance);

    /// <summary>
    /// Returns the BEGIN TRAN and COMMIT TRAN statements of pairs that run inside an already open
    /// transaction, provided the routine has no GOTO and only compares `@@TRANCOUNT` with zero.
    /// </summary>
    public static IReadOnlyList<ICompound> FindRemovableStatements(TSqlRoutineBody body)
    {
        // A walk started at depth 0 treats the routine as entered with no open transaction.
        if (body.Statements is null || !CannotObserveTransactionDepth(body))
        {
            return [];
        }

        var walker = new DepthWalker();
        walker.WalkList(body.Statements, 0);
        return walker.Removals;
    }

    private static bool CannotObserveTransactionDepth(ICompound body)
    {
        var counts = 0;
        var checks = 0;
        var pending = new Stack<ICompound>();
        pending.Push(body);

        while (pending.Count > 0)
        {
            var node = pending.Pop();
            switch (node)
            {
                case SqlGoto:
                    return false;
                case TSqlAtNameExpr name when TSqlToSSAtNameBinding.IsTranCount(name):
                    counts++;
                    break;
                case SqlEvaluationOperation comparison when ComparesTranCountWithZero(comparison):
                    checks++;
                    break;
            }

            foreach (var child in node.Children(false))
            {
                pending.Push(child);
            }
        }

        return counts == checks;
    }

    private static bool ComparesTranCountWithZero(SqlEvaluationOperation comparison)
        => comparison switch
        {
            SqlEql or SqlNotEq or SqlDifferent
                => IsTranCountAgainstZero(comparison.Left, comparison.Right)
                   || IsTranCountAgainstZero(comparison.Right, comparison.Left),
            SqlGt => IsTranCountAgainstZero(comparison.Left, comparison.Right),
            _ => false,
        };

    private static bool IsTranCountAgainstZero(SqlExpr counter, SqlExpr depth)
        => counter is TSqlAtNameExpr name
           && TSqlToSSAtNameBinding.IsTranCount(name)
           && depth is SqlLiteralExpr { Literal.Text: ClosedDepth };

    private static bool IsTransactionControl(ICompound node)
        => node is TSqlTransaction
           or SqlTransaction
           or SqlRollback
           or SqlCommit
           or SqlSavepointStatement;

    /// <summary>
    /// Dynamic SQL can run transaction statements the walker cannot see.
    /// </summary>
    private static bool RunsDynamicSql(ICompound node)
        => node is SqlExecute { ExecuteBody: var body }
           && (body is TSqlExecuteStringBody
               || body is TSqlExecuteBody call
                  && NameComparer.Equals(call.ModuleName.Name.GetName(NameFormat.Unescaped), "sp_executesql"));

    /// <summary>
    /// Agreeing depths stay known, and any disagreement becomes unknown. For example, Merge(1, 0)
    /// is null and Merge(null, null) is null.
    /// </summary>
    private static int? Merge(int? first, int? second) => first == second ? first : null;

    private sealed class DepthWalker
    {
        /// <summary>
        /// One entry per enclosing WHILE, holding the depth and the open-BEGIN count at loop entry,
        /// for checking BREAK-style exits.
        /// </summary>
        private readonly Stack<(int? Depth, int Opens)> loops = [];
        /// <summary>
        /// Unpaired BEGINs across all lists being walked, not just the current one.
        /// </summary>
        private int openBegins;
        /// <summary>
        /// Running count of every transaction statement seen, including those hidden inside
        /// unhandled compounds. Commit uses it to detect transaction control between a pair.
        /// </summary>
        private int transactionControls;
        private int commits;

        public List<ICompound> Removals { get; } = [];

        /// <summary>
        /// Returns the depth after the list, or null once it is unknown. BEGINs still open at the
        /// end of the list are dropped, so they pair only within the same list.
        /// </summary>
        public int? WalkList(IEnumerable<ISqlStatement>? statements, int? depth)
        {
            if (statements is null) return depth;

            var open = new Stack<OpenBegin>();
            foreach (var item in statements)
            {
                ISqlStatement statement = item;
                if (statement is ISqlStatementWithTermination terminated)
                {
                    statement = terminated.GetStatement();
                }

                switch (statement)
                {
                    case TSqlBeginTransaction begin:
                        depth = Begin(begin, depth, open);
                        break;
                    case ICompound { } control and (SqlCommit or TSqlCommitTransaction):
                        depth = Commit(control, depth, open);
                        break;
                    // Rollback, savepoint and other transaction forms make the depth unknown.
                    case ICompound control when IsTransactionControl(control):
                        depth = UnknownTransactionControl();
                        break;
                    default:
                        depth = WalkStatement(statement, depth);
                        break;
                }

                // After depth becomes unknown, earlier BEGINs must not pair with later COMMITs.
                if (depth is null) ForgetOpenBegins(open);
            }
            ForgetOpenBegins(open);

            return depth;
        }

        private int? Begin(TSqlBeginTransaction begin, int? depth, Stack<OpenBegin> open)
        {
            transactionControls++;
            if (depth is not { } value || begin.Distributed.HasValue)
            {
                return null;
            }

            // Stores the depth before this BEGIN, the control count including it, and the removal
            // count, for Commit to compare against.
            open.Push(new(begin, value, transactionControls, Removals.Count));
            openBegins++;
            return value + 1;
        }

        private int? Commit(ICompound commit, int? depth, Stack<OpenBegin> open)
        {
            // Counts transaction statements since the paired BEGIN that were not themselves
            // removed. Each removed pair adds two controls and two removals. For BEGIN, BEGIN,
            // COMMIT, COMMIT at depth 0, the outer pair gets 2 - 2 = 0.
            var inner = 0;
            if (open.TryPeek(out var outer))
            {
                inner = transactionControls - outer.Controls - (Removals.Count - outer.Removals);
            }

            transactionControls++;
            commits++;

            // A COMMIT at depth zero, or at an unknown depth, leaves the depth unknown.
            if (depth is not { } value || value == 0) return null;
            if (!open.TryPop(out var paired)) return value - 1;

            openBegins--;
            // Only a pair opened inside an already open transaction, with nothing unremoved
            // between its statements, is removed. In the example above, the inner pair is removed
            // (depth 1) and the outer pair is kept (depth 0).
            if (paired.Depth > 0 && inner == 0 && commit is TSqlCommitTransaction)
            {
                Removals.Add(paired.Begin);
                Removals.Add(commit);
            }

            return value - 1;
        }

        private int? UnknownTransactionControl()
        {
            transactionControls++;
            return null;
        }

        private void ForgetOpenBegins(Stack<OpenBegin> open)
        {
            openBegins -= open.Count;
            open.Clear();
        }

        /// <summary>
        /// Any other compound statement is scanned. If it holds transaction control, a flow
        /// interruption or dynamic SQL, the depth becomes unknown.
        /// </summary>
        private int? WalkStatement(ISqlStatement statement, int? depth)
        {
            return statement switch
            {
                SqlBaseIf branch => WalkIf(branch, depth),
                SqlCompoundStat { Exception.HasValue: false } block => WalkList(block.Statements, depth),
                SqlWhile loop => WalkLoop(loop, depth),
                TSqlTryCatchStatement recovery => WalkTryCatch(recovery, depth),
                SqlFlowInterruptionStatement => LeaveLoop(depth),
                ICompound compound when HidesTransactionControl(compound) => null,
                _ => depth,
            };
        }

        /// <summary>
        /// Each branch starts at the entry depth. A missing ELSE contributes the entry depth, so an
        /// IF branch that opens a transaction gives Merge(1, 0), which is null.
        /// </summary>
        private int? WalkIf(SqlBaseIf branch, int? depth)
        {
            var value = WalkList(branch.Statements, depth);
            foreach (var elseIf in branch.ElseIf)
            {
                value = Merge(value, WalkList(elseIf.Statements, depth));
            }

            return Merge(value, branch.Else.HasValue ? WalkList(branch.Else.Value.Statements, depth) : depth);
        }

        /// <summary>
        /// The body must finish at its entry depth, or repeated iterations would differ. Otherwise,
        /// removals found inside the body are discarded.
        /// </summary>
        private int? WalkLoop(SqlWhile loop, int? depth)
        {
            var removed = Removals.Count;
            loops.Push((depth, openBegins));
            var result = WalkList(loop.Body?.Statements, depth);
            loops.Pop();

            var value = Merge(result, depth);
            if (value is null) Removals.RemoveRange(removed, Removals.Count - removed);
            return value;
        }

        /// <summary>
        /// An exit keeps the depth only inside a loop, at the loop's entry depth, with no BEGIN
        /// opened since entry. A RETURN outside any loop gives null.
        /// </summary>
        private int? LeaveLoop(int? depth)
            => loops.TryPeek(out var loop) && loop.Depth == depth && loop.Opens == openBegins ? depth : null;

        /// <summary>
        /// CATCH may start after any statement of the TRY block, so it is walked at unknown depth,
        /// which still counts its controls and commits. A commit in CATCH discards the TRY block's
        /// removals. Any transaction statement in either block makes the result unknown.
        /// </summary>
        private int? WalkTryCatch(TSqlTryCatchStatement recovery, int? depth)
        {
            var removed = Removals.Count;
            var controls = transactionControls;
            var value = WalkList(recovery.TryStatement, depth);
            var committed = commits;
            WalkList(recovery.CatchStatement, null);
            if (commits > committed) Removals.RemoveRange(removed, Removals.Count - removed);
            return transactionControls == controls ? value : null;
        }

        /// <summary>
        /// Counts hidden transaction statements and commits so the counters used by Commit and
        /// WalkTryCatch stay accurate.
        /// </summary>
        private bool HidesTransactionControl(ICompound statement)
        {
            var found = false;
            var pending = new Stack<ICompound>();
            pending.Push(statement);
            while (pending.Count > 0)
            {
                var node = pending.Pop();
                switch (node)
                {
                    case ICompound { } control when IsTransactionControl(control):
                        transactionControls++;
                        found = true;
                        if (control is SqlCommit or TSqlCommitTransaction) commits++;
                        break;
                    case ICompound { } other when other is SqlFlowInterruptionStatement || RunsDynamicSql(other):
                        found = true;
                        break;
                }

                foreach (var child in node.Children(false))
                {
                    pending.Push(child);
                }
            }

            return found;
        }
    }

    /// <summary>
    /// Depth is the depth before the BEGIN. Controls and Removals are counter snapshots taken when
    /// it was pushed.
    /// </summary>
    private sealed record OpenBegin(TSqlBeginTransaction Begin, int Depth, int Controls, int Removals);
}
